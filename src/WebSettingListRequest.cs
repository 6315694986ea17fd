/*
 * Flattens the table rows of HTML text into comma-separated lines in list, skipping header rows;
 * for example, "<tr><td>a</td><td>b</td></tr>" gives "a,b,".
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class WebSettingListRequest : MonoBehaviour {
	string url = "http://webconfig.example/wadctrl.php?list=true";

	public string list;
	void ParseList(string text) {
		// Group 2 is the text between a tr tag and its own closing tag, matched lazily across
		// lines.
		var reg = new Regex("<(tr)\\b[^>]*>(.*?)</\\1>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		var matches = reg.Matches(text);
		var texts = new List<string>();
		foreach (Match match in matches) {
            // 正規表現にマッチした箇所の文字列
            var value = match.Groups[2].Value.Replace("<td>", string.Empty).Replace("</td>", ",");
			if (value.Contains("<th>")) {
				continue;
			}
			texts.Add(value);
		}
		list = string.Join("\n", texts.ToArray());
	}
}
