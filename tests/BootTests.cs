/*
 * Xunit tests for boot, logo, opening, title, settings and localization, driven through the host.
 * Start boots with a chosen system language and an optional setup that runs before boot. Do runs
 * scripted steps such as waits, taps and holds and returns their text, while printed holds the
 * text of the whole run. Several tests boot more than once to check what the save keeps between
 * boots and what a version change resets.
 */
using System.Collections.Generic;
using Dortefen.Localize;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Boot, logo, opening, title, settings and language, as a player runs them
public class BootTests : HostTest
{
	/// <summary>
	/// Searches each part from where the previous one was found, so the parts must appear in the
	/// given order. With text "a b", the parts "b" then "a" fail, because "a" is searched from
	/// index 2.
	/// </summary>
	static void InOrder(string text, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts) { at = text.IndexOf(part, at); Assert.True(at >= 0, part + " missing or out of order"); }
	}

	[Fact]
	public void BootMakesAFreshSaveKeepsItForTheSameVersionAndRemakesItForAnother()
	{
		// The first boot in Korean writes version 1.0.0, stores the language and owns only
		// character 0. Even with analytics switched on, nothing prefixed "analytics:" is printed.
		string boot = Start(SystemLanguage.Korean, setup: () => DebugManager.Instance.isUseAnalytics = true);
		Assert.Equal("1.0.0", PlayerPrefs.GetString("VerNo"));
		Assert.Equal("Korean", SaveDataManager.Instance.LoadLanguage());
		Assert.Equal(new List<int> { 0 }, CharacterManager.getCharacters);
		Assert.Contains("notification: cancelled all", boot);
		Assert.Contains("UI_1000", Do("wait 0.1", "show"));
		Do("wait 1.5");
		Assert.DoesNotContain("analytics:", printed.ToString());

		SaveDataManager.Instance.SaveBestScore(60);
		SaveDataManager.Instance.SaveReleaseAchievementList(new List<int> { 5 });
		SaveDataManager.Instance.SaveBgmIsMute(true);
		SaveDataManager.Instance.SaveLastStartUpTime("2020-01-01T00:00:00.0000000Z");
		// Same version: the save is kept, so the language stays Korean and BGM stays muted. The
		// old start-up time resets the gift rank, and the already released achievement 5 brings no
		// fanfare although the best is 60.
		Assert.Contains("reset Gift Rank", Start());
		Assert.Equal("Korean", Localization.language);
		Assert.Equal(0f, SoundManager.Instance.BgmVolume);
		Assert.DoesNotContain("jg_fanfare", Do("wait 1.5"));

		// A different saved version makes the next boot remake the save: the best score is 0, the
		// version is written again and the language falls back to English.
		PlayerPrefs.SetString("VerNo", "0.9");
		PlayerPrefs.Save();
		Start();
		Assert.Equal(0, SaveDataManager.Instance.LoadBestScore());
		Assert.Equal("1.0.0", PlayerPrefs.GetString("VerNo"));
		Assert.Equal("English", Localization.language);
	}

	[Fact]
	public void SkipOpeningSwitchGoesFromTheLogoStraightToTheTitle()
	{
		Start(setup: () => DebugManager.Instance.isSkipOpening = true);
		string shown = Do("wait 1.5", "show");
		Assert.Contains("TopUI", shown);
		Assert.DoesNotContain("UI_1100", shown);
	}

	[Fact]
	public void OpeningPlaysItsPagesWithTheirSoundsAndTheTransitionBeforeTheLast()
	{
		Start();
		// One check across three snapshots: each page follows its sound, and the transition comes
		// right before the last page's sound.
		InOrder(Do("wait 1.5", "show", "wait 3", "show", "wait 6", "show"), "se_zushin_s", " Page1", "se_exclamation", " Page2",
			"se_upper", "se_downer", "transition: played", "se_zushin_l", " Page3");
	}

	// a second button on the skip button's object: it answers taps, and a long press disables it
	class SiblingButton : ButtonBase
	{
		/// <summary>
		/// Counts the presses this button receives, to show which inputs reach other buttons on the
		/// same object.
		/// </summary>
		public int presses;
		protected override void OnThisPress() { presses++; }
	}

	[Fact]
	public void HoldingSkipOverHalfASecondSkipsTheOpeningTapsAndShortHoldsDoNot()
	{
		// The component is added to the loaded prefab before boot, so the skip button created from
		// it carries the sibling.
		Start(setup: () => Resources.Load<GameObject>("Screen/UI/UI_1100").transform.Find("SkipButton").gameObject.AddComponent<SiblingButton>());
		// A tap and a 0.3 s hold each count one press and leave the opening running. A 0.7 s hold
		// goes to the title and adds no press.
		Assert.Contains("UI_1100", Do("wait 1.5", "tap SkipButton", "hold SkipButton 0.3", "wait 0.1", "show"));
		SiblingButton sibling = Find("SkipButton").GetComponent<SiblingButton>();
		Assert.Equal(2, sibling.presses);
		string shown = Do("hold SkipButton 0.7", "wait 0.1", "show");
		Assert.Equal(2, sibling.presses);
		Assert.Contains("TopUI", shown);
		Assert.DoesNotContain("UI_1100", shown);
	}

	[Fact]
	public void TitleShowsSavedBestScoreBannerSignInNewCharactersAndJapaneseOnlyObjects()
	{
		Start();
		// With the opening marked as seen, the title follows the logo within 1.5 s. The saved new
		// character "3" turns on the character-select button's tween.
		SaveDataManager.Instance.SaveViewOpening(true);
		SaveDataManager.Instance.SaveBestScore(42);
		SaveDataManager.Instance.SaveNewCharacter("3");
		Start(SystemLanguage.Japanese);
		string shown = Do("wait 1.5", "show");
		Assert.Contains("BestScoreLabel: 42", shown);
		Assert.Contains("admob: banner shown", shown);
		Assert.Contains("gamecenter: signed in", shown);
		Assert.Contains("RankingButton [button]", shown);
		Assert.Contains("ShareIconAndroid", shown);
		Assert.DoesNotContain("ShareIconIOS", shown);
		Assert.Contains("JapaneseOnlyBanner", shown);
		Assert.True(Find("CharacterSelectButton").GetComponent<uTools.uTweener>().enabled);
	}

	[Fact]
	public void OfficialModeHidesSkipAndRankingAndRequestsNoAdsSignInOrAnalytics()
	{
		Start(setup: () => { DebugManager.Instance.isOfficialMode = true; DebugManager.Instance.isUseAnalytics = true; });
		Assert.DoesNotContain("SkipButton", Do("wait 1.5", "show"));
		// Fourteen more seconds take the opening to the title even without the skip button.
		string title = Do("wait 14", "show");
		Assert.Contains("TopUI", title);
		Assert.DoesNotContain("RankingButton", title);
		Assert.DoesNotContain("JapaneseOnlyBanner", title);
		foreach (string service in new[] { "admob:", "unityads:", "gamecenter:", "analytics:" })
			Assert.DoesNotContain(service, printed.ToString());
	}

	[Fact]
	public void SettingsMuteAndLanguageApplyAndAreKeptForTheNextBoot()
	{
		StartAtTitle();
		// From English, two left taps reach simplified Chinese, and three right taps from there
		// reach Korean. Mute applies to the sound manager at once.
		string shown = Do("tap SettingsButton", "tap BgmToggle", "tap SeToggle", "tap LanguageLeft", "tap LanguageLeft", "show");
		Assert.Contains("BgmLabel: OFF", shown);
		Assert.Contains("SeLabel: OFF", shown);
		Assert.Contains("LanguageLabel: 简体中文", shown);
		Assert.Equal(0f, SoundManager.Instance.BgmVolume);
		Assert.Equal(0f, SoundManager.Instance.SeVolume);
		Assert.Contains("LanguageLabel: 한국어", Do("tap LanguageRight", "tap LanguageRight", "tap LanguageRight", "show"));
		shown = Do("tap CloseButton", "wait 0.1", "show");
		Assert.Contains("TopUI", shown);
		Assert.Contains("Title: 덤벨 용사", shown);

		// The next boot keeps Korean and both mutes: the sound logo plays at volume 0 and the BGM
		// toggle starts off. Switching BGM back on restores volume 1.
		Start();
		Assert.Equal("Korean", Localization.language);
		shown = Do("wait 1.5", "tap SettingsButton", "wait 0.1", "show");
		Assert.Contains("se_dalbezo_soundlogo volume 0", shown);
		Assert.Contains("BgmToggle [toggle off]", shown);
		Assert.Contains("LanguageLabel: 한국어", shown);
		Assert.Contains("BgmLabel: ON", Do("tap BgmToggle", "show"));
		Assert.Equal(1f, SoundManager.Instance.BgmVolume);
	}

	[Fact]
	public void LocalizationGivesTheCurrentLanguageOrTheKeyAndRelocalisesTheScreen()
	{
		StartAtTitle();
		Assert.Equal("Dumbbell Hero", Localization.Get("title"));
		// A missing key comes back as the key itself.
		Assert.Equal("no_such_key", Localization.Get("no_such_key"));
		// a second Localization object destroys itself in Awake; the table is read again on the next Get
		new GameObject("Localization").AddComponent<Localization>();
		new GameObject("Localization").AddComponent<Localization>();
		// The wait lets the extra objects run Awake before the next lookup.
		Do("wait 0.02");
		Assert.Equal("Dumbbell Hero", Localization.Get("title"));
		Localization.language = "Chinese_Fantizi";
		// Setting the language updates the on-screen title at once, without a wait.
		Assert.Equal("啞鈴勇者", Find("Title").GetComponent<Text>().text);
	}
}
