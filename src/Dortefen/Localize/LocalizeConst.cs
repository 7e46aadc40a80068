/*
 * Maps the five language keys used in the localization CSV to the names the settings screen shows
 * for them.
 */
using System.Collections.Generic;

namespace Dortefen.Localize
{
	public static class LocalizeConst
	{
		// 言語キー(CSVのKEY行) -> 設定画面での表示名。並びは設定画面で切り替える順
		public static Dictionary<string, string> localizeSettingsViewMap = new Dictionary<string, string>
		{
			{ "Japanese", "日本語" },
			{ "English", "English" },
			{ "Korean", "한국어" },
			{ "Chinese_Fantizi", "繁體中文" },
			{ "Chinese_Jiantizi", "简体中文" }
		};
	}
}
