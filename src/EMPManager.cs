using UnityEngine;

public class EMPManager : MonoBehaviour {

	/// <summary>
	/// An EMP charge that falls from the place.
	/// </summary>
	public void Shot(Vector3 from) {
		BulletsManager.Launch("emp", from, Vector3.zero, 50f, 9).gravity = 9.81f;
	}
}
