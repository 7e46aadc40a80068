/*
 * Parses a CSV text asset from Resources into rows of fields, reading one character at a time and
 * tracking whether it is inside quotes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Dortefen.Localize
{
	public static class CSVReader
	{
		//========================================================================
		// Resourcesのテキストを行ごとの項目リストにする("..."内のカンマ・改行、""のエスケープ対応)
		//========================================================================
		public static List<List<string>> ReadCsv(string name)
		{
			// Strips a leading byte-order mark so the first field does not start with it.
			string text = Resources.Load<TextAsset>(name).text.TrimStart('\uFEFF');
			var lines = new List<List<string>>();
			var items = new List<string>();
			var item = new StringBuilder();
			bool quoted = false;
			// The loop runs one step past the end and treats that step as a newline, so a last row
			// without a line break is still added.
			for (int i = 0; i <= text.Length; i++)
			{
				char c = i < text.Length ? text[i] : '\n';
				if (quoted)
				{
					// Inside quotes, a doubled quote adds one quote and skips the second, while a
					// single quote ends the quoting; so "a""b" gives a"b.
					if (c != '"') item.Append(c);
					else if (i + 1 < text.Length && text[i + 1] == '"') { item.Append(c); i++; }
					else quoted = false;
				}
				else if (c == '"') quoted = true;
				else if (c == ',' || c == '\n')
				{
					items.Add(item.ToString());
					item.Length = 0;
					if (c == '\n')
					{
						// A row made of one empty field, such as a blank line, is skipped.
						if (items.Count > 1 || items[0] != "") lines.Add(items);
						items = new List<string>();
					}
				}
				else if (c != '\r') item.Append(c);
			}
			return lines;
		}
	}
}
