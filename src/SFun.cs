using System.Globalization;
using UnityEngine;

/// <summary>
/// Small shared helpers.
/// </summary>
public class SFun {

	/// <summary>
	/// The object or descendant with the name, inactive ones too, or null.
	/// </summary>
	public static GameObject getChildGameObject(GameObject fromGameObject, string withName) {
		foreach (Transform t in fromGameObject.GetComponentsInChildren<Transform>(true)) {
			if (t.name == withName) {
				return t.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// The price with its thousands grouped: 12500 gives "12 500".
	/// </summary>
	public static string SetPrice(int price) {
		return price.ToString("#,0", new NumberFormatInfo { NumberGroupSeparator = " " });
	}

	public static string FirstLetterToUpper(string str) {
		if (string.IsNullOrEmpty(str)) {
			return str;
		}
		return char.ToUpper(str[0]) + str.Substring(1);
	}

	public static void DestroyChildren(Transform parent) {
		for (int i = 0; i < parent.childCount; i++) {
			Object.Destroy(parent.GetChild(i).gameObject);
		}
	}
}
