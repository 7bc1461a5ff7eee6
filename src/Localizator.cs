using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shown texts by key, from the "key=value" lines of Resources/Strings.txt.
/// </summary>
public class Localizator {

	static Dictionary<string, string> strings = null;

	/// <summary>
	/// The text for a key; an unknown key returns the key.
	/// </summary>
	public static string s(string key) {
		if (strings == null) {
			strings = new Dictionary<string, string>();
			foreach (string line in Resources.Load<TextAsset>("Strings").text.Split('\n')) {
				int eq = line.IndexOf('=');
				if (eq > 0) {
					strings[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r');
				}
			}
		}
		string text;
		return strings.TryGetValue(key, out text) ? text : key;
	}
}
