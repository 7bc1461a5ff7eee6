using UnityEngine;

/// <summary>
/// The flight stick of the fight UI.
/// </summary>
public class VirtualJoystick : MonoBehaviour {

	/// <summary>
	/// 1 while "inverse" is on, else -1.
	/// </summary>
	public int inverse = 1;

	void Start() {
		inverse = PlayerPrefs.GetInt("inverse", 0) == 1 ? 1 : -1;
	}
}
