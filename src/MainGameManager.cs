/*
 * Runs one play session: Start resets per-run counters and sets up the shared managers, GameStart
 * switches to the playing state, and each Update in that state counts down three timers that spawn
 * enemies, dumbbells and coins and push them downward with physics. The gameState field gates the
 * flow: UseSkill stops spawning while a coroutine clears the field and drops extra enemies, and
 * GameEnd moves to End once, saves coins and the game-over count, then opens the game-over popup.
 * Kill methods called from outside destroy objects, add experience, score and combo, and raise the
 * ground.
 */
using System.Collections;
using System.Collections.Generic;
using Casual.Advertisements;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;

public class MainGameManager : MonoBehaviour
{
	/// <summary>
	/// Cached by the Instance getter; a null or destroyed reference makes the getter search the
	/// scene again.
	/// </summary>
	private static MainGameManager instance;

	/// <summary>
	/// Chooses which group a new object keeps its x distance from in PushEnemyObj: Enemy checks the
	/// dumbbells, Dumbbell checks children of enemyParentObj other than explosions, and None skips
	/// the check.
	/// </summary>
	private enum CreateEnemyPositionCheck
	{
		None,
		Enemy,
		Dumbbell
	}

	/// <summary>
	/// Init until GameStart, Start while spawning, UseSkill during the skill coroutine and then
	/// Start again, and End once GameEnd runs; Update spawns only in Start.
	/// </summary>
	private enum GameState
	{
		Init,
		Start,
		UseSkill,
		End
	}

	/// <summary>
	/// Acid also sinks the ground in GameEnd; Dunbbell ends without it.
	/// </summary>
	public enum EndState
	{
		Dunbbell,
		Acid
	}

	[SerializeField]
	[Tooltip("敵出現インターバル")]
	public float enemyInterval = 1.5f;

	/// <summary>
	/// x and y are the minimum and maximum seconds between coins; each wait is a fresh Random.Range
	/// draw between them.
	/// </summary>
	[SerializeField]
	[Tooltip("コイン出現インターバル")]
	public Vector2 coinInterval = new Vector2(10f, 15f);

	[SerializeField]
	[Tooltip("ダンベル出現インターバル")]
	public Vector2 dumbellInterval = new Vector2(5f, 7f);

	[SerializeField]
	[Tooltip("敵速度（空気抵抗）")]
	public float enemyDrag = 1f;

	/// <summary>
	/// Local x range under the parent in which new objects are placed.
	/// </summary>
	private Vector2 enemyCreateRangeX = new Vector2(-280f, 280f);

	/// <summary>
	/// Width of the spacing window: a position is rejected while another object lies strictly
	/// within half of it, 100 units, on either side.
	/// </summary>
	private float enemyCreatePosiRangeX = 200f;

	public Sprite[] enemyImages = new Sprite[3];

	[SerializeField]
	[Header("設定")]
	public float enemyMoveForce = 100f;

	/// <summary>
	/// Downward force for enemies spawned during the skill, used in place of enemyMoveForce.
	/// </summary>
	public float useSkillEnemyMoveForce = 100f;

	[SerializeField]
	[Header("")]
	public GameObject enemyParentObj;

	public GameObject effectParentObj;

	public GameObject dumbellParentObj;

	public GameObject acidSplashParentObj;

	public GameObject dumbbellBaseObj;

	public GameObject coinBaseObj;

	public GameObject bombBaseObj;

	public GameObject enemyDeathObj;

	public GameObject acidSplashBaseObj;

	public GameObject niceBaseObj;

	public GameObject scorePlusUiBaseObj;

	public GameObject shadowObj;

	public GameObject skillObj;

	public GameObject skillCharaObj;

	public GameObject uiParent;

	public Button_Pause pauseButton;

	public GameObject niceGuideObj;

	private GameState gameState;

	/// <summary>
	/// The three timers count down by Time.deltaTime and are refilled by adding an interval rather
	/// than being reset, so a frame's overshoot shortens the next wait.
	/// </summary>
	private float enemyCreateTimer;

	private float dumbellCreateTimer;

	private float coinCreateTimer;

	public static MainGameManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (MainGameManager)Object.FindObjectOfType(typeof(MainGameManager));
			}
			return instance;
		}
	}

	/// <summary>
	/// Resets the kill count and max combo, sets level balance from the loaded level, and hides the
	/// game UI until GameStart. With enemyCreateTimer at 0, the first enemy spawns on the first
	/// Update in the Start state.
	/// </summary>
	private void Start()
	{
		gameState = GameState.Init;
		SingletonBehaviour<CommonDataStorage>.Instance.enemyKillCnt = 0;
		SingletonBehaviour<CommonDataStorage>.Instance.maxCombo = 0;
		SingletonBehaviour<CoinLabelManager>.Instance.Init(CoinManager.LoadCoin());
		SingletonBehaviour<ExpManager>.Instance.Init();
		SingletonBehaviour<SkillManager>.Instance.Init();
		SingletonBehaviour<ScoreManager>.Instance.Init();
		SingletonBehaviour<ComboManager>.Instance.Init();
		LvBalanceManager.SetLvBalanceData(SingletonBehaviour<ExpManager>.Instance.level);
		enemyCreateTimer = 0f;
		uiParent.SetActive(false);
		SetCharacter();
	}

	public void SetCharacter()
	{
		SingletonBehaviour<CharacterAnimatorController>.Instance.LoadSprite(SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData.GetCharacterPrefabName());
		dumbbellBaseObj.GetComponent<Image>().sprite = SingletonBehaviour<CharacterResourceManager>.Instance.GetDumbbellSprite(SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData.dumbbellSkinType);
		shadowObj.SetActive(SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData.SkinIsShadow());
	}

	/// <summary>
	/// Same as SetCharacter but ignores the player's selection and uses
	/// CharacterManager.firstCharacter.
	/// </summary>
	public void SetCharacterTutorial()
	{
		CharacterData characterData = CharacterManager.GetCharacterData(CharacterManager.firstCharacter);
		SingletonBehaviour<CharacterAnimatorController>.Instance.LoadSprite(characterData.GetCharacterPrefabName());
		dumbbellBaseObj.GetComponent<Image>().sprite = SingletonBehaviour<CharacterResourceManager>.Instance.GetDumbbellSprite(characterData.dumbbellSkinType);
		shadowObj.SetActive(characterData.SkinIsShadow());
	}

	/// <summary>
	/// Dumbbell and coin timers start with a random wait, so with the defaults the first dumbbell
	/// comes after 5 to 7 s and the first coin after 10 to 15 s, while enemies start at once.
	/// </summary>
	public void GameStart()
	{
		dumbellCreateTimer = Random.Range(dumbellInterval.x, dumbellInterval.y);
		coinCreateTimer = Random.Range(coinInterval.x, coinInterval.y);
		gameState = GameState.Start;
		SingletonBehaviour<CoinLabelManager>.Instance.Init(CoinManager.LoadCoin());
		CharacterManager.UseNewCharacter((int)SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData.characterType);
		uiParent.SetActive(true);
		pauseButton.disablePause = false;
		// The guide object is optional and may be left unassigned.
		if (niceGuideObj != null)
		{
			niceGuideObj.SetActive(true);
		}
		AdManager.Instance.DisableAd(AdManager.AdType.Footer);
		StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainBGM());
		SingletonBehaviour<PlayerManager>.Instance.StartMovePlayer();
	}

	private void Update()
	{
		if (gameState == GameState.Start)
		{
			CreateEnemy();
			CreateDumbell();
			CreateCoin();
			SingletonBehaviour<GroundManager>.Instance.GroundDown();
		}
		else if (gameState == GameState.UseSkill)
		{
		}
	}

	/// <summary>
	/// When the timer has run out, adds enemyInterval and spawns one enemy for the current level.
	/// Example: timer 0.01 and a 0.016 s frame leaves -0.006, and the next frame spawns and sets
	/// 1.494. EnemyManager may return null, and the interval is still used up.
	/// </summary>
	public void CreateEnemy()
	{
		if (enemyCreateTimer > 0f)
		{
			enemyCreateTimer -= Time.deltaTime;
			return;
		}
		enemyCreateTimer += enemyInterval;
		GameObject enemyObj = SingletonBehaviour<EnemyManager>.Instance.CreateEnemyObj(SingletonBehaviour<ExpManager>.Instance.level, enemyParentObj, enemyDrag);
		if (enemyObj != null)
		{
			PushEnemyObj(enemyObj, enemyMoveForce, CreateEnemyPositionCheck.Enemy);
		}
	}

	private void CreateDumbell()
	{
		if (dumbellCreateTimer > 0f)
		{
			dumbellCreateTimer -= Time.deltaTime;
			return;
		}
		dumbellCreateTimer += Random.Range(dumbellInterval.x, dumbellInterval.y);
		// Dumbbells live under dumbellParentObj, which the enemy spacing check reads.
		GameObject dumbbellObj = InstantiateManager.Instantiate(dumbellParentObj, dumbbellBaseObj);
		PushEnemyObj(dumbbellObj, enemyMoveForce, CreateEnemyPositionCheck.Dumbbell);
	}

	private void CreateCoin()
	{
		if (coinCreateTimer > 0f)
		{
			coinCreateTimer -= Time.deltaTime;
			return;
		}
		coinCreateTimer += Random.Range(coinInterval.x, coinInterval.y);
		// Coins share enemyParentObj with enemies and are placed without a spacing check.
		GameObject coinObj = InstantiateManager.Instantiate(enemyParentObj, coinBaseObj);
		PushEnemyObj(coinObj, enemyMoveForce, CreateEnemyPositionCheck.None);
	}

	/// <summary>
	/// Activates the object, picks its local x, tilts it ±90 degrees on z, spins it the opposite
	/// way and starts it falling. For Enemy and Dumbbell it redraws x until no other object sits
	/// strictly within ±100; for example, x 0 is rejected by a neighbour at 80 but kept with one at
	/// 100.
	/// </summary>
	private void PushEnemyObj(GameObject enemyObj, float enemyPushForce, CreateEnemyPositionCheck createEnemyPositionCheck)
	{
		enemyObj.SetActive(true);
		float positionX;
		if (createEnemyPositionCheck == CreateEnemyPositionCheck.None)
		{
			positionX = Random.Range(enemyCreateRangeX.x, enemyCreateRangeX.y);
		}
		else
		{
			bool isApart;
			int tryCount = 0;
			do
			{
				tryCount++;
				isApart = true;
				positionX = Random.Range(enemyCreateRangeX.x, enemyCreateRangeX.y);
				List<float> otherPositionXs = new List<float>();
				if (createEnemyPositionCheck == CreateEnemyPositionCheck.Dumbbell)
				{
					foreach (Transform item in enemyParentObj.transform)
					{
						// Skips the object itself and explosions, which CreateExplode also places
						// under enemyParentObj, matched by a name equal to bombBaseObj's.
						if (item != enemyObj.transform && item.name != bombBaseObj.name)
						{
							otherPositionXs.Add(item.localPosition.x);
						}
					}
				}
				else if (createEnemyPositionCheck == CreateEnemyPositionCheck.Enemy)
				{
					foreach (Transform item in dumbellParentObj.transform)
					{
						if (item != enemyObj.transform)
						{
							otherPositionXs.Add(item.localPosition.x);
						}
					}
				}
				foreach (float otherPositionX in otherPositionXs)
				{
					if (otherPositionX < positionX + enemyCreatePosiRangeX / 2f && otherPositionX > positionX - enemyCreatePosiRangeX / 2f)
					{
						isApart = false;
						break;
					}
				}
				// tryCount is raised before this test, so at most 51 draws are made and the last
				// one is kept even if it overlaps.
				if (tryCount > 50)
				{
					break;
				}
			}
			while (!isApart);
		}
		Vector3 localPosition = enemyObj.transform.localPosition;
		localPosition.x = positionX;
		enemyObj.transform.localPosition = localPosition;
		Vector3 eulerAngles = enemyObj.transform.eulerAngles;
		// Random.Range with ints excludes the max, so this is 0 or 1; 0 gives z -90 with positive
		// torque, and 1 gives z 90 with negative torque.
		float random = Random.Range(0, 2);
		eulerAngles.z = 90f;
		eulerAngles.z = (random == 0f) ? -eulerAngles.z : eulerAngles.z;
		enemyObj.transform.eulerAngles = eulerAngles;
		// Integer draw from 45 to 89.
		float rotationZ = Random.Range(45, 90);
		rotationZ = (random == 0f) ? rotationZ : -rotationZ;
		enemyObj.GetComponent<Rigidbody>().AddTorque(0f, 0f, rotationZ, ForceMode.Force);
		enemyObj.GetComponent<Rigidbody>().useGravity = true;
		// ForceMode.Force added once acts for a single physics step, so it gives only the starting
		// push on top of gravity.
		enemyObj.GetComponent<Rigidbody>().AddForce(Vector3.down * enemyPushForce, ForceMode.Force);
	}

	/// <summary>
	/// Only allowed from Start, so a second call during the skill or after the end does nothing.
	/// </summary>
	public void UseSkill()
	{
		if (gameState == GameState.Start)
		{
			gameState = GameState.UseSkill;
			StartCoroutine(UseSkillColoutine());
		}
	}

	/// <summary>
	/// Lasts 2.5 s: destroys each Enemy-tagged child of enemyParentObj without experience or score,
	/// blows up all dumbbells, spawns two waves of five enemies 0.5 s apart, then ends the skill
	/// 1.5 s later.
	/// </summary>
	private IEnumerator UseSkillColoutine()
	{
		SoundManager.Instance.PlaySE("se_skill_sword");
		skillObj.SetActive(true);
		skillCharaObj.SetActive(true);
		SingletonBehaviour<CharacterAnimatorController>.Instance.Skill();
		// Object.Destroy takes effect at the end of the frame, so removing children here does not
		// disturb the loop over the transform.
		foreach (Transform item in enemyParentObj.transform)
		{
			if (item.tag == "Enemy")
			{
				EnemyKillExplode(item.gameObject.GetComponent<ViewEnemyData>().enemyData, item.gameObject, false);
			}
		}
		foreach (Transform item in dumbellParentObj.transform)
		{
			DumbbellExplode(item.gameObject);
		}
		yield return new WaitForSeconds(0.5f);
		UseSkillCreateEnemy();
		yield return new WaitForSeconds(0.5f);
		UseSkillCreateEnemy();
		yield return new WaitForSeconds(1.5f);
		// GameEnd may have run during the wait; it already called SkillFinish and set End, which
		// must not be overwritten with Start.
		if (gameState == GameState.UseSkill)
		{
			SkillFinish();
			gameState = GameState.Start;
		}
	}

	private void SkillFinish()
	{
		skillObj.SetActive(false);
		skillCharaObj.SetActive(false);
		SingletonBehaviour<SkillManager>.Instance.SkillEnd();
	}

	/// <summary>
	/// Skips the wave if the game ended during the skill. Spawned enemies get no spacing check, and
	/// each gets its own kill timer.
	/// </summary>
	private void UseSkillCreateEnemy()
	{
		if (gameState != GameState.UseSkill)
		{
			return;
		}
		for (int i = 0; i < 5; i++)
		{
			GameObject enemyObj = SingletonBehaviour<EnemyManager>.Instance.CreateEnemyObj(SingletonBehaviour<ExpManager>.Instance.level, enemyParentObj, enemyDrag);
			if (enemyObj != null)
			{
				PushEnemyObj(enemyObj, useSkillEnemyMoveForce, CreateEnemyPositionCheck.None);
				StartCoroutine(UseSkillKillEnemy(enemyObj));
			}
		}
	}

	private IEnumerator UseSkillKillEnemy(GameObject enemyObj)
	{
		// Base delay 0.9 - (0.9 - enemyDrag) * 0.25, then ±10%: drag 1 gives 0.925 s, so 0.8325 to
		// 1.0175 s; the kill then adds experience and score.
		float time = 0.9f - (0.9f - enemyDrag) * 0.25f;
		yield return new WaitForSeconds(Random.Range(time - time * 0.1f, time + time * 0.1f));
		// Unity's null check is true for a destroyed object, so an enemy already killed another
		// way is skipped.
		if (enemyObj != null && !IsGameEnd())
		{
			EnemyKillExplode(enemyObj.GetComponent<ViewEnemyData>().enemyData, enemyObj);
		}
	}

	public void SuicidePlayer()
	{
		SingletonBehaviour<GroundManager>.Instance.GroundSinkingSuicide();
	}

	/// <summary>
	/// Stops the BGM on every call, but the rest runs once, because later calls return at the End
	/// check.
	/// </summary>
	public void GameEnd(EndState endState)
	{
		SoundManager.Instance.StopBGM();
		if (gameState == GameState.End)
		{
			return;
		}
		// Hides the skill visuals now, since the skill coroutine will see End and skip its own
		// finish.
		if (gameState == GameState.UseSkill)
		{
			SkillFinish();
		}
		SoundManager.Instance.PlaySE("jg_gameover");
		SingletonBehaviour<PlayerManager>.Instance.StopMovePlayer();
		gameState = GameState.End;
		SingletonBehaviour<PlayerManager>.Instance.VisibleSweet(false);
		CoinManager.SaveCoin(SingletonBehaviour<CoinLabelManager>.Instance.coin);
		// Increments the saved game-over count that ReviewMeManager.CheckReviewMe reads.
		SingletonBehaviour<SaveDataManager>.Instance.SaveGameOverCount(SingletonBehaviour<SaveDataManager>.Instance.LoadGameOverCount() + 1);
		if (endState == EndState.Acid)
		{
			SingletonBehaviour<GroundManager>.Instance.GroundSinking();
		}
		StartCoroutine(VisibleGameOver());
	}

	/// <summary>
	/// Blocks pausing at once, then after 0.6 s hides the game UI and opens GameOverPanel, which by
	/// default destroys other popups first.
	/// </summary>
	private IEnumerator VisibleGameOver()
	{
		pauseButton.disablePause = true;
		yield return new WaitForSeconds(0.6f);
		uiParent.SetActive(false);
		PopupManager.CreatePopup("GameOverPanel");
	}

	/// <summary>
	/// Skill kill: explosion with sound, then the shared destroy and scoring, then
	/// GroundUpSkillKill. With isAddExpKill false the object is destroyed without experience, score
	/// or kill count.
	/// </summary>
	public void EnemyKillExplode(EnemyData enemyData, GameObject enemyObj, bool isAddExpKill = true)
	{
		CreateExplode(enemyObj.transform.localPosition, true);
		EnemyKillDestroy(enemyData, enemyObj, false, isAddExpKill);
		SingletonBehaviour<GroundManager>.Instance.GroundUpSkillKill();
	}

	public void DumbbellExplode(GameObject dumbbellObj)
	{
		CreateExplode(dumbbellObj.transform.localPosition, false);
		Object.Destroy(dumbbellObj);
	}

	/// <summary>
	/// Explosions go under enemyParentObj at the given local position and remove themselves after
	/// 0.25 s.
	/// </summary>
	public void CreateExplode(Vector3 position, bool playSe)
	{
		GameObject explodeObj = InstantiateManager.Instantiate(enemyParentObj, bombBaseObj);
		explodeObj.transform.localPosition = position;
		Object.Destroy(explodeObj, 0.25f);
		if (playSe)
		{
			SoundManager.Instance.PlaySE("se_skill_explosion");
		}
	}

	/// <summary>
	/// Player kill: spawns the death effect at the enemy's world position with its sprite and
	/// angle, then destroys and scores it; a kill that is not nice ends the combo before GroundUp.
	/// </summary>
	public void EnemyKillSplit(EnemyData enemyData, GameObject enemyObj, bool isNiceKill)
	{
		GameObject deathObj = InstantiateManager.Instantiate(effectParentObj, enemyDeathObj);
		deathObj.transform.position = enemyObj.transform.position;
		deathObj.GetComponent<EnemyDeathObject>().Create(enemyObj.GetComponent<Image>().sprite);
		deathObj.GetComponent<EnemyDeathObject>().SetAngle(enemyObj.transform.localEulerAngles);
		SoundManager.Instance.PlaySE("se_attack");
		EnemyKillDestroy(enemyData, enemyObj, isNiceKill);
		if (!isNiceKill)
		{
			SingletonBehaviour<ComboManager>.Instance.EndCombo();
		}
		SingletonBehaviour<GroundManager>.Instance.GroundUp();
	}

	/// <summary>
	/// Always destroys the object; experience, score and kill count are added only when
	/// isAddExpKill is true and the opening view is not showing. A nice kill adds one extra score
	/// and a combo step, so exp 3 gives 3 experience and 4 score.
	/// </summary>
	public void EnemyKillDestroy(EnemyData enemyData, GameObject enemyObj, bool isNiceKill = false, bool isAddExpKill = true)
	{
		Object.Destroy(enemyObj);
		if (!SingletonBehaviour<CommonDataStorage>.Instance.isViewOpening && isAddExpKill)
		{
			int niceBonus = 0;
			if (isNiceKill)
			{
				niceBonus = 1;
				SingletonBehaviour<ComboManager>.Instance.AddCombo();
			}
			SingletonBehaviour<ExpManager>.Instance.AddExp(enemyData.exp);
			SingletonBehaviour<ScoreManager>.Instance.AddScore(enemyData.exp + niceBonus);
			SingletonBehaviour<CommonDataStorage>.Instance.enemyKillCnt++;
		}
	}

	/// <summary>
	/// Only x comes from the target's world position; y and z keep the instantiated values, and the
	/// splash is removed after 1 s.
	/// </summary>
	public void CreateAcidSplash(Transform targetTr)
	{
		GameObject splashObj = InstantiateManager.Instantiate(acidSplashParentObj, acidSplashBaseObj);
		Vector3 position = splashObj.transform.position;
		position.x = targetTr.position.x;
		splashObj.transform.position = position;
		Object.Destroy(splashObj, 1f);
	}

	/// <summary>
	/// Places the nice effect 150 units above the player's local position and a clone of the
	/// score-plus template beside the template under the same parent; both are removed after 1 s.
	/// </summary>
	public void CreateNiceObj()
	{
		GameObject niceObj = InstantiateManager.Instantiate(effectParentObj, niceBaseObj);
		Vector3 localPosition = SingletonBehaviour<PlayerManager>.Instance.playerObj.transform.localPosition;
		localPosition.y += 150f;
		niceObj.transform.localPosition = localPosition;
		Object.Destroy(niceObj, 1f);
		GameObject scorePlusObj = InstantiateManager.Instantiate(scorePlusUiBaseObj.transform.parent.gameObject, scorePlusUiBaseObj);
		// Activated explicitly, so the template itself can stay inactive.
		scorePlusObj.SetActive(true);
		Object.Destroy(scorePlusObj, 1f);
	}

	/// <summary>
	/// Checked by the skill kill timers so they stop once the game is over.
	/// </summary>
	public bool IsGameEnd()
	{
		return gameState == GameState.End;
	}
}
