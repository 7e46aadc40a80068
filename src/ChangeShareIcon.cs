/*
 * Shows the iOS share icon only on iPhone player builds, and the Android icon on every other
 * platform, including the editor.
 */
using UnityEngine.UI;
using Dortefen.PageFlow;
using UnityEngine;

/// <summary>
/// シェアアイコンをiOS/Androidで切り替える
/// </summary>
public class ChangeShareIcon : MonoBehaviour
{
	public Image ShareIconIOS;
	public Image ShareIconAndroid;


	void Start()
	{
		bool isIOS = Application.platform == RuntimePlatform.IPhonePlayer;
		ShareIconIOS.gameObject.SetActive(isIOS);
		ShareIconAndroid.gameObject.SetActive(!isIOS);
	}
}
