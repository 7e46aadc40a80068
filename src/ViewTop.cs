/*
 * Title screen. It records a "Title" screen view on Start. Init turns on the footer ad and shows
 * the stored best score. It also asks for notification permission and starts Game Center. It
 * starts the character-select button tweens when CharacterManager.IsNewCharacterAll is true.
 */
using UnityEngine;
using UnityEngine.UI;

//スタート画面内のボタンの処理
public class ViewTop : SingletonBehaviour <ViewTop>
{
	// キャラクター選択ボタンの配列
	[SerializeField]
	public uTools.uTweener[] characterSelectButtonAnimations ;

	// ベストスコアのラベル
	[SerializeField]
	public Text bestScoreLabel ;

	void Start()
	{
		Init() ;

		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackScreenview( "Title" ) ;
	}

	public void Init()
	{
		// フッター広告：広告を表示する
		Casual.Advertisements.AdManager.Instance.EnableAd( Casual.Advertisements.AdManager.AdType.Footer ) ;

		// ベストスコアを表示させる
		bestScoreLabel.text = SingletonBehaviour<SaveDataManager>.Instance.LoadBestScore().ToString() ;


		// 通知の許可を求める
		SingletonBehaviour<NotificationManager>.Instance.RequestNotificationPermition() ;

		// ゲームセンター開始
		Casual.GameCenter.GameCenterServiceManager.Instance.Init( true ) ;

		// キャラクター選択ボタンのアニメーションオンオフ
		if( CharacterManager.IsNewCharacterAll() )
		{
			// The tweens are only switched on here; when there is nothing new, they keep whatever
			// state they already had.
			foreach( uTools.uTweener anim in characterSelectButtonAnimations )
			{
				anim.enabled = true ;
			}
		}

	}
}
