/*
 * Shared main-screen setup for the screens that lead to "2000". It enables the gyro, clears
 * isViewOpening, creates the TopUI popup and runs OmotenashiAchievement with a callback that
 * checks the review prompt.
 */
using Dortefen.PageFlow;
using UnityEngine;
using Casual.Advertisements;
using Casual.GameCenter;

/// <summary>
/// メイン画面 UI表示 画面クラス
/// </summary>
public class FlowLogic_2000Base : FlowBaseLogic
{
	protected virtual void Ui2000PostProcess()
	{
		GyroManager.Instance.EnableGyro();
		CommonDataStorage.Instance.isViewOpening = false;

		//ポップアップ表示
		PopupManager.CreatePopup("TopUI", true);
		// The callback is assigned before the OmotenashiAchievement call that follows.
		OmotenashiManager.Instance.callBack = OmotenashiTransition;
		OmotenashiManager.Instance.OmotenashiAchievement(true);
	}

	static OmotenashiManager.OmotenashiAfterEvent OmotenashiTransition = () =>
	{
		ReviewMeManager.Instance.CheckReviewMe();
	};
}
