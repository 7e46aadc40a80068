/*
 * Creates popups from prefabs under Resources/Popup in the shared popup parent, and removes them
 * by destroying that parent's children.
 */
using Dortefen.PageFlow;
using UnityEngine;

public static class PopupManager
{
	/// <summary>
	/// By default destroys all open popups first; a missing prefab returns null and leaves
	/// displayPopupPrefabName unchanged, though the old popups are already gone.
	/// </summary>
	public static GameObject CreatePopup(string displayPopupPrefabName, bool isPopupDestroy = true)
	{
		if (isPopupDestroy)
		{
			ClearPopup();
		}
		GameObject popupPrefab = (GameObject)Resources.Load("Popup/" + displayPopupPrefabName);
		GameObject result = null;
		if (popupPrefab != null)
		{
			result = InstantiateManager.Instantiate(GameObjectManager.GetUiPopupParentObj(), popupPrefab);
			PageFlowDataStorage.Instance.displayPopupPrefabName = displayPopupPrefabName;
		}
		return result;
	}

	public static void ClearPopup()
	{
		foreach (Transform item in GameObjectManager.GetUiPopupParentObj().transform)
		{
			Object.Destroy(item.gameObject);
		}
	}

	/// <summary>
	/// Destroys only children whose name equals popupName exactly.
	/// </summary>
	public static void ClearPopup(string popupName)
	{
		foreach (Transform item in GameObjectManager.GetUiPopupParentObj().transform)
		{
			if (item.name == popupName)
			{
				Object.Destroy(item.gameObject);
			}
		}
	}

	public static void CreateErrorPopup(string title, string contents)
	{
	}

	public static void CreateErrorPopupSystemError()
	{
		CreateErrorPopup("警告", "システムエラーが発生しました。\nタイトルに戻ります。");
	}
}
