using Dortefen.PageFlow;
using UnityEngine;

public class OmotenashiManager : SingletonBehaviour<OmotenashiManager>
{
	public delegate void OmotenashiAfterEvent();

	public OmotenashiAfterEvent callBack;

	public void OmotenashiDelayNewScore()
	{
		OmotenashiNewScore(true);
	}

	public void OmotenashiNewScore(bool isDelay = false)
	{
		SoundManager.Instance.PlaySE("jg_fanfare");
		GameObject gameObject = PopupManager.CreatePopup("Omotenashi", false);
		if (gameObject != null)
		{
			ViewOmotenashi component = gameObject.GetComponent<ViewOmotenashi>();
			component.InitNewScore(isDelay);
		}
	}

	public void OmotenashiDelayAchievement()
	{
		OmotenashiAchievement(true);
	}

	public bool OmotenashiAchievement(bool isDelay = false)
	{
		bool result = false;
		AchievementManager.AchievementData newReleaseAchievement = AchievementManager.Instance.GetNewReleaseAchievement();
		Debug.Log(string.Concat("OmotenashiAchievement:", newReleaseAchievement));
		if (newReleaseAchievement != null)
		{
			AchievementManager.Instance.Add(newReleaseAchievement);
			SoundManager.Instance.PlaySE("jg_fanfare");
			GameObject gameObject = PopupManager.CreatePopup("Omotenashi", false);
			if (gameObject != null)
			{
				ViewOmotenashi component = gameObject.GetComponent<ViewOmotenashi>();
				component.InitAchievement(isDelay, newReleaseAchievement);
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
