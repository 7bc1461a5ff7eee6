using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hint of the fight UI: its text at a place and scale.
/// </summary>
public class TutorialHighlight : MonoBehaviour {

	public enum Direction { FromRight }

	public void Show(Vector2 pos, Vector2 scale, string text, Direction direction) {
		gameObject.SetActive(true);
		GetComponent<RectTransform>().anchoredPosition = pos;
		GetComponent<RectTransform>().localScale = scale;
		GetComponent<Text>().text = text;
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
