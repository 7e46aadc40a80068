/*
 * Startup component. Awake sets the frame rate and keeps the screen awake. Start stores the
 * version, then loads the save or initializes and writes a fresh one. It clears leftover children
 * under three screen parents. Next it runs language, resource caching, characters, achievements,
 * game center, sound, gifts, the rank reset check, notifications and analytics. Finally it hands
 * control to the page flow. Save data is prepared first because the later steps read through
 * SaveDataManager.
 */
using UnityEngine;
using Dortefen;
using Dortefen.PageFlow;
using Dortefen.Utility;
using Dortefen.Localize;
using Casual.GameCenter;
using Dortefen.Analytics;

public class GameInitManager : MonoBehaviour
{
	/// <summary>
	/// バージョンNo
	/// </summary>
	public string verNo;

	/// <summary>
	/// 次に呼び出すScreenId
	/// </summary>
	public string nextSceenId;

	/// <summary>
	/// 呼び出すPageのAbstractFlowLogicクラス
	/// </summary>
	public TextAsset flowLogic;

	private void Awake()
	{
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	private void Start() 
	{
		// verNo is stored before the check because DifferentVersionNo compares the save against
		// it.
		SingletonBehaviour<CommonDataStorage>.Instance.verNo = verNo;
		//Save初期化とセーブデータの関連付けを行う
		if(SingletonBehaviour<SaveDataManager>.Instance.HasSaveData() == true
				&& SingletonBehaviour<SaveDataManager>.Instance.DifferentVersionNo(SingletonBehaviour<CommonDataStorage>.Instance.verNo) == false){
			// A save is loaded only when it exists and its version matches. A missing save or a
			// version mismatch runs InitSave and then writes with Save.
			SingletonBehaviour<SaveDataManager>.Instance.Load();
		}else{
			SingletonBehaviour<SaveDataManager>.Instance.InitSave();
			SingletonBehaviour<SaveDataManager>.Instance.Save();
		}

		//残存オブジェの削除処理入れる isDoNotDestoroyは常駐オブジェがあるから必要
		foreach (Transform child in GameObjectManager.GetUiScreenParentObj().transform){
			// Unity's Destroy is deferred to the end of the frame, so these children still exist
			// for the rest of Start.
			Destroy(child.gameObject);
		}
		foreach (Transform child in GameObjectManager.GetBgScreenParentObj().transform){
			Destroy(child.gameObject);
		}
		foreach (Transform child in GameObjectManager.GetMainScreenParentObj().transform){
			Destroy(child.gameObject);
		}

		//多言語対応
		SetLocalizeLanguage();
		//リソースのキャッシュ
		ResourceChache();
		//キャラクター系の登録
		CharacterManager.Load();
		//ゲームセンター実績取得
		AchievementManager.Instance.LoadAchievementsData();
		//ゲームセンターログイン通信はしない公式モードの時だけリクエストオフ
		GameCenterServiceManager.Instance.CanRequest = !SingletonBehaviour<DebugManager>.Instance.IsOfficialMode();
		//効果音系の初期化
		InitSound();
		//ギフト追加処理実装
		GiftManager.Init();
		//前回起動時から30日経過していたらRankを初期化
		LastStartUpManage();
		//プッシュ通知の初期化処理
		InitNotification();
		//Analytics初期化 送る時だけ//あとGoogleAnalytics専用の初期化になるので他で使うなら調整する
		InitAnalytics();


		//Createした次のPageを呼ぶ
		AbstractFlowLogic logicInstance = null;
		if (flowLogic != null) 
		{
			// The TextAsset's name is used as a type name. It must resolve through Type.GetType
			// and have a parameterless constructor; a null type makes CreateInstance throw.
			logicInstance = (AbstractFlowLogic)System.Activator.CreateInstance(System.Type.GetType(flowLogic.name));
			if (logicInstance != null) {
				logicInstance.NextScreenId = nextSceenId;
			}
		}
		// Flow is still called when no flowLogic is assigned, passing null.
		PageFlowManager.Instance.Flow(logicInstance, PageFlowConst.PageFlowFadePattern.None, PageFlowConst.PageFlowPattern.Normal);
	}

	private void Update()
	{

	}

	private void OnEnable()
	{	

	}

	private void SetLocalizeLanguage()
	{
		//言語読み込み
		string language;
		// The device language is mapped only when no language is saved. The result is saved, so
		// later device language changes are ignored.
		string languageSaveData = SingletonBehaviour<SaveDataManager>.Instance.LoadLanguage();
		//端末で初回の際に実行言語が入っているかチェックして上から探してセーブしていく
		if(string.IsNullOrEmpty(languageSaveData))
		{
			switch(Application.systemLanguage)
			{
				//日本語
				case SystemLanguage.Japanese:
					language = "Japanese";
					break;
				//韓国語
				case SystemLanguage.Korean:
					language = "Korean";
					break;
				//繁体字
				case SystemLanguage.ChineseTraditional:
					language = "Chinese_Fantizi";
					break;
				//簡体字
				case SystemLanguage.ChineseSimplified:
					language = "Chinese_Jiantizi";
					break;
				//英語
				default:
					// Any other system language, French for example, falls back to English.
					language = "English";
					break;
			}
			
			SingletonBehaviour<SaveDataManager>.Instance.SaveLanguage(language);
		}else{
			language = languageSaveData;
		}

		// Both the first-run choice and the saved value end up as the active Localization
		// language.
		Localization.language = language;
	}

	private void LastStartUpManage()
	{
		// The old timestamp is read before being overwritten with the current UTC time, so the
		// comparison uses the previous launch.
		string lastStartUpSaveData = SingletonBehaviour<SaveDataManager>.Instance.LoadLastStartUpTime();
		System.DateTime nowTime = TimeUtil.GetDateTimeNowUtc();
		/////前回起動時間の更新
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastStartUpTime(TimeUtil.ToDateTimeToString(nowTime));

		//前回起動からRankをリセットするかどうかの処理
		if(!string.IsNullOrEmpty(lastStartUpSaveData)){
			// The first launch has no stored time, so no rank reset happens then.
			System.DateTime lastStartUpTime = TimeUtil.ToStringToDateTime(lastStartUpSaveData);
			GiftManager.InitGiftRankProcess(lastStartUpTime, nowTime);
		}
	}
	
	/// <summary>
	/// プッシュ通知の初期化処理
	/// </summary>
	private void InitNotification()
	{
		//通知のクリア
		SingletonBehaviour<NotificationManager>.Instance.ClearLocalNotification();
	}

	private void InitSound()
	{
		//Bgm Se 対応
		SoundManager.Instance.Init();
		//各音量取得
		SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute = SingletonBehaviour<SaveDataManager>.Instance.LoadBgmIsMute();
		SingletonBehaviour<CommonDataStorage>.Instance.isSeMute = SingletonBehaviour<SaveDataManager>.Instance.LoadSeIsMute();
		//通信のタイミングなどで音量が連呼しないように
		SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume();
		// Volumes are applied after the mute flags are copied into CommonDataStorage.
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume();
	}

	/// <summary>
	/// リソースへの事前キャッシュ
	/// </summary>
    public void ResourceChache()
    {
		foreach (CharacterData data in CharacterManager.characterSettingData) {
			// Each table entry's prefab name gives three paths, such as "Character/<name>/walk1"
			// through walk3.
			LoadSprite(data.GetCharacterPrefabName());
		}
    }

	private void LoadSprite(string characterName)
	{
		SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Character/" + characterName + "/walk1",true);
		SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Character/" + characterName + "/walk2",true);
		SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Character/" + characterName + "/walk3",true);
	}

	private void InitAnalytics()
	{
		// Analytics starts from the debug setting, and the later checks can only switch it off.
		// For example, Android with IsUseAnalytics true in official mode ends false. Platforms
		// other than iPhone and Android always end false.
		SimpleGoogleAnalytics.Instance.CanRequest = SingletonBehaviour<DebugManager>.Instance.IsUseAnalytics;
		if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()){
			SimpleGoogleAnalytics.Instance.CanRequest = false;
		}

		if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android){
			SimpleGoogleAnalytics.Instance.CanRequest = false;
		}
	}
}
