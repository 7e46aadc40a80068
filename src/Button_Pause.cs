/*
 * Toggles pause on each press: pausePanel's active state decides whether Time.timeScale becomes 0
 * or 1, and destroying the button sets the scale back to 1.
 */
using Dortefen.PageFlow;
using UnityEngine;

/// <summary>
/// ポーズ/再開ボタン
/// </summary>
public class Button_Pause : ButtonBase
{
	// ゲーム終了後は押せない
	public bool disablePause;
	// ポーズ中に表示するパネル
	public GameObject pausePanel;

	protected override void OnThisPress()
	{
		if (disablePause) return;
		bool isPause = !pausePanel.activeSelf;
		Time.timeScale = isPause ? 0f : 1f;
		pausePanel.SetActive(isPause);
	}

	// ポーズ中に画面を抜けても時間を戻す
	private void OnDestroy()
	{
		Time.timeScale = 1f;
	}
}
