/*
 * Xunit tests for the game itself: first scripted play through the host, then the rules behind
 * kills, levels, spawns, the ground and game over. Small helpers read positions, velocities and
 * labels from scene objects by name. Aim and Hit place an enemy next to the hero's attack zone and
 * make it touch, so distances and scores can be checked exactly. SaveBeforeBoot writes PlayerPrefs
 * before a boot, so a game can start with chosen coins and characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Playing a game, job by job through the host, then the rules the jobs rest on
public class GameplayTests : HostTest
{
	// The title (tutorial over) and a tap on TAP TO START; setup writes the save before the boot.
	string Play(int seed = 1, Action setup = null)
	{
		StartAtTitle(seed, setup);
		return Do("tap TapToStart");
	}

	/// <summary>
	/// The version is written as 1.0.0 so the boot keeps this save instead of remaking it. got and
	/// fresh are comma lists of owned and new character ids.
	/// </summary>
	static Action SaveBeforeBoot(int coin, int select = 0, string got = "0", string fresh = "") => () =>
	{
		PlayerPrefs.SetString("VerNo", "1.0.0");
		PlayerPrefs.SetInt("Coin", coin);
		PlayerPrefs.SetInt("LastSelectCharacter", select);
		PlayerPrefs.SetString("GetCharacter", got);
		PlayerPrefs.SetString("NewCharacter", fresh);
	};

	static T I<T>() where T : MonoBehaviour => SingletonBehaviour<T>.Instance;
	static Vector3 At(string name) => Find(name).transform.position;
	/// <summary>
	/// The ground body's local height, which the tests compare before and after sinking or rising.
	/// </summary>
	static float GroundY => Find("GroundBody").transform.localPosition.y;
	static float HeroX => At("Hero").x;
	static float Vx => Find("Hero").GetComponent<Rigidbody>().velocity.x;
	static float Facing(string name) => Find(name).transform.localEulerAngles.y;
	/// <summary>
	/// Looks through every scene object, not through Find, and takes the first one with that name.
	/// First throws if there is none.
	/// </summary>
	static string Text(string name) => Engine.SceneObjects.First(o => o.name == name).GetComponent<Text>().text;
	/// <summary>
	/// Only direct children with exactly that name are counted.
	/// </summary>
	static List<Transform> Kids(string parent, string name) => Find(parent).transform.Cast<Transform>().Where(t => t.name == name).ToList();

	// The enemy (the first active one), put at dx from the hero's attack zone's centre.
	static GameObject Aim(float dx, GameObject enemy = null)
	{
		// With no enemy given, the first active one is used.
		enemy = enemy ?? Find("Enemy");
		Vector3 p = enemy.transform.position;
		p.x = At("HeroAttack").x + dx;
		enemy.transform.position = p;
		return enemy;
	}

	// At the title (nothing spawns): a new enemy at dx from the hero touches the zone (the attack zone by default).
	void Hit(float dx, string zone = "HeroAttack")
	{
		// The short wait lets the game handle the contact before the test checks the result.
		Engine.Contact(Aim(dx, I<EnemyManager>().CreateEnemyObj(1, Find("Enemies"), 1f)), Find(zone), true);
		Do("wait 0.02");
	}

	[Fact]
	public void TutorialWalksRightThenLeftPushesAnEnemyLowersTheGroundAndEnablesTapToStart()
	{
		Start();
		Do("wait 10");
		while (Find("Tutorial") == null) Do("wait 0.017");
		float x = HeroX, ground = GroundY;
		Assert.False(Find("TapToStart").GetComponent<Button>().interactable);
		Do("wait 1.4");
		// The tutorial first walks more than 3 to the right facing 180, then more than 3 back
		// facing 0. It leaves one enemy at -190, the ground sinks 15, and only then does
		// TapToStart become tappable.
		Assert.True(HeroX > x + 3);
		Assert.Equal(180f, Facing("HeroDirection"));
		float right = HeroX;
		Do("wait 1.5");
		Assert.True(HeroX < right - 3);
		Assert.Equal(0f, Facing("HeroDirection"));
		Assert.Equal(-190f, Assert.Single(Kids("TutorialEnemies", "Enemy")).localPosition.x);
		Do("wait 0.5");
		Assert.Equal(ground - 15, GroundY);
		Assert.True(Find("TapToStart").GetComponent<Button>().interactable);
	}

	[Fact]
	public void StartClosesTheTitleShowsSavedCoinsClearsTheNewMarkAndPlays()
	{
		StartAtTitle(setup: SaveBeforeBoot(42, 1, "0,1", "1"));
		Do("wait 3");
		float x = HeroX;
		// On the title, tilting moves the hero by no more than 15. After start, the same tilt
		// moves it by more than 15 in 0.5 s.
		Do("tilt 0.2", "wait 0.5");
		Assert.InRange(HeroX - x, -15, 15);
		x = HeroX;
		string start = Do("tap TapToStart", "wait 0.1");
		Assert.Contains("admob: banner hidden", start);
		Assert.Contains("sound: bgm_main volume 1 loop", start);
		Assert.Null(Find("TopUI"));
		Assert.Null(Find("Tutorial"));
		Assert.NotNull(Find("NiceGuide"));
		Assert.NotNull(Find("Shadow"));
		Assert.Equal("42", Text("CoinLabel"));
		Assert.Equal("0", Text("ScoreLabel"));
		// Starting a game clears the new-character mark from the save.
		Assert.Equal("", PlayerPrefs.GetString("NewCharacter"));
		Do("wait 0.5");
		Assert.True(HeroX > x + 15);
	}

	[Fact]
	public void TiltMovesAndFacesTheHeroWithCappedSpeed()
	{
		// UsaCup: its data fixes the direction
		Play(setup: SaveBeforeBoot(0, 41, "0,41"));
		Do("wait 2");
		float x = HeroX, facing = Facing("HeroDirection");
		// A tilt of 0.04 neither moves nor turns the hero. Tilting left turns both the body and
		// the press to 0, and tilting right turns them to 180.
		Do("tilt 0.04", "wait 0.5");
		Assert.InRange(HeroX - x, -1, 1);
		Assert.Equal(facing, Facing("HeroDirection"));
		Do("tilt -0.2", "wait 0.5");
		Assert.True(HeroX < x - 15);
		Assert.Equal(0f, Facing("HeroDirection"));
		Assert.Equal(0f, Facing("HeroPress"));
		Do("tilt 0.2", "wait 1");
		Assert.True(Vx > 0.5f);
		Assert.Equal(180f, Facing("HeroDirection"));
		Assert.Equal(180f, Facing("HeroPress"));
		Do("tilt 1", "wait 3");
		// A full tilt holds the speed at about 1.5. Hitting the right wall reverses it to between
		// -0.65 and -0.8.
		Assert.InRange(Vx, 1.49f, 1.5001f);
		Do("touch Hero WallRight", "wait 0.034");
		Assert.InRange(Vx, -0.8f, -0.65f);
		// A speed of 1000 set directly drops to 460–475 after one step.
		Find("Hero").GetComponent<Rigidbody>().velocity = Vector3.right * 1000;
		Do("wait 0.017");
		Assert.InRange(Vx, 460, 475);
	}

	[Fact]
	public void EnemiesDumbbellsAndCoinsSpawnAtTheirIntervalsWithinTheField()
	{
		Play();
		Do("wait 0.1");
		// By 2.7 s there is still one enemy and by 2.9 s there are two. A dumbbell appears between
		// 4.9 s and 7.1 s, and a coin between 9.9 s and 15.1 s. Everything stays within ±280.
		Assert.Single(Kids("Enemies", "Enemy"));
		Do("wait 2.6");
		Assert.Single(Kids("Enemies", "Enemy"));
		Do("wait 0.2");
		Assert.Equal(2, Kids("Enemies", "Enemy").Count);
		Do("wait 2");
		Assert.Empty(Kids("Dumbbells", "Dumbbell"));
		Do("wait 2.2");
		Assert.Single(Kids("Dumbbells", "Dumbbell"));
		Do("wait 2.8");
		Assert.Empty(Kids("Enemies", "Coin"));
		Do("wait 5.2");
		Assert.Single(Kids("Enemies", "Coin"));
		foreach (Transform t in Find("Enemies").transform.Cast<Transform>().Concat(Find("Dumbbells").transform.Cast<Transform>()))
			Assert.InRange(t.localPosition.x, -280, 280);
	}

	[Fact]
	public void HittingEnemiesKillsNicelyOrNormallyAndBouncesToughOnes()
	{
		Play();
		Do("wait 0.5");
		// A kill at distance 0 is nice: score 2, combo 1, with Nice and death effects.
		Aim(0);
		string nice = Do("touch Enemy HeroAttack", "wait 0.1");
		Assert.Contains("sound: se_attack volume 1", nice);
		Assert.Single(Kids("Effects", "Nice"));
		Assert.Single(Kids("Effects", "EnemyDeath"));
		Assert.Equal(2, I<ScoreManager>().score);
		Assert.Equal(1, I<ComboManager>().combo);
		Assert.Equal(1, I<CommonDataStorage>().enemyKillCnt);
		Do("wait 2.8");
		// An enemy with 2 lives at distance 100 bounces up and loses one life. The combo is kept.
		Aim(100).GetComponent<ViewEnemyData>().enemyData.life = 2;
		string bounce = Do("touch Enemy HeroAttack", "wait 0.1");
		Assert.Contains("se_attack_bounce", bounce);
		Assert.True(Find("Enemy").GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Equal(1, Find("Enemy").GetComponent<ViewEnemyData>().enemyData.life);
		Assert.Equal(1, I<ComboManager>().combo);
		Do("wait 1");
		float ground = GroundY;
		// The next kill is normal: it adds 1 to make 3, resets the combo to 0 and raises the
		// ground.
		Do("touch Enemy HeroAttack", "wait 0.02");
		Assert.Empty(Kids("Enemies", "Enemy"));
		Assert.Equal(0, I<ComboManager>().combo);
		Assert.Equal(3, I<ScoreManager>().score);
		Assert.Equal(2, I<CommonDataStorage>().enemyKillCnt);
		Assert.True(GroundY > ground);
	}

	[Fact]
	public void KillsRaiseTheLevelAndApplyItsBalanceRow()
	{
		Play();
		// Two kills reach level 2, which sets an enemy interval of 2.5 and a ground drop of 10.
		Do("wait 0.5", "touch Enemy HeroAttack", "wait 3", "touch Enemy HeroAttack", "wait 0.02");
		Assert.Equal("2", Text("LevelLabel"));
		Assert.Single(Kids("Effects", "LevelUp"));
		Assert.Equal(2.5f, MainGameManager.Instance.enemyInterval);
		Assert.Equal(10f, I<GroundManager>().groundDownMovePosition);
	}

	[Fact]
	public void AFullGaugeFiresTheSkillOnceAndThenCanFireAgain()
	{
		Play();
		Do("wait 7.5", "touch Enemy HeroAttack", "wait 0.02");
		// By 7.5 s and one more kill, the gauge is full, so the next touch fires the skill. The
		// skill clears every enemy and dumbbell, leaving exp at 2.
		Assert.True(Kids("Enemies", "Enemy").Count >= 2);
		Assert.NotEmpty(Kids("Dumbbells", "Dumbbell"));
		Assert.Contains("se_skill_sword", Do("touch Enemy HeroAttack", "wait 0.1"));
		Assert.Empty(Kids("Enemies", "Enemy"));
		Assert.Empty(Kids("Dumbbells", "Dumbbell"));
		Assert.Equal(2, I<ExpManager>().exp);
		Assert.NotNull(Find("SkillEffect"));
		Do("wait 1");
		// The skill spawns 10 enemies within 1 s and kills them all by 3 s, so exp reaches at
		// least 2 + 10.
		Assert.Equal(10, Kids("Enemies", "Enemy").Count);
		Do("wait 2");
		Assert.Empty(Kids("Enemies", "Enemy"));
		Assert.True(I<ExpManager>().exp >= 12);
		Assert.Null(Find("SkillEffect"));
		string again = "";
		// Touches an enemy once a second, up to 40 times, until the skill fires again.
		for (int i = 0; i < 40 && !again.Contains("se_skill_sword"); i++) again += Do("wait 1", "touch Enemy HeroAttack");
		Assert.Contains("se_skill_sword", again);
		// the hero falls into the acid during the skill: it spawns and kills nothing more
		int exp = I<ExpManager>().exp;
		Assert.DoesNotContain("se_skill_explosion", Do("touch HeroBottom Acid", "wait 3"));
		Assert.Equal(exp, I<ExpManager>().exp);
	}

	[Fact]
	public void CoinsAreTakenUpTo9999AndSavedAtGameOver()
	{
		Play(setup: SaveBeforeBoot(9998));
		for (int i = 0; i < 40 && Kids("Enemies", "Coin").Count < 2; i++) Do("wait 1");
		// From 9998 coins, the first coin shows 9999 and the second adds nothing.
		Assert.Contains("sound: se_coin", Do("touch Coin HeroAttack", "wait 0.02"));
		Assert.Equal("9999", Text("CoinLabel"));
		Do("touch Coin HeroBottom", "wait 0.02");
		Assert.Empty(Kids("Enemies", "Coin"));
		Assert.Equal("9999", Text("CoinLabel"));
		// Coins are saved only at game over, so the save still holds 9998 until the hero falls
		// into the acid.
		Assert.Equal(9998, PlayerPrefs.GetInt("Coin"));
		Do("touch HeroBottom Acid");
		Assert.Equal(9999, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void TheGroundSinksEveryIntervalAndAKillRaisesIt()
	{
		Play();
		Do("wait 0.1");
		float ground = GroundY;
		Do("wait 0.7");
		// The ground sinks 15 within 0.7 s. A normal kill at distance 100 raises it 30, leaving it
		// 15 above the start.
		Assert.Equal(ground - 15, GroundY);
		Aim(100);
		Do("touch Enemy HeroAttack", "wait 0.034");
		Assert.Equal(ground + 15, GroundY);
		// The ground surface stays 40 above the ground body, and the hero 80 above it.
		Assert.Equal(GroundY + 40, At("Ground").y);
		Assert.Equal(GroundY + 80, At("Hero").y);
	}

	[Fact]
	public void PauseStopsTimeResumeGoesOnAndRetireSinksTheHeroIntoTheAcid()
	{
		Play();
		Do("tilt 0.2", "wait 1");
		Do("tap PauseButton");
		// While paused, time scale is 0 and the hero, ground and enemy stay still through a 5 s
		// wait.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Find("PausePanel"));
		float x = HeroX, ground = GroundY, enemy = At("Enemy").y;
		Do("wait 5");
		Assert.Equal(x, HeroX);
		Assert.Equal(ground, GroundY);
		Assert.Equal(enemy, At("Enemy").y);
		Assert.Single(Kids("Enemies", "Enemy"));
		Do("tap Resume", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find("PausePanel"));
		Assert.True(HeroX > x);
		// Retire puts time scale back to 1 and sinks the hero below the acid within 1.1 s.
		Do("tap PauseButton", "tap Retire", "wait 1.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find("PausePanel"));
		Assert.True(At("HeroBottom").y < At("Acid").y);
	}

	[Fact]
	public void GameOverByDumbbellAndTheAcidZonesWallsAndOutside()
	{
		Play();
		Do("tilt -0.2", "wait 7.5");
		// Sweat shows only while the hero's danger zone touches the acid.
		Do("touch HeroDanger Acid");
		Assert.NotNull(Find("Sweat"));
		Do("leave HeroDanger Acid");
		Assert.Null(Find("Sweat"));
		Assert.Contains("se_dropdown_acid", Do("touch Enemy AcidDrop", "touch Dumbbell AcidDrop"));
		Assert.Equal(2, Kids("AcidSplashes", "AcidSplash").Count);
		int enemies = Kids("Enemies", "Enemy").Count;
		Do("touch Enemy Outside", "wait 0.02");
		Assert.Equal(enemies - 1, Kids("Enemies", "Enemy").Count);
		float vx = Vx;
		Assert.Contains("se_bound", Do("touch Hero WallLeft", "wait 0.017"));
		// vx is the speed toward the left wall. After the bounce the hero moves right, so Vx is
		// above -vx.
		Assert.True(Vx > -vx);
		// A dumbbell on the attack zone ends the game: the looping BGM stops, the hero is squashed
		// to 0.3 and its collider is switched off. The HUD gives way to the game-over panel
		// between 0.5 s and 0.7 s.
		string over = Do("touch Dumbbell HeroAttack", "wait 0.5");
		Assert.Contains("sound: jg_gameover", over);
		Assert.False(Dortefen.PageFlow.SoundManager.Instance.GetComponents<AudioSource>().Single(a => a.loop).isPlaying);
		Assert.Equal(0.3f, Find("HeroPress").transform.localScale.y, 3);
		Assert.NotNull(Find("PressCollider"));
		Assert.False(Find("Hero").GetComponent<Collider>().enabled);
		Assert.NotNull(Find("HUD"));
		Assert.Null(Find("GameOverPanel"));
		Do("wait 0.2");
		Assert.Null(Find("HUD"));
		Assert.NotNull(Find("GameOverPanel"));
	}

	// rules

	[Fact]
	public void EveryLevelSpawnsFromItsRowsByWeightAndAwayFromDumbbells()
	{
		StartAtTitle();
		GameObject parent = Find("Enemies");
		for (int level = 1; level <= 20; level++)
			Assert.Equal(level, I<EnemyManager>().CreateEnemyObj(level, parent, 1f).GetComponent<ViewEnemyData>().enemyData.spawnLv);
		int[] seen = new int[21];
		for (int i = 0; i < 950; i++)
		{
			EnemyData data = I<EnemyManager>().CreateEnemyObj(3, parent, 1f).GetComponent<ViewEnemyData>().enemyData;
			seen[data.enemyId]++;
			// Enemy 3 has 2 lives, and the others have 1.
			Assert.Equal(data.enemyId == 3 ? 2 : 1, data.life);
		}
		// level 3: enemy 1 High (10), 2 Middle (6), 3 Low (3)
		Assert.InRange(seen[1], 440, 560);
		Assert.InRange(seen[2], 250, 350);
		Assert.InRange(seen[3], 110, 190);
		Assert.Equal(950, seen[1] + seen[2] + seen[3]);

		Play();
		foreach (float x in new[] { -140f, 140f })
		{
			GameObject dumbbell = new GameObject("Dumbbell");
			dumbbell.transform.SetParent(Find("Dumbbells").transform, false);
			dumbbell.transform.localPosition = new Vector3(x, 0, 0);
		}
		// With an interval of 0, more than 50 enemies spawn in 1 s. Each one is at least 100 from
		// both dumbbells at ±140 and within ±280.
		MainGameManager.Instance.enemyInterval = 0;
		Do("wait 1");
		List<Transform> spawned = Kids("Enemies", "Enemy");
		Assert.True(spawned.Count > 50);
		foreach (Transform t in spawned)
		{
			Assert.InRange(t.localPosition.x, -280, 280);
			Assert.True(Math.Abs(t.localPosition.x - 140) >= 100 && Math.Abs(t.localPosition.x + 140) >= 100, "enemy at " + t.localPosition.x);
		}
	}

	[Fact]
	public void ExpThresholdsRaiseTheLevelAndApplyItsRowUpToMax()
	{
		StartAtTitle();
		ExpManager exp = I<ExpManager>();
		int[] next = { 2, 18, 35, 53, 74, 98, 126, 156, 188, 222, 258, 295, 333, 373, 414, 456, 499, 543, 588 };
		for (int level = 1; level < 20; level++)
		{
			// Brings exp to one below the threshold, then adds 1 to cross it. For example, at
			// level 1 with threshold 2, exp 1 stays at level 1 and exp 2 reaches level 2.
			exp.AddExp(next[level - 1] - 1 - exp.exp);
			Assert.Equal(level, exp.level);
			exp.AddExp(1);
			Assert.Equal(level + 1, exp.level);
			// The new level level + 1 uses table row level. Levels 19 and 20 both use row 18, so
			// the interval stays at 0.62.
			LvBalanceManager.LvBalanceData row = LvBalanceManager.lvBalanceTable[Math.Min(level, 18)];
			Assert.Equal(row.enemySpawnInterval, MainGameManager.Instance.enemyInterval);
			Assert.Equal(row.groundDownDistance, I<GroundManager>().groundDownMovePosition);
			if (level < 19) Assert.Equal((level + 1).ToString(), Text("LevelLabel"));
		}
		Assert.Equal(0.62f, MainGameManager.Instance.enemyInterval);
		Assert.Equal(18, Kids("Effects", "LevelUp").Count);
		// At level 20, the level label gives way to MAX after 18 LevelUp effects. The skill scale
		// is 150, and extra exp keeps the level at 20.
		Assert.Null(Find("LevelLabel"));
		Assert.Equal("MAX", Text("LevelMax"));
		Assert.Equal(150, I<SkillManager>().scalePerValue);
		exp.AddExp(1000);
		Assert.Equal(20, exp.level);
	}

	[Fact]
	public void NiceIsWithin30ComboShowsFrom2AndEndsOnANormalKillOrTheGround()
	{
		StartAtTitle();
		// Distances of 30 and -30 are nice, and 30.5 is not. Scores are 2 + 2 + 1 = 5. The combo
		// label appears from 2 and disappears on the normal kill.
		Hit(30);
		Assert.Equal(1, I<ComboManager>().combo);
		Assert.Null(Find("Combo"));
		Assert.Equal(2, I<ScoreManager>().score);
		Hit(-30);
		Assert.Equal("2", Text("ComboLabel"));
		Hit(30.5f);
		Assert.Null(Find("Combo"));
		Assert.Equal(0, I<ComboManager>().combo);
		Assert.Equal(5, I<ScoreManager>().score);
		Assert.Equal(2, Kids("Effects", "Nice").Count);
		Hit(0);
		Assert.Equal(1, I<ComboManager>().combo);
		float ground = GroundY;
		// An enemy that reaches the ground ends the combo and sinks the ground 15. The best combo
		// stays at 2.
		Hit(0, "Ground");
		Assert.Equal(0, I<ComboManager>().combo);
		Assert.Equal(ground - 15, GroundY);
		Assert.Equal(2, I<CommonDataStorage>().maxCombo);
	}

	[Fact]
	public void KillsRaiseTheGroundAThirdInTheUpperZoneAndHalfBySkill()
	{
		StartAtTitle();
		float ground = GroundY;
		// A normal kill raises the ground 30, or 10 while the hero stands in the upper zone. A
		// skill kill raises it 5 in the upper zone and 15 outside it.
		Hit(100);
		Assert.Equal(ground += 30, GroundY);
		Do("touch HeroBottom GroundUpper");
		Hit(100);
		Assert.Equal(ground += 10, GroundY);
		GameObject enemy = I<EnemyManager>().CreateEnemyObj(1, Find("Enemies"), 1f);
		MainGameManager.Instance.EnemyKillExplode(enemy.GetComponent<ViewEnemyData>().enemyData, enemy);
		Do("wait 0.02");
		Assert.Equal(ground += 5, GroundY);
		Do("leave HeroBottom GroundUpper");
		enemy = I<EnemyManager>().CreateEnemyObj(1, Find("Enemies"), 1f);
		MainGameManager.Instance.EnemyKillExplode(enemy.GetComponent<ViewEnemyData>().enemyData, enemy);
		Do("wait 0.02");
		Assert.Equal(ground += 15, GroundY);
	}

	[Fact]
	public void GameOverIsSavedOnceSinksTheGroundByAcidAndRefusesPause()
	{
		Play(setup: SaveBeforeBoot(7));
		Do("wait 7.5");
		float ground = GroundY;
		// Falling into the acid sinks the ground 150 and blocks pause, so time scale stays 1.
		Assert.Contains("jg_gameover", Do("touch HeroBottom Acid", "tap PauseButton", "wait 0.02"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find("PausePanel"));
		Assert.Equal(ground - 150, GroundY);
		// A second death after game over plays no sound and saves nothing more: one game over, 7
		// coins and one panel.
		Assert.DoesNotContain("jg_gameover", Do("touch Dumbbell HeroAttack", "touch HeroBottom Acid", "wait 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameOverCount"));
		Assert.Equal(7, PlayerPrefs.GetInt("Coin"));
		Assert.Single(Kids("UIPopupParent", "GameOverPanel"));
	}
}
