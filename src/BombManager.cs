using UnityEngine;

public class BombManager : MonoBehaviour {

	/// <summary>
	/// A bomb that falls from the place.
	/// </summary>
	public void Shot(Vector3 from) {
		BulletsManager.Shell bomb = BulletsManager.Launch("bomb", from, Vector3.zero, 100f, 9);
		bomb.gravity = 9.81f;
		bomb.explosive = true;
	}
}
