/*
 * Decides when to open the ReviewMe popup and saves a flag that stops further prompts.
 */
using UnityEngine;

public class ReviewMeManager : SingletonBehaviour<ReviewMeManager>
{
	public string googlePlayAppId;

	public string appleStoreAppId;

	public int reviewMeGamePlayCntInterval = 10;

	public void CheckReviewMe()
	{
		if (!SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() && !SingletonBehaviour<SaveDataManager>.Instance.LoadReviewMeDisableFlg())
		{
			int gameOverCount = SingletonBehaviour<SaveDataManager>.Instance.LoadGameOverCount();
			// Opens on positive multiples of the interval: with 10, counts 10, 20 and 30 qualify,
			// while 0 and 15 do not.
			if (gameOverCount > 0 && gameOverCount % reviewMeGamePlayCntInterval == 0)
			{
				PopupManager.CreatePopup("ReviewMe", false);
			}
		}
	}

	public void DisableReviewMe()
	{
		SingletonBehaviour<SaveDataManager>.Instance.SaveReviewMeDisableFlg(true);
	}

	public void OpenReviewPage()
	{
		// Saving the flag first stops further prompts.
		SingletonBehaviour<SaveDataManager>.Instance.SaveReviewMeDisableFlg(true);
		Application.OpenURL(string.Format("market://details?id={0}", googlePlayAppId));
	}
}
