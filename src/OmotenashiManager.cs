/*
 * Shows the celebration popup for a new high score or a newly released achievement without closing
 * other popups, and runs a one-shot callback once no achievement is left to show.
 */
using Dortefen.PageFlow;
using UnityEngine;

public class OmotenashiManager : SingletonBehaviour<OmotenashiManager>
{
	public delegate void OmotenashiAfterEvent();

	public OmotenashiAfterEvent callBack;

	/// <summary>
	/// Takes no arguments, so it matches OmotenashiAfterEvent.
	/// </summary>
	public void OmotenashiDelayNewScore()
	{
		OmotenashiNewScore(true);
	}

	public void OmotenashiNewScore(bool isDelay = false)
	{
		SoundManager.Instance.PlaySE("jg_fanfare");
		GameObject popupObj = PopupManager.CreatePopup("Omotenashi", false);
		if (popupObj != null)
		{
			popupObj.GetComponent<ViewOmotenashi>().InitNewScore(isDelay);
		}
	}

	public void OmotenashiDelayAchievement()
	{
		OmotenashiAchievement(true);
	}

	/// <summary>
	/// Records and shows one new achievement per call and returns true only when its popup was
	/// created; when none is pending, callBack runs once and is cleared.
	/// </summary>
	public bool OmotenashiAchievement(bool isDelay = false)
	{
		bool result = false;
		AchievementManager.AchievementData newReleaseAchievement = AchievementManager.Instance.GetNewReleaseAchievement();
		Debug.Log("OmotenashiAchievement:" + newReleaseAchievement);
		if (newReleaseAchievement != null)
		{
			AchievementManager.Instance.Add(newReleaseAchievement);
			SoundManager.Instance.PlaySE("jg_fanfare");
			GameObject popupObj = PopupManager.CreatePopup("Omotenashi", false);
			if (popupObj != null)
			{
				popupObj.GetComponent<ViewOmotenashi>().InitAchievement(isDelay, newReleaseAchievement);
				result = true;
			}
		}
		else if (callBack != null)
		{
			callBack();
			callBack = null;
		}
		return result;
	}
}
