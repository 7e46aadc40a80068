/*
 * At Start, deactivates the object when DebugManager reports official mode, and otherwise leaves
 * it as it is.
 */
using UnityEngine;

/// <summary>
/// 公式モードで起動しているならInactive
/// スキップ、リセットボタン用
/// </summary>
public class OfficialModeInActive : MonoBehaviour
{
	#region Unity Method

	void Start()
	{
		if (DebugManager.Instance.IsOfficialMode())
		{
			gameObject.SetActive(false);
		}
	}

	#endregion
}
