using Casual.Advertisements;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;

public class MainGameManager : MonoBehaviour
{
	private static MainGameManager instance;

	private enum CreateEnemyPositionCheck
	{
		None,
		Enemy,
		Dumbbell
	}

	private enum GameState
	{
		Init,
		Start,
		UseSkill,
		End
	}

	public enum EndState
	{
		Dunbbell,
		Acid
	}

	[SerializeField]
	[Tooltip("敵出現インターバル")]
	public float enemyInterval = 1.5f;

	[SerializeField]
	[Tooltip("コイン出現インターバル")]
	public Vector2 coinInterval = new Vector2(10f, 15f);

	[SerializeField]
	[Tooltip("ダンベル出現インターバル")]
	public Vector2 dumbellInterval = new Vector2(5f, 7f);

	[SerializeField]
	[Tooltip("敵速度（空気抵抗）")]
	public float enemyDrag = 1f;

	private Vector2 enemyCreateRangeX = new Vector2(-280f, 280f);

	private float enemyCreatePosiRangeX = 200f;

	public Sprite[] enemyImages = new Sprite[3];

	[SerializeField]
	[Header("設定")]
	public float enemyMoveForce = 100f;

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

	private void Start()
	{
		gameState = GameState.Init;
		SingletonBehaviour<CommonDataStorage>.Instance.enemyKillCnt = 0;
		SingletonBehaviour<CommonDataStorage>.Instance.maxCombo = 0;
		int num = CoinManager.LoadCoin();
		SingletonBehaviour<CoinLabelManager>.Instance.Init(num);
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

	public void SetCharacterTutorial()
	{
		CharacterData characterData = CharacterManager.GetCharacterData(CharacterManager.firstCharacter);
		SingletonBehaviour<CharacterAnimatorController>.Instance.LoadSprite(characterData.GetCharacterPrefabName());
		dumbbellBaseObj.GetComponent<Image>().sprite = SingletonBehaviour<CharacterResourceManager>.Instance.GetDumbbellSprite(characterData.dumbbellSkinType);
		shadowObj.SetActive(characterData.SkinIsShadow());
	}

	public void GameStart()
	{
		dumbellCreateTimer = Random.Range(dumbellInterval.x, dumbellInterval.y);
		coinCreateTimer = Random.Range(coinInterval.x, coinInterval.y);
		gameState = GameState.Start;
		int num = CoinManager.LoadCoin();
		SingletonBehaviour<CoinLabelManager>.Instance.Init(num);
		CharacterManager.UseNewCharacter((int)SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData.characterType);
		uiParent.SetActive(true);
		pauseButton.disablePause = false;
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

	public void CreateEnemy()
	{
		if (enemyCreateTimer > 0f)
		{
			enemyCreateTimer -= Time.deltaTime;
			return;
		}
		enemyCreateTimer += enemyInterval;
		GameObject gameObject = SingletonBehaviour<EnemyManager>.Instance.CreateEnemyObj(SingletonBehaviour<ExpManager>.Instance.level, enemyParentObj, enemyDrag);
		if (gameObject != null)
		{
			PushEnemyObj(gameObject, enemyMoveForce, CreateEnemyPositionCheck.Enemy);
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
		GameObject enemyObj = Dortefen.PageFlow.InstantiateManager.Instantiate(dumbellParentObj, dumbbellBaseObj);
		PushEnemyObj(enemyObj, enemyMoveForce, CreateEnemyPositionCheck.Dumbbell);
	}

	private void CreateCoin()
	{
		if (coinCreateTimer > 0f)
		{
			coinCreateTimer -= Time.deltaTime;
			return;
		}
		coinCreateTimer += Random.Range(coinInterval.x, coinInterval.y);
		GameObject enemyObj = Dortefen.PageFlow.InstantiateManager.Instantiate(enemyParentObj, coinBaseObj);
		PushEnemyObj(enemyObj, enemyMoveForce, CreateEnemyPositionCheck.None);
	}

	private void PushEnemyObj(GameObject enemyObj, float enemyPushForce, CreateEnemyPositionCheck createEnemyPositionCheck)
	{
		enemyObj.SetActive(true);
		float num;
		if (createEnemyPositionCheck == CreateEnemyPositionCheck.None)
		{
			num = Random.Range(enemyCreateRangeX.x, enemyCreateRangeX.y);
		}
		else
		{
			bool flag;
			int num2 = 0;
			do
			{
				num2++;
				flag = true;
				num = Random.Range(enemyCreateRangeX.x, enemyCreateRangeX.y);
				System.Collections.Generic.List<float> list = new System.Collections.Generic.List<float>();
				if (createEnemyPositionCheck == CreateEnemyPositionCheck.Dumbbell)
				{
					foreach (Transform item in enemyParentObj.transform)
					{
						if (!(item == enemyObj.transform) && !(item.name == bombBaseObj.name))
						{
							list.Add(item.localPosition.x);
						}
					}
				}
				else if (createEnemyPositionCheck == CreateEnemyPositionCheck.Enemy)
				{
					foreach (Transform item2 in dumbellParentObj.transform)
					{
						if (!(item2 == enemyObj.transform))
						{
							list.Add(item2.localPosition.x);
						}
					}
				}
				foreach (float item3 in list)
				{
					if (item3 < num + enemyCreatePosiRangeX / 2f && item3 > num - enemyCreatePosiRangeX / 2f)
					{
						flag = false;
						break;
					}
				}
				if (num2 > 50)
				{
					break;
				}
			}
			while (!flag);
		}
		Vector3 localPosition = enemyObj.transform.localPosition;
		localPosition.x = num;
		enemyObj.transform.localPosition = localPosition;
		Vector3 eulerAngles = enemyObj.transform.eulerAngles;
		float num3 = Random.Range(0, 2);
		eulerAngles.z = 90f;
		eulerAngles.z = ((num3 == 0f) ? (0f - eulerAngles.z) : eulerAngles.z);
		enemyObj.transform.eulerAngles = eulerAngles;
		float num4 = Random.Range(45, 90);
		num4 = ((num3 == 0f) ? num4 : (0f - num4));
		enemyObj.GetComponent<Rigidbody>().AddTorque(0f, 0f, num4, ForceMode.Force);
		enemyObj.GetComponent<Rigidbody>().useGravity = true;
		enemyObj.GetComponent<Rigidbody>().AddForce(Vector3.down * enemyPushForce, ForceMode.Force);
	}

	public void UseSkill()
	{
		if (gameState == GameState.Start)
		{
			gameState = GameState.UseSkill;
			StartCoroutine(UseSkillColoutine());
		}
	}

	private System.Collections.IEnumerator UseSkillColoutine()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE("se_skill_sword");
		skillObj.SetActive(true);
		skillCharaObj.SetActive(true);
		SingletonBehaviour<CharacterAnimatorController>.Instance.Skill();
		foreach (Transform item in enemyParentObj.transform)
		{
			if (item.tag == "Enemy")
			{
				EnemyKillExplode(item.gameObject.GetComponent<ViewEnemyData>().enemyData, item.gameObject, false);
			}
		}
		foreach (Transform item2 in dumbellParentObj.transform)
		{
			DumbbellExplode(item2.gameObject);
		}
		yield return new WaitForSeconds(0.5f);
		UseSkillCreateEnemy();
		yield return new WaitForSeconds(0.5f);
		UseSkillCreateEnemy();
		yield return new WaitForSeconds(1.5f);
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

	private System.Collections.IEnumerator UseSkillKillEnemy(GameObject enemyObj)
	{
		float time = 0.9f - (0.9f - enemyDrag) * 0.25f;
		yield return new WaitForSeconds(Random.Range(time - time * 0.1f, time + time * 0.1f));
		if (enemyObj != null && !IsGameEnd())
		{
			EnemyKillExplode(enemyObj.GetComponent<ViewEnemyData>().enemyData, enemyObj);
		}
	}

	public void SuicidePlayer()
	{
		SingletonBehaviour<GroundManager>.Instance.GroundSinkingSuicide();
	}

	public void GameEnd(EndState endState)
	{
		Dortefen.PageFlow.SoundManager.Instance.StopBGM();
		if (gameState == GameState.End)
		{
			return;
		}
		if (gameState == GameState.UseSkill)
		{
			SkillFinish();
		}
		Dortefen.PageFlow.SoundManager.Instance.PlaySE("jg_gameover");
		SingletonBehaviour<PlayerManager>.Instance.StopMovePlayer();
		gameState = GameState.End;
		SingletonBehaviour<PlayerManager>.Instance.VisibleSweet(false);
		CoinManager.SaveCoin(SingletonBehaviour<CoinLabelManager>.Instance.coin);
		SingletonBehaviour<SaveDataManager>.Instance.SaveGameOverCount(SingletonBehaviour<SaveDataManager>.Instance.LoadGameOverCount() + 1);
		if (endState == EndState.Acid)
		{
			SingletonBehaviour<GroundManager>.Instance.GroundSinking();
		}
		StartCoroutine(VisibleGameOver());
	}

	private System.Collections.IEnumerator VisibleGameOver()
	{
		pauseButton.disablePause = true;
		yield return new WaitForSeconds(0.6f);
		uiParent.SetActive(false);
		PopupManager.CreatePopup("GameOverPanel");
	}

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

	public void CreateExplode(Vector3 position, bool playSe)
	{
		GameObject gameObject = Dortefen.PageFlow.InstantiateManager.Instantiate(enemyParentObj, bombBaseObj);
		gameObject.transform.localPosition = position;
		Object.Destroy(gameObject, 0.25f);
		if (playSe)
		{
			Dortefen.PageFlow.SoundManager.Instance.PlaySE("se_skill_explosion");
		}
	}

	public void EnemyKillSplit(EnemyData enemyData, GameObject enemyObj, bool isNiceKill)
	{
		GameObject gameObject = Dortefen.PageFlow.InstantiateManager.Instantiate(effectParentObj, enemyDeathObj);
		gameObject.transform.position = enemyObj.transform.position;
		gameObject.GetComponent<EnemyDeathObject>().Create(enemyObj.GetComponent<Image>().sprite);
		gameObject.GetComponent<EnemyDeathObject>().SetAngle(enemyObj.transform.localEulerAngles);
		Dortefen.PageFlow.SoundManager.Instance.PlaySE("se_attack");
		EnemyKillDestroy(enemyData, enemyObj, isNiceKill);
		if (!isNiceKill)
		{
			SingletonBehaviour<ComboManager>.Instance.EndCombo();
		}
		SingletonBehaviour<GroundManager>.Instance.GroundUp();
	}

	public void EnemyKillDestroy(EnemyData enemyData, GameObject enemyObj, bool isNiceKill = false, bool isAddExpKill = true)
	{
		Object.Destroy(enemyObj);
		if (!SingletonBehaviour<CommonDataStorage>.Instance.isViewOpening && isAddExpKill)
		{
			int num = 0;
			if (isNiceKill)
			{
				num = 1;
				SingletonBehaviour<ComboManager>.Instance.AddCombo();
			}
			SingletonBehaviour<ExpManager>.Instance.AddExp(enemyData.exp);
			SingletonBehaviour<ScoreManager>.Instance.AddScore(enemyData.exp + num);
			SingletonBehaviour<CommonDataStorage>.Instance.enemyKillCnt++;
		}
	}

	public void CreateAcidSplash(Transform targetTr)
	{
		GameObject gameObject = Dortefen.PageFlow.InstantiateManager.Instantiate(acidSplashParentObj, acidSplashBaseObj);
		Vector3 position = gameObject.transform.position;
		position.x = targetTr.position.x;
		gameObject.transform.position = position;
		Object.Destroy(gameObject, 1f);
	}

	public void CreateNiceObj()
	{
		GameObject gameObject = Dortefen.PageFlow.InstantiateManager.Instantiate(effectParentObj, niceBaseObj);
		Vector3 localPosition = SingletonBehaviour<PlayerManager>.Instance.playerObj.transform.localPosition;
		localPosition.y += 150f;
		gameObject.transform.localPosition = localPosition;
		Object.Destroy(gameObject, 1f);
		GameObject gameObject2 = Dortefen.PageFlow.InstantiateManager.Instantiate(scorePlusUiBaseObj.transform.parent.gameObject, scorePlusUiBaseObj);
		gameObject2.SetActive(true);
		Object.Destroy(gameObject2, 1f);
	}

	public bool IsGameEnd()
	{
		return gameState == GameState.End;
	}
}
