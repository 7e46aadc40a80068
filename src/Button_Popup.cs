/*
 * Calls PopupManager.CreatePopup with the configured prefab name and flag on each press; by
 * default the current popups are removed first.
 */
using UnityEngine;

// ポップアップを開くボタン
public class Button_Popup : Dortefen.PageFlow.ButtonBase
{
	// 開くポップアップのプレハブ名
	[SerializeField]
	public string popupName ;

	// 今のポップアップを消してから開くか
	[SerializeField]
	public bool isPopupDestroy = true ;

	protected override void OnThisPress()
	{
		PopupManager.CreatePopup( popupName , isPopupDestroy ) ;
	}
}
