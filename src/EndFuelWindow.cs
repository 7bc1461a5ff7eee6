using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Out of fuel: the player goes to the hangar, or chooses one of the other three buttons.
/// </summary>
public class EndFuelWindow : MonoBehaviour {

	static EndFuelWindow instance = null;

	public Text text;

	Action[] callbacks;

	public static void Show(Action hangar, Action video, Action premium, Action close) {
		if (instance == null) {
			instance = FindObjectOfType<EndFuelWindow>();
			if (instance == null) {
				instance = ((GameObject)Instantiate(Resources.Load("UI/EndFuelWindow"))).GetComponent<EndFuelWindow>();
			}
		}
		instance.text.text = Localizator.s("fuel_end");
		instance.callbacks = new Action[] { hangar, video, premium, close };
		instance.gameObject.SetActive(true);
	}

	public void Hangar() {
		Choose(0);
	}

	public void Video() {
		Choose(1);
	}

	public void Premium() {
		Choose(2);
	}

	public void Close() {
		Choose(3);
	}

	/// <summary>
	/// Closes the window and calls the callback of the button pressed.
	/// </summary>
	void Choose(int button) {
		gameObject.SetActive(false);
		callbacks[button]();
	}
}
