using UnityEngine;

/// <summary>
/// 画面をまたいで共有する値
/// </summary>
public class CommonDataStorage : SingletonBehaviour<CommonDataStorage>
{
	// バージョンNo(GameInitManagerが設定する)
	public string verNo;
	// BGM/SEのミュート
	public bool isBgmMute;
	public bool isSeMute;
	// 選択中のキャラクター
	public CharacterData SelectCharacterData;
	// 今回のプレイで倒した敵の数
	public int enemyKillCnt;
	// 今回のプレイの最大コンボ
	public int maxCombo;
	// オープニング表示中か
	public bool isViewOpening;
	// 動画広告を出すまでのゲームオーバー回数
	public int MovewUnityAdsShowIntervalCnt;
}
