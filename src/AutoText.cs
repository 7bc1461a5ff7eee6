using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a text out, a letter at a time, into the Text on its object.
/// </summary>
public class AutoText : MonoBehaviour {

	public float letterDelay = 0.02f;

	IEnumerator typing;

	public void StartText(string text) {
		if (typing != null) {
			StopCoroutine(typing);
		}
		typing = Type(text);
		StartCoroutine(typing);
	}

	IEnumerator Type(string text) {
		Text target = GetComponent<Text>();
		for (int i = 0; i <= text.Length; i++) {
			target.text = text.Substring(0, i);
			yield return new WaitForSeconds(letterDelay);
		}
	}
}
