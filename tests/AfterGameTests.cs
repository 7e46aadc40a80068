/*
 * Xunit tests that play the game through the host from the title to the result screen and check
 * what follows it. They cover the new-best popup and score submission, retries and their
 * every-third video, gacha draws and egg opening, free-gift ranks and payouts, the movie reward
 * and the native ad panel. Each test boots with StartAtTitle or Restart, sends scripted steps to
 * Do and checks the text Do returns, the saved values and scene objects found by name. Steps run
 * in order and waits advance game time, so each assertion depends on the waits before it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Casual.Advertisements;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// After the game, as a player runs it
public class AfterGameTests : HostTest
{
	/// <summary>
	/// Counts literal, non-overlapping matches of part. Regex.Escape keeps characters such as dots,
	/// brackets or colons from acting as pattern syntax.
	/// </summary>
	static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

	[Fact]
	public void ResultShowsNewBestAndItsPopupOtherwiseTheScoreAndAchievements()
	{
		// The first game of a fresh save ends with a kill behind it, so its score is above zero
		// and is therefore a new best that is submitted with a fanfare.
		StartAtTitle();
		// 99 coins is one short of the 100 a draw costs (the gacha test goes from 200 to 100), so
		// the gacha button stays disabled and its tween stays off.
		Save.SaveCoin(99);
		string over = PlayToResult("wait 4", "touch Enemy HeroAttack", "wait 1");
		int best = Save.LoadBestScore();
		Assert.True(best > 0);
		Assert.Contains("googleplay: score " + best + " submitted", over);
		Assert.Contains("sound: jg_fanfare", over);
		string shown = Do("wait 1", "show");
		Assert.Contains("NewScoreLabel: " + best, shown);
		Assert.Contains("BestScoreLabel: " + best, shown);
		Assert.Equal(best.ToString(), Label("NewScoreText"));
		Assert.Null(Find("Score"));
		Assert.Contains("CoinLabel: 99", shown);
		Assert.Contains("GachaButton [button, not interactable]", shown);
		Assert.False(ViewResult.Instance.gachaButtonAnimation.enabled);
		Assert.Contains("GiftButton [button]", shown);
		Assert.NotNull(Find("Take"));

		// The second game has no kill, so it scores 0 against the earlier best: no submission, no
		// fanfare, plain score labels, and the saved best is unchanged.
		CloseAchievements();
		Do("tap RetryButton", "wait 8");
		over = PlayToResult();
		Assert.DoesNotContain("submitted", over);
		Assert.DoesNotContain("jg_fanfare", over);
		Assert.Equal("0", Label("ScoreLabel"));
		Assert.Equal(best.ToString(), Label("BestScoreLabel"));
		Assert.Null(Find("NewScore"));
		Assert.Equal(best, Save.LoadBestScore());
	}

	/// <summary>
	/// Runs once in normal mode and once in official mode. Over four retries, only the third one in
	/// normal mode plays the video, so the expected count is 1 there and 0 everywhere else.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RetryGoesBackToTheTitleAndEveryThirdPlaysAUnityAdsVideoFirstButNotInOfficialMode(bool official)
	{
		StartAtTitle(setup: () => DebugManager.Instance.isOfficialMode = official);
		for (int i = 1; i <= 4; i++)
		{
			PlayToResult();
			string retry = Do("tap RetryButton", "wait 1");
			Assert.Equal(i == 3 && !official ? 1 : 0, Count(retry, "unityads: show Finished"));
			// IndexOf gives -1 for missing text, so in official mode, with no video, the check
			// holds as long as the achievement text appears.
			if (i == 3) Assert.True(retry.IndexOf("unityads: show") < retry.IndexOf("OmotenashiAchievement"));
			string shown = Do("show");
			Assert.Contains("TopUI", shown);
			Assert.Contains("Main_2000", shown);
			Assert.DoesNotContain("GameOverPanel", shown);
			Do("wait 7");
		}
	}

	// Taps the egg open: a white egg opens at once, any other shows its colour first and needs a second tap.
	string eggs = "";
	/// <summary>
	/// Appends W or C for each drawn egg to eggs so a test can check the order of draws. After the
	/// last wait, the name label must match the drawn character.
	/// </summary>
	string OpenEgg()
	{
		CharacterData drawn = ViewGacha.Instance.choiceCharacterData;
		eggs += drawn.eggType == CharacterData.EggType.White ? "W" : "C";
		string opened = Do("wait 1.5", "tap Egg", "wait 1.2");
		if (drawn.eggType != CharacterData.EggType.White)
		{
			// After the first tap, a coloured egg sits under TapEggParent, and its name label
			// stays hidden until it is tapped a second time.
			Assert.Equal("TapEggParent", Find("Egg").transform.parent.name);
			opened += Do("wait 3");
			Assert.Null(Find("CharacterNameLabel"));
			opened += Do("tap Egg", "wait 1.2");
		}
		opened += Do("wait 3");
		Assert.Equal(drawn.GetCharacterName(), Label("CharacterNameLabel"));
		return opened;
	}

	[Fact]
	public void GachaSpendsAHundredDrawsOpensTheEggAndRetriesUntilCoinsRunShort()
	{
		StartAtTitle(seed: 6);	// draws a white egg, then a red one
		Save.SaveCoin(200);
		PlayToResult();
		Assert.True(ViewResult.Instance.gachaButtonAnimation.enabled);
		Do("tap GachaButton", "wait 0.1");
		// One draw costs 100 coins. The drawn character is owned and selected at once, before the
		// egg is opened.
		Assert.Equal(100, Save.LoadCoin());
		CharacterData drawn = ViewGacha.Instance.choiceCharacterData;
		Assert.True(CharacterManager.IsGotCharacter(drawn.characterType));
		Assert.Same(drawn, SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData);
		string opened = OpenEgg();
		// The boot character plus the one just drawn makes 2 owned out of 42.
		Assert.Equal("2/42", Label("PossessionLabel"));
		Assert.NotNull(Find("New"));
		Assert.Contains("sound: jg_congratulation", opened);
		Assert.True(Find("GachaRetry").GetComponent<Button>().interactable);

		// Owning every character makes the second draw a duplicate: the count reads 42/42, there
		// is no New mark, and jg_upper plays instead of jg_congratulation.
		foreach (CharacterData data in CharacterManager.characterSettingData) CharacterManager.Add(data.characterType);
		Do("tap GachaRetry");
		Assert.Equal(0, Save.LoadCoin());
		opened = OpenEgg();
		Assert.Equal("42/42", Label("PossessionLabel"));
		Assert.Null(Find("New"));
		Assert.Contains("sound: jg_upper", opened);
		Assert.DoesNotContain("jg_congratulation", opened);
		// The second draw leaves 0 coins, below the 100 a draw needs, so retry is refused.
		Assert.Contains("GachaRetry is not interactable", Do("tap GachaRetry"));
		Assert.Equal("WC", eggs);

		string shown = Do("tap GachaClose", "wait 0.1", "show");
		Assert.Null(Find("GachaClose"));
		Assert.Equal("0", Label("CoinLabel"));
		Assert.Contains("GachaButton [button, not interactable]", shown);
	}

	[Fact]
	public void GachaDrawsByEggWeightsAndNeverTheFirstCharacter()
	{
		// Expected share of egg e = draws × (characters with egg e × weight[e]) / total. For
		// example, with one White and one Pink character, total is 100 and 100000 draws expect
		// 60000 White, accepted from 57000 to 63000.
		int[] weight = { 0, 60, 40, 20, 10, 5 };	// None, White, Pink, Black, Red, Gold
		int[] drawn = new int[6];
		double total = CharacterManager.characterSettingData.Sum(d => weight[Egg(d.eggType)]);
		// A fixed seed keeps the 100000 draws the same on every run, so the ±5% ranges cannot fail
		// at random.
		UnityEngine.Random.InitState(7);
		const int draws = 100000;
		for (int i = 0; i < draws; i++) drawn[Egg(GachaManager.ChoiceGacha().eggType)]++;
		// The None slot must never be drawn.
		Assert.Equal(0, drawn[0]);
		for (int e = 1; e < 6; e++)
		{
			double expected = draws * CharacterManager.characterSettingData.Count(d => Egg(d.eggType) == e) * weight[e] / total;
			Assert.InRange(drawn[e], expected * 0.95, expected * 1.05);
		}
	}

	/// <summary>
	/// Maps an egg type to its position 0–5, in the same order as weight and drawn. Any other value
	/// gives -1, which those arrays reject with an exception.
	/// </summary>
	static int Egg(CharacterData.EggType type) => Array.IndexOf(new[] { CharacterData.EggType.None, CharacterData.EggType.White,
		CharacterData.EggType.Pink, CharacterData.EggType.Black, CharacterData.EggType.Red, CharacterData.EggType.Gold }, type);

	[Fact]
	public void FreeGiftGivesCoinsOnceThenShowsTheTimeToTheNext()
	{
		StartAtTitle();
		PlayToResult();
		// The first opening pays 100–150 coins and raises the gift rank to 1. Rank 1 waits 3
		// minutes, which is why the timer reads 00:03.
		Do("tap GiftButton", "wait 1.2", "tap Egg", "wait 2.5");
		int got = int.Parse(Label("GetCoinLabel"));
		Assert.InRange(got, 100, 150);
		Assert.Equal(got, Save.LoadCoin());
		Assert.Equal(1, Save.LoadGiftGiveRank());
		Assert.Equal("00:03", ViewGift.Instance.timeText.text);

		// Opening again before that interval pays 0 and leaves coins and rank unchanged.
		Do("tap Egg", "wait 2.5");
		Assert.Equal("0", Label("GetCoinLabel"));
		Assert.Equal(got, Save.LoadCoin());
		Assert.Equal(1, Save.LoadGiftGiveRank());

		string shown = Do("tap GiftClose", "wait 1.1", "show");
		Assert.Contains("CoinLabel: " + got, shown);
		Assert.Contains("GiftButton [button, not interactable]", shown);
		Assert.Null(Find("Take"));
		Assert.Equal("00:03", Label("GiftTimeLabel"));
	}

	[Fact]
	public void GiftRanksWaitTheirIntervalsAndPayTheirRangesInBothTables()
	{
		int[] minutes = { 0, 3, 6, 15, 60, 180, 360 };
		int[,] normal = { { 100, 150 }, { 95, 150 }, { 75, 120 }, { 60, 120 }, { 50, 130 }, { 50, 150 }, { 50, 150 } };
		int[,] official = { { 140, 200 }, { 130, 200 }, { 130, 180 }, { 120, 180 }, { 110, 170 }, { 100, 180 }, { 100, 180 } };
		int ends = 0;	// both ends of a range are paid: some rank hit its minimum, some its maximum
		StartAtTitle();
		foreach (int[,] table in new[] { normal, official })
		{
			SingletonBehaviour<DebugManager>.Instance.isOfficialMode = table == official;
			for (int rank = 0; rank < 7; rank++)
			{
				// Twenty seconds short of the rank's interval, CheckInterval is false and nothing
				// is paid. One second past it, the payout falls inside the row's range and the
				// rank rises by one.
				Gift(rank, TimeSpan.FromMinutes(minutes[rank]) - TimeSpan.FromSeconds(20));
				Assert.False(GiftManager.CheckInterval());
				Assert.Equal(0, GiftManager.GiveGift());
				int low = int.MaxValue, high = 0;
				for (int i = 0; i < 30; i++)
				{
					Gift(rank, TimeSpan.FromMinutes(minutes[rank]) + TimeSpan.FromSeconds(1));
					int coins = GiftManager.GiveGift();
					Assert.InRange(coins, table[rank, 0], table[rank, 1]);
					low = Math.Min(low, coins);
					high = Math.Max(high, coins);
					Assert.Equal(rank + 1, Save.LoadGiftGiveRank());
				}
				// Thirty payouts per rank must come within 15 of both ends of the range, so a
				// payout stuck near one value would fail here.
				Assert.True(low < table[rank, 0] + 15 && high > table[rank, 1] - 15, rank + ": " + low + "-" + high);
				// Adds 1 for each rank that hit its minimum and 100 for each that hit its maximum.
				// For example, 3 minimums and 2 maximums give 203, and 203 % 100 = 3 > 0 and 203 ≥
				// 100, so both kinds of end were seen.
				ends += (low == table[rank, 0] ? 1 : 0) + (high == table[rank, 1] ? 100 : 0);
			}
		}
		Assert.True(ends % 100 > 0 && ends >= 100, "ends " + ends);
	}

	/// <summary>
	/// Saves the rank and a last-gift time that lies ago before now in UTC, then calls Init after
	/// both saves so the manager reads them.
	/// </summary>
	static void Gift(int rank, TimeSpan ago)
	{
		Save.SaveGiftGiveRank(rank);
		Save.SaveGiftGiveTime(TimeUtil.ToDateTimeToString(DateTime.UtcNow - ago));
		GiftManager.Init();
	}

	[Fact]
	public void ResultGiftTimerShowsMinutesAndSecondsUnderAMinute()
	{
		StartAtTitle();
		// Rank 1 waits 180 s and 140 s have passed, so about 40 s remain. The pattern accepts
		// 00:30–00:49 to allow for the time PlayToResult takes.
		Gift(1, TimeSpan.FromSeconds(140));
		PlayToResult();
		Assert.Matches("^00:[34][0-9]$", Label("GiftTimeLabel"));
		Assert.Contains("GiftButton is not interactable", Do("tap GiftButton"));
	}

	[Fact]
	public void AdMovieRewardsCoinsOnceAndStaysHiddenFiveMinutesAlsoAfterARestart()
	{
		StartAtTitle();
		PlayToResult();
		string played = Do("tap AdMovieButton", "wait 0.3");
		Assert.Contains("adfurikun: play movie reward", played);
		// A successful movie plays the coin sound three times and pays 25–50 coins, shown on both
		// labels. The button then hides.
		Assert.Equal(3, Count(played, "sound: se_coin"));
		int coins = Save.LoadCoin();
		Assert.InRange(coins, 25, 50);
		Assert.Equal(coins.ToString(), Label("AdMovieCoinLabel"));
		Assert.Equal(coins.ToString(), Label("CoinLabel"));
		Assert.Null(Find("AdMovieButton"));

		// The hidden state outlives a restart, so the wait is measured from the saved time, not
		// from the session.
		Restart();
		PlayToResult();
		Assert.Null(Find("AdMovieButton"));
	}

	[Fact]
	public void AdMovieButtonReturnsAfterFiveMinutesAndHidesWhenTheMovieFails()
	{
		StartAtTitle();
		// At 290 s since the last movie the button stays hidden, and at 310 s it is back, so the
		// five-minute limit lies between these two times.
		Save.SaveAdsTime(TimeUtil.ToDateTimeToString(DateTime.UtcNow - TimeSpan.FromSeconds(290)));
		PlayToResult();
		Assert.Null(Find("AdMovieButton"));
		Save.SaveAdsTime(TimeUtil.ToDateTimeToString(DateTime.UtcNow - TimeSpan.FromSeconds(310)));
		Do("tap RetryButton", "wait 8");
		PlayToResult();
		Assert.NotNull(Find("AdMovieButton"));

		// With no reward source set, the movie gives no coin sound and no coins, and the button
		// still hides.
		UnityEngine.Object.FindObjectOfType<AdfurikunMovieRewardUtility>().setMovieRewardSrcObject(null);
		string failed = Do("tap AdMovieButton", "wait 0.3");
		Assert.DoesNotContain("se_coin", failed);
		Assert.Null(Find("AdMovieButton"));
		Assert.Equal(0, Save.LoadCoin());
	}

	[Fact]
	public void NativeAdLoadsOnTheResultDummyPanelInDummyModeNothingInOfficialMode()
	{
		// The default boot loads a native ad and fills the panel's texts and both textures. Dummy
		// mode shows DummyAd without loading anything. Official mode shows neither panel, keeps
		// the NativeAd object and hides the movie button.
		StartAtTitle();
		Assert.Contains("audiencenetwork: native ad loaded", PlayToResult());
		string shown = Do("show");
		Assert.Contains("AdTitle: Test Ad", shown);
		Assert.Contains("AdSocialContext: Audience Network", shown);
		Assert.Contains("CallToActionLabel: Install", shown);
		Assert.Contains("AdLabel: PR", shown);
		Assert.NotNull(Find("AdCoverImage").GetComponent<RawImage>().texture);
		Assert.NotNull(Find("AdIconImage").GetComponent<RawImage>().texture);
		Assert.Null(Find("DummyAd"));

		Restart(() => AdManager.Instance.adVisibleMode = AdManager.AdMode.Dummy);
		Assert.DoesNotContain("audiencenetwork", PlayToResult());
		Assert.NotNull(Find("DummyAd"));
		Assert.Null(Find("NativeAdPanel"));

		Restart(() => DebugManager.Instance.isOfficialMode = true);
		Assert.DoesNotContain("audiencenetwork", PlayToResult());
		Assert.Null(Find("DummyAd"));
		Assert.Null(Find("NativeAdPanel"));
		Assert.NotNull(Find("NativeAd"));
		Assert.Null(Find("AdMovieButton"));
	}
}
