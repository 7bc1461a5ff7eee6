/*
 * One popup serves every caller: Show finds or loads it once, then only swaps its text and makes
 * it active again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message shown until it is closed.
/// </summary>
public class Popup : MonoBehaviour {

	static Popup instance = null;

	public Text text;

	public static void Show(PopupBuilder builder) {
		// The cached instance keeps the popup after Close deactivates it, since FindObjectOfType
		// skips inactive objects.
		if (instance == null) {
			instance = FindObjectOfType<Popup>();
			if (instance == null) {
				instance = ((GameObject)Instantiate(Resources.Load("UI/Popup"))).GetComponent<Popup>();
			}
		}
		instance.text.text = builder.text;
		instance.gameObject.SetActive(true);
	}

	public void Close() {
		gameObject.SetActive(false);
	}
}
