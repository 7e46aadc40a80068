/*
 * Sets the Text's font to the entry of fonts at the current language's index, at Start and on each
 * OnLocalize call; an index outside the array leaves the font unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dortefen.Localize
{
	// 言語に合わせてTextのフォントを切り替える
	[RequireComponent(typeof(Text))]
	public class FontLocalize : MonoBehaviour
	{
		// 言語ごとのフォント(CSVのKEY行の言語の順)
		public Font[] fonts;

		// 言語のIndexのフォントにする
		public int value { set
		{
			if (value >= 0 && value < fonts.Length) GetComponent<Text>().font = fonts[value];
		} }

		void Start () { OnLocalize(); }

		public void OnLocalize ()
		{
			value = Localization.GetLanguageIndex(Localization.language);
		}
	}
}
