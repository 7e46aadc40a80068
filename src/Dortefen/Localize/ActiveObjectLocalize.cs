/*
 * Shows its object only while the current language is in languages, checking at Start and on each
 * OnLocalize call.
 */
using UnityEngine;

namespace Dortefen.Localize
{
	// 指定した言語の時だけオブジェクトを表示する
	public class ActiveObjectLocalize : MonoBehaviour
	{
		// 表示する言語(CSVのKEY行の言語キー)
		public string[] languages;

		void Start () { OnLocalize(); }

		public void OnLocalize ()
		{
			gameObject.SetActive(System.Array.IndexOf(languages, Localization.language) >= 0);
		}
	}
}
