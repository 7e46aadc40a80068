/*
 * Wraps the reward-movie SDK component found in the scene. Init fetches the component and
 * registers this object as the status target. PlayAdMovie stores the caller's success and failure
 * callbacks, saves the screen orientation and starts playback. MovieRewardCallback turns each
 * reported status into a log line; on failure or close it restores the orientation and fires the
 * stored callback. Init must run before IsPreparedMovieReward, which reads the component cached
 * there, and a later PlayAdMovie replaces the callbacks of an earlier one.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Events;

public class AdfurikunMovieManager : SingletonBehaviour<AdfurikunMovieManager>
{
	private bool initialized = false;
	private AdfurikunMovieRewardUtility au;
	private string logText = string.Empty;
	private ScreenOrientation nowScreenOrientation;
	private UnityAction closeAfterSuccessCallback;
	private UnityAction closeAfterFailedCallback;

	public void Init ()
	{
		initialized = true;

		// アドフリくん動画SDKの設定
		GameObject adfurikun = GameObject.Find("AdfurikunMovieRewardUtility");
		au = adfurikun.GetComponent<AdfurikunMovieRewardUtility>();

		// 動画リワードのコールバック先オブジェクトを設定
		au.setMovieRewardSrcObject (this.gameObject);

		addLog ("読込開始");
	}

	private void addLog(string str) {
		// Prepends each entry, so the newest timestamped line sits at the top of logText inside a
		// size tag.
		logText = "<size=18>" + System.DateTime.Now.ToString ("HH:mm:ss: ") + str + "</size>\n" + logText;
	}

	private void MovieRewardCallback(ArrayList vars) {

		// 引数 int MovieActionStatus
		string json_action_status = vars[0].ToString();
		// vars holds status, app ID and network key in that order; int.Parse throws if the status
		// text is not an integer, and status values outside 0 to 5 match no case and change
		// nothing.
		int movieActionStatus = int.Parse(json_action_status);

		// 引数 string appID
		string appID = vars[1].ToString();

		// 引数 string
		string adnetworkKey = vars[2].ToString();

		switch (movieActionStatus) {
		
		case 0:

			// 準備が未完了
			addLog (string.Empty + appID + ":準備が未完了");
			break;

		case 1:

			// 準備完了
			addLog (string.Empty + appID + ":準備完了");
			break;

		case 2:

			// 再生開始によるコールバック
			addLog (string.Empty + appID + ":再生開始" + "(" + adnetworkKey + ", " + this.ConvertAdNetworkKeyToCompanyName(adnetworkKey));
			break;

		case 3:

			// 再生完了によるコールバック
			addLog (string.Empty + appID + ":再生完了");
			break;

		case 4:

			// ロード失敗, Timeout
			addLog (string.Empty + appID + ":再生失敗");
			// Restores the orientation captured in PlayAdMovie before control goes back through
			// the failure callback.
			Screen.orientation = nowScreenOrientation;

			if (closeAfterFailedCallback != null) {
				closeAfterFailedCallback();
			}

			break;

		case 5:

			// 動画を閉じた時のコールバック
			addLog (string.Empty + appID + ":動画を閉じた");
			Screen.orientation = nowScreenOrientation;

			if (closeAfterSuccessCallback != null) {
				closeAfterSuccessCallback();
			}

			break;
		}
	}

	public void PlayAdMovie(UnityAction closeAfterSuccessCallback = null, UnityAction closeAfterFailedCallback = null)
	{
		this.closeAfterSuccessCallback = closeAfterSuccessCallback;
		this.closeAfterFailedCallback = closeAfterFailedCallback;

		GameObject adfurikun = GameObject.Find("AdfurikunMovieRewardUtility");
		AdfurikunMovieRewardUtility au = adfurikun.GetComponent<AdfurikunMovieRewardUtility>();

		// When no movie is ready, the failure callback runs at once inside this call, and the
		// orientation is not saved.
		if (au.isPreparedMovieReward()){
			GC.Collect();
			nowScreenOrientation = Screen.orientation;
			au.playMovieReward();
		}else {
			//動画が取得できていない場合は、失敗時のコールバックを呼ぶ
			if (closeAfterFailedCallback != null) {
				closeAfterFailedCallback ();
			}
		}
	}

	public bool IsPreparedMovieReward ()
	{
		return au.isPreparedMovieReward();
	}

	private string ConvertAdNetworkKeyToCompanyName(string adnetworkKey)
	{
		const string 	Appirater						=	"6000";
		const string 	UnityAds						=	"6001";
		const string 	Adcolony						=	"6002";
		const string 	Maio							=	"6004";
		const string 	tapjoy							=	"6005";
		const string 	Vungle							=	"6006";
		const string 	SmartADVideo					=	"6007";
		const string 	Five							=	"6008";

		switch (adnetworkKey) {
		case Appirater:
			return "AppLovin";
		case UnityAds:
			return "Unity Ads";
		case Adcolony:
			return "AdColony";
		case Maio:
			return "Maio";
		case tapjoy:
			return "Tapjoy";
		case Vungle:
			return "Vungle";
		case SmartADVideo:
			return "SmartAD Video";
		case Five:
			return "Five";
		default:
			// Keys outside the eight listed, such as "6003", fall through to this fallback text.
			return "不明なADkeyです";
		}
	}

}
