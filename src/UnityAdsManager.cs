/*
 * Initializes Unity Ads with the platform's game ID and plays an ad, mapping its result to the
 * caller's callbacks.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class UnityAdsManager : SingletonBehaviour<UnityAdsManager> {

	[SerializeField, Header ("Unity Ads Settings")]
	public string unityAdsAndroidGameId;
	public string unityAdsIOSGameId;

	public void Init (bool isTest)
	{
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
			return;
		}

		// Initialization is skipped if the platform is unsupported or the game ID for this
		// platform is empty; a warning naming this object is logged instead.
		if (Advertisement.isSupported) {
			var advertisementKey = (Application.platform == RuntimePlatform.IPhonePlayer) ? unityAdsIOSGameId : unityAdsAndroidGameId;
			if (!string.IsNullOrEmpty (advertisementKey)) {
				Advertisement.Initialize (advertisementKey, isTest);
			} else {
				Debug.LogWarning (string.Format("{0} : Does not set User ID!", name));
			}
		} else {
			Debug.LogWarning (string.Format("{0} : not supported!", name));
		}
	}

	public void ShowAd(UnityAction closeAfterSuccessCallback = null, UnityAction closeAfterFailedCallback = null)
	{
		// In official mode neither callback runs.
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
			return;
		}

		Advertisement.Show (new ShowOptions () {
			resultCallback = result => {
				if(result == ShowResult.Finished) {
					Debug.Log("Video completed - Offer a reward to the player");
					if (closeAfterSuccessCallback != null) {
						closeAfterSuccessCallback();
					}
				} else if (result == ShowResult.Skipped) {
					// A skipped ad is reported through the success callback, the same as a
					// finished one; only Failed reaches the failure callback.
					Debug.LogWarning("Video was skipped - Do NOT reward the player");
					if (closeAfterSuccessCallback != null) {
						closeAfterSuccessCallback();
					}
				} else if (result == ShowResult.Failed) {
					Debug.LogError("Video failed to show");
					if (closeAfterFailedCallback != null) {
						closeAfterFailedCallback();
					}
				}
			}
		});
	}

	public bool IsReady ()
	{
		// Asks about the default placement, since no placement ID is passed.
		return Advertisement.IsReady ();		
	}

}
