/*
 * At Start, keeps the object active only when the device's system language is Japanese, and
 * deactivates it otherwise.
 */
using UnityEngine;

/// <summary>
/// 日本語以外ならInactive
/// </summary>
public class NotInJapaneseInActive : MonoBehaviour
{
	#region Unity Method

	void Start()
	{
		SystemLanguage lang = Application.systemLanguage;        // システムの設定言語を取得
		if ( lang == SystemLanguage.Japanese)
		{
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);

		}


	}

	#endregion
}
