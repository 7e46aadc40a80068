// Builds the game field screen Screen/Main/Main_2000: the field (hero with its tagged colliders, ground, acid, zones, walls),
// the spawn parents and templates, the HUD with the pause button and panel, the tutorial demo with its tap-to-start button,
// and the game-field managers wired to them. Local positions in the game's pixel units: screen centre 0, hero on the ground
// top at -250, enemies spawned at 650, acid at -560. The root has the canvas's scale 0.01, so physics runs in world units:
// the hero's drag 30 keeps the tutorial's walks (30 m/s²) inside the walls, its accelerationCoefficient 150 lets a full tilt
// cross the field in about 4 s, and the skill's push drops its enemies onto the hero in the 0.9 s before they are killed.
using UnityEngine;
using UnityEngine.UI;
using uTools;
using static Host.Build;

namespace Host
{
	static class GameField
	{
		public static void Register()
		{
			GameObject root = Obj("Main_2000");
			root.transform.localScale = Vector3.one * 0.01f;

			// the field
			GameObject field = Obj("Field", root);
			GameObject enemies = Obj("Enemies", field);
			GameObject dumbbells = Obj("Dumbbells", field);
			GameObject effects = Obj("Effects", field);
			GameObject splashes = At(Obj("AcidSplashes", field), 0, -540);
			GameObject groundShake = Obj("GroundShake", field);
			GameObject groundBody = At(Obj("GroundBody", groundShake), 0, -330);
			Add<Image>(groundBody);
			uTweener groundUpBright = Child<uTweener>("GroundUpBright", groundBody);
			GameObject groundUp = Obj("GroundUpEffect", groundBody, false);
			GameObject groundDown = Obj("GroundDownEffect", groundBody, false);
			GameObject ground = Zone("Ground", field, 0, -290, false, "Ground");
			Zone("GroundUpper", field, 0, -100, true).AddComponent<GroundUpperCollision>();
			Zone("Acid", field, 0, -560, true).AddComponent<AcidCollision>();
			Zone("AcidDrop", field, 0, -540, true).AddComponent<AcidDropCollision>();
			Zone("WallLeft", field, -320, 0, false).AddComponent<AreaWallBoundCollision>();
			Zone("WallRight", field, 320, 0, false).AddComponent<AreaWallBoundCollision>();
			Zone("Outside", field, 0, -900, true).AddComponent<OutsideCollision>();
			GameObject niceGuide = Obj("NiceGuide", field, false);
			Add<Image>(niceGuide);
			GameObject skill = Obj("SkillEffect", field, false);
			GameObject skillChara = Obj("SkillChara", field, false);

			// the hero: direction > press scaler > body with the walk and attack frames
			GameObject hero = Zone("Hero", field, 0, -250, false, "Hero");
			Add<Rigidbody>(hero, "useGravity", false, "drag", 30f);
			Zone("HeroAttack", hero, 0, 40, true, "HeroAttack");
			Zone("HeroBottom", hero, 0, -40, true, "HeroBottom");
			Zone("HeroDanger", hero, 0, -70, true, "HeroDanger");
			GameObject pressCollider = Zone("PressCollider", hero, 0, 20, false);
			pressCollider.SetActive(false);
			GameObject sweat = Obj("Sweat", hero, false);
			GameObject direction = Obj("HeroDirection", hero);
			GameObject press = Obj("HeroPress", direction);
			GameObject body = Obj("HeroBody", press);
			Animator heroAnimator = Add<Animator>(body);
			Image[] walk = { Child<Image>("Walk1", body), Child<Image>("Walk2", body, false), Child<Image>("Walk3", body, false) };
			Image[] attack = { Child<Image>("Attack1", body, false), Child<Image>("Attack2", body, false), Child<Image>("Attack3", body, false) };
			GameObject shadow = Obj("Shadow", body, false);

			// the HUD, shown while playing
			GameObject hud = Obj("HUD", root);
			Text score = Label("ScoreLabel", hud, "0");
			Text level = Label("LevelLabel", hud, "1");
			GameObject levelMax = Label("LevelMax", hud, "MAX", false).gameObject;
			Text coin = Label("CoinLabel", hud, "0");
			GameObject combo = Obj("Combo", hud, false);
			Text comboLabel = Label("ComboLabel", combo, "0");
			uTweener[] comboAnimations = { Add<uTweener>(combo) };
			Slider gauge = Child<Slider>("SkillGauge", hud);
			Image gaugeFill = Child<Image>("SkillGaugeFill", gauge.gameObject);
			Text skillLabel = Label("SkillLabel", gauge.gameObject);
			GameObject scorePlus = Label("ScorePlus", hud, "+1", false).gameObject;
			GameObject pausePanel = Obj("PausePanel", hud, false);
			Button_Pause pause = Child<Button_Pause>("PauseButton", hud, true, "pausePanel", pausePanel);
			Child<Button_Pause>("Resume", pausePanel, true, "pausePanel", pausePanel);

			// the tutorial demo on the title; its clip ends by enabling the tap-to-start button
			GameObject tutorial = Obj("Tutorial", root);
			Animator tutorialAnimator = Add<Animator>(tutorial, "clip", Clip("tutorial", 3.5f,
				0.1f, "OnAnimationUiDrop", 0.3f, "OnAnimationPlaySeHowToPlay", 0.5f, "OnAnimationMoveRight",
				1.5f, "OnAnimationMoveLeft", 2.5f, "OnAnimationEnemyPush", 2.8f, "OnAnimationGroundDown", 3.2f, "OnAnimationMoveRightLoop"));
			Label("HowToPlay", tutorial, "Tilt to move. Hit the falling enemies, dodge the dumbbells, stay out of the acid!");
			Button tapToStart = Child<Button>("TapToStart", tutorial, true, "interactable", false);
			Add<Text>(tapToStart.gameObject, "text", "TAP TO START");
			Add<uTweener>(tapToStart.gameObject);
			Add<Button_GameStart>(tapToStart.gameObject);
			Add<ViewTutorial>(tutorial, "animator", tutorialAnimator, "enemyParentObj", Obj("TutorialEnemies", tutorial), "playButton", tapToStart);

			// templates, copied into the parents above
			GameObject templates = Obj("Templates", root, false);
			GameObject enemy = Spawned("Enemy", templates);
			Add<EnemyCollision>(enemy, "enemyData", Add<ViewEnemyData>(enemy));
			GameObject dumbbell = Spawned("Dumbbell", templates);
			dumbbell.AddComponent<DumbbellCollision>();
			GameObject coinBase = Spawned("Coin", templates);
			coinBase.AddComponent<CoinCollision>();
			GameObject bomb = Obj("Bomb", templates);
			GameObject death = Obj("EnemyDeath", templates);
			Add<EnemyDeathObject>(death, "deathImageLeftObj", DeathHalf("DeathLeft", death), "deathImageRightObj", DeathHalf("DeathRight", death));
			GameObject splash = Obj("AcidSplash", templates);
			GameObject nice = Label("Nice", templates, "NICE!").gameObject;
			GameObject levelUp = Label("LevelUp", templates, "LEVEL UP!").gameObject;

			// the managers, on the root: their Start comes before the tutorial's (which then lowers the ground a step)
			Sprite[] enemySprites = new Sprite[21];
			for (int i = 0; i < enemySprites.Length; i++) enemySprites[i] = Art("Enemy/enemy" + i);
			MainGameManager main = Add<MainGameManager>(root, "useSkillEnemyMoveForce", 600f,
				"enemyParentObj", enemies, "effectParentObj", effects, "dumbellParentObj", dumbbells, "acidSplashParentObj", splashes,
				"dumbbellBaseObj", dumbbell, "coinBaseObj", coinBase, "bombBaseObj", bomb, "enemyDeathObj", death,
				"acidSplashBaseObj", splash, "niceBaseObj", nice, "scorePlusUiBaseObj", scorePlus, "shadowObj", shadow,
				"skillObj", skill, "skillCharaObj", skillChara, "uiParent", hud, "pauseButton", pause, "niceGuideObj", niceGuide);
			Add<EnemyManager>(root, "enemyBaseObj", enemy, "enemySprites", enemySprites);
			Add<GroundManager>(root, "groundMoveObj", groundBody, "groundMoveColiderObj", ground, "groundShakeObj", groundShake,
				"characterObj", hero, "groundUpBright", groundUpBright, "groundUpAnimation", Add<uTweener>(groundUp),
				"groundUpAnimationAlpha", Add<uTweenAlpha>(groundUp), "groundDownAnimation", Add<uTweener>(groundDown),
				"groundDownAnimationAlpha", Add<uTweenAlpha>(groundDown));
			Add<PlayerManager>(root, "playerObj", hero, "playerDirectionObj", direction, "pressScallerObj", press,
				"pressColliderObj", pressCollider, "sweetObject", sweat, "accelerationCoefficient", 150f);
			Add<ExpManager>(root, "levelLabel", level, "levelMaxObj", levelMax, "levelUpObj", levelUp, "levelUpObjParent", effects);
			Add<SkillManager>(root, "sliderObj", gauge, "skillLabel", skillLabel, "gaugeImage", gaugeFill);
			Add<ComboManager>(root, "comboParentObj", combo, "comboLabel", comboLabel, "comboAnimations", comboAnimations);
			Add<ScoreManager>(root, "scoreLabel", score);
			Add<CoinLabelManager>(root, "coinLabel", coin);
			Add<CharacterAnimatorController>(root, "playerAnimator", heroAnimator, "walkImages", walk, "attackImages", attack);
			// retire: closes the pause panel and sinks the ground under the hero
			Add<Button_Pause>(Btn("Retire", pausePanel, main.SuicidePlayer).gameObject, "pausePanel", pausePanel);

			Prefab("Screen/Main/Main_2000", root);
		}

		static GameObject At(GameObject obj, float x, float y)
		{
			obj.transform.localPosition = new Vector3(x, y, 0);
			return obj;
		}

		// An object with a collider that `touch` can reach.
		static GameObject Zone(string name, GameObject parent, float x, float y, bool trigger, string tag = null)
		{
			GameObject obj = At(Obj(name, parent, true, tag), x, y);
			Add<Collider>(obj, "isTrigger", trigger);
			return obj;
		}

		// A falling object: image, trigger collider, a body that the scripts push and let fall, tagged as its name.
		static GameObject Spawned(string name, GameObject parent)
		{
			GameObject obj = Zone(name, parent, 0, 650, true, name);
			Add<Image>(obj);
			Add<Rigidbody>(obj, "drag", 1f, "useGravity", false);
			return obj;
		}

		static GameObject DeathHalf(string name, GameObject parent)
		{
			GameObject half = Obj(name, parent);
			Add<Image>(half);
			Add<Rigidbody>(half);
			Add<uTweenAlpha>(half);
			return half;
		}
	}
}
