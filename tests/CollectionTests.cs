/*
 * Xunit tests for character select, gacha new marks, achievements, the review request and pause
 * notifications, played through the host. Tests change the save directly and then Restart or play
 * a game so the game reads the new values. Active collects the list items actually shown, in scene
 * order, so they can be compared one by one with the game's data tables. ReviewAfterGameOver packs
 * one game, a retry and a title check into one call and sets the game-over count first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Characters, achievements, review request and notifications, as a player runs them
public class CollectionTests : HostTest
{
	/// <summary>
	/// Only objects that are active in the hierarchy count, so hidden list entries and inactive
	/// copies are left out. The order follows SceneObjects.
	/// </summary>
	static T[] Active<T>() where T : Component =>
		Engine.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

	[Fact]
	public void CharacterSelectListsAllShowsOwnedAndNewSelectsAndKeepsTheChoice()
	{
		StartAtTitle();
		CharacterManager.Add(CharacterData.Character.Uma);
		Do("tap CharacterSelectButton", "wait 0.5");
		Assert.Equal("2/42", Label("PossessionLabel"));
		CharacterSelectContentsView[] items = Active<CharacterSelectContentsView>();
		Assert.Equal(CharacterManager.characterSettingData.Select(d => d.GetCharacterName()), items.Select(i => i.characterNameLabel.text));
		Color dark = new Color(32f / 255f, 32f / 255f, 32f / 255f);
		for (int i = 0; i < items.Length; i++)
		{
			// Uma is item 31, so the owned items are 0 and 31. Owned items show their button and a
			// white walk image, the others a dark grey one, and only Uma has the New animator
			// running.
			bool owned = i == 0 || i == 31;
			Assert.Equal(owned, items[i].buttonObj.gameObject.activeSelf);
			Assert.Equal(owned ? Color.white : dark, items[i].walkImages[2].color);
			Assert.Equal(i == 31, items[i].newAnimator.enabled);
			Assert.Equal("Character/" + CharacterManager.characterSettingData[i].GetCharacterPrefabName() + "/walk3", items[i].walkImages[2].sprite.name);
		}
		Assert.Equal(0f, Find("Content").GetComponent<RectTransform>().anchoredPosition.y);

		// Only the buttons of owned items are active, so the second one belongs to Uma. Picking it
		// changes the hero's walk sprite and the dumbbell sprite right away.
		string selected = Do("tap CharacterButton#2");
		Assert.Contains("sound: se_shuta", selected);
		Assert.Equal("Character/Uma/walk1", SingletonBehaviour<CharacterAnimatorController>.Instance.walkImages[0].sprite.name);
		Assert.Equal("Dumbbell/dumbbell8", MainGameManager.Instance.dumbbellBaseObj.GetComponent<Image>().sprite.name);
		// The screen is still open at 0.4 s and gone by 0.6 s, back on the title.
		Do("wait 0.4");
		Assert.NotNull(Find("CharacterSelect"));
		Do("wait 0.2");
		Assert.NotNull(Find("TopUI"));
		Assert.Null(Find("CharacterSelect"));

		Restart();
		Assert.Equal(CharacterData.Character.Uma, SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData.characterType);
		Do("tap CharacterSelectButton", "wait 0.5");
		// After the restart, Uma is still selected and the list opens scrolled to 3100 instead of
		// 0.
		Assert.Equal(3100f, Find("Content").GetComponent<RectTransform>().anchoredPosition.y);
	}

	[Fact]
	public void CharacterFreeModeMakesEveryCharacterSelectableAndShadowSkinsShowTheShadow()
	{
		Start(setup: () => DebugManager.Instance.isCharacterFreeMode = true);
		Do("wait 15", "tap CharacterSelectButton", "wait 0.5");
		// Free mode activates all 42 buttons but does not change what is owned, so the count still
		// reads 1/42. The second button is Ninja.
		Assert.Equal(42, Active<Button_CharacterSelect>().Length);
		Assert.Equal("1/42", Label("PossessionLabel"));
		Do("tap CharacterButton#2", "wait 1");
		Assert.Equal(CharacterData.Character.Ninja, SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData.characterType);
		Assert.NotNull(Find("Shadow"));
	}

	[Fact]
	public void GachaCharacterIsNewUntilAGameIsStartedWithIt()
	{
		StartAtTitle();
		Assert.False(ViewTop.Instance.characterSelectButtonAnimations[0].enabled);
		Save.SaveCoin(100);
		PlayToResult();
		CloseAchievements();
		Do("tap GachaButton", "wait 0.1");
		CharacterData won = ViewGacha.Instance.choiceCharacterData;
		Assert.True(CharacterManager.IsNewCharacter(won.characterType));
		// Taps the egg every 4 s until the close button appears, which works whether the egg needs
		// one tap or two.
		for (Do("wait 2"); Find("GachaClose") == null; Do("wait 4")) Do("tap Egg");
		Do("tap GachaClose", "wait 0.1", "tap RetryButton", "wait 1");
		// The character stays new, and the title button's tween runs, until a game is started with
		// it.
		Assert.True(ViewTop.Instance.characterSelectButtonAnimations[0].enabled);

		Do("wait 7");
		PlayToResult();
		Assert.False(CharacterManager.IsNewCharacter(won.characterType));
		Assert.Equal("", Save.LoadNewCharacter());
		Do("tap RetryButton", "wait 1");
		Assert.False(ViewTop.Instance.characterSelectButtonAnimations[0].enabled);
	}

	[Fact]
	public void AchievementsAfterAGameComeOneAtATimeSavedAndUnlocked()
	{
		StartAtTitle();
		// Nine saved game overs plus this game make 10, which releases achievement 9. Owning 0 to
		// 4 makes 5 characters, which releases achievement 7.
		Save.SaveGameOverCount(9);
		foreach (int id in new[] { 1, 2, 3, 4 }) CharacterManager.Add(id);
		string over = PlayToResult();
		Assert.Contains("googleplay: achievement unlocked achievement_7", over);
		Assert.DoesNotContain("achievement_9", over);
		Assert.Contains("sound: jg_fanfare", over);
		Do("wait 0.6");
		Assert.Equal("Collector", Label("AchievementTitle"));
		Assert.Equal("Collect 5 characters", Label("AchievementDetail"));
		Assert.EndsWith("trophy7", Find("Trophy").GetComponent<Image>().sprite.name);

		// Popups come one per close: 7 first, then 9. The third close brings no new unlock and no
		// popup.
		string next = Do("tap OmotenashiClose", "wait 0.6");
		Assert.Contains("googleplay: achievement unlocked achievement_9", next);
		Assert.Contains("sound: jg_fanfare", next);
		Assert.Equal("Regular", Label("AchievementTitle"));
		Assert.Equal("Play 10 games", Label("AchievementDetail"));
		Assert.Single(Active<ViewOmotenashi>());
		Assert.DoesNotContain("googleplay", Do("tap OmotenashiClose", "wait 0.6"));
		Assert.Null(Find("Omotenashi"));
		Assert.Equal(new[] { 7, 9 }, Save.LoadReleaseAchievementList());
	}

	[Fact]
	public void AchievementsOnTheTitleAreReleasedOnceThenTheReviewCheckRunsAndARestartBringsNoneAgain()
	{
		StartAtTitle();
		// A best of 60 and 10 game overs release 5 and then 9 on the title after the restart. The
		// review request appears only after the last popup has closed.
		Save.SaveBestScore(60);
		Save.SaveGameOverCount(10);
		Restart();
		Assert.Equal("Rising Star", Label("AchievementTitle"));
		Assert.Null(Find("ReviewMe"));
		Do("tap OmotenashiClose", "wait 0.6");
		Assert.Equal("Regular", Label("AchievementTitle"));
		Assert.Null(Find("ReviewMe"));
		Do("tap OmotenashiClose", "wait 0.1");
		Assert.Null(Find("Omotenashi"));
		Assert.NotNull(Find("ReviewMe"));
		Assert.Equal(new[] { 5, 9 }, Save.LoadReleaseAchievementList());

		// The released list is kept, so a new boot shows no popup and goes straight to the title.
		Restart();
		Assert.Null(Find("Omotenashi"));
		Assert.NotNull(Find("TopUI"));
		Assert.Equal(new[] { 5, 9 }, Save.LoadReleaseAchievementList());
	}

	[Fact]
	public void AchievementListShowsEveryAchievementReleasedOnesInColour()
	{
		StartAtTitle();
		Save.SaveReleaseAchievementList(new System.Collections.Generic.List<int> { 3 });
		Restart();
		Do("tap AchievementButton", "wait 0.2");
		AchievementContentsView[] items = Active<AchievementContentsView>();
		Assert.Equal(AchievementManager.achievementData.Select(d => d.title), items.Select(i => i.titleText.text));
		Assert.Equal("Reach a 5 combo", items[2].detailText.text);
		for (int i = 0; i < items.Length; i++)
		{
			// The released id 3 is item 2, shown in white. Every other item uses grey backgrounds
			// and dark trophies.
			Assert.Equal(i == 2 ? Color.white : new Color(190f / 255f, 190f / 255f, 190f / 255f), items[i].trophyBgImage.color);
			Assert.Equal(i == 2 ? Color.white : new Color(52f / 255f, 52f / 255f, 52f / 255f), items[i].trophySprite.color);
		}
		Do("tap AchievementClose", "wait 0.1");
		Assert.Null(Find("Achievement"));
		Assert.NotNull(Find("TopUI"));
	}

	// From the result: retry to the title and say whether the review request is up.
	bool ReviewAfterGameOver(int gameOvers)
	{
		// Saves one less, so the game played here brings the count to gameOvers.
		Save.SaveGameOverCount(gameOvers - 1);
		PlayToResult();
		CloseAchievements();
		Do("tap RetryButton", "wait 1");
		// Counts as asked only while the title is also up.
		bool asked = Find("ReviewMe") != null && Find("TopUI") != null;
		Do("wait 7");
		return asked;
	}

	[Fact]
	public void ReviewRequestAfterTheTenthGameOverOpensTheStoreAndNeverAsksAgain()
	{
		StartAtTitle();
		Assert.True(ReviewAfterGameOver(10));
		// After the store is opened, the request never comes back, even at 20 game overs.
		Assert.Contains("open url: market://details?id=com.dortefen.acid", Do("tap ReviewButton", "wait 0.1"));
		Assert.Null(Find("ReviewMe"));
		Assert.False(ReviewAfterGameOver(20));
	}

	[Fact]
	public void ReviewRequestComesOnlyEveryTenthLaterAsksAgainNeverAndOfficialModeDoNot()
	{
		StartAtTitle();
		Assert.False(ReviewAfterGameOver(9));
		Assert.True(ReviewAfterGameOver(10));
		// Later hides the request for now: 15 brings nothing, and the next multiple of ten, 20,
		// asks again. Never stops it for good, without opening the store. Official mode never
		// asks, even with the flag cleared.
		Do("tap LaterButton", "wait 0.1");
		Assert.Null(Find("ReviewMe"));
		Assert.False(ReviewAfterGameOver(15));
		Assert.True(ReviewAfterGameOver(20));
		Assert.DoesNotContain("open url", Do("tap NeverButton", "wait 0.1"));
		Assert.False(ReviewAfterGameOver(30));

		Save.SaveReviewMeDisableFlg(false);
		Restart(() => DebugManager.Instance.isOfficialMode = true);
		Assert.False(ReviewAfterGameOver(40));
	}

	[Fact]
	public void PauseSchedulesLocalisedRetentionAndGiftNotificationsResumeAndBootCancelThem()
	{
		Assert.Contains("notification: cancelled all", Start(SystemLanguage.Japanese));
		Do("wait 15");
		string paused = Do("pause");
		// Pausing schedules two notifications, in 7 days (604800 s) and 30 days (2592000 s). No
		// gift notice is scheduled before a gift has been claimed.
		Assert.Contains("\"ダンベル勇者\" \"勇者が待っています！また遊びに来てね\" in 604800 s", paused);
		Assert.Contains("\"ダンベル勇者\" \"お久しぶり！敵がたくさん降ってきています\" in 2592000 s", paused);
		Assert.DoesNotContain("フリーギフト", paused);
		Assert.Contains("notification: cancelled all (2)", Do("resume"));

		PlayToResult();
		Do("tap GiftButton", "wait 1.2", "tap Egg", "wait 2.5");
		paused = Do("pause");
		// After a gift at rank 0, the new rank 1 waits 180 s, so the notice is due in 179 or 180
		// s, depending on the time passed.
		Assert.Matches("\"フリーギフトが受け取れます！\" in 1(79|80) s", paused);
		Assert.Contains("notification: cancelled all (3)", Do("resume"));
		// Each resume cancels the scheduled notifications and reports how many (2, then 3). A new
		// boot cancels too and finds none.
		Assert.Contains("notification: cancelled all (0)", Start());
	}
}
