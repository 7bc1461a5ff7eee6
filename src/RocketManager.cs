using UnityEngine;

public class RocketManager : MonoBehaviour {

	public void Shot(Vector3 from, Vector3 direction, float damage, int layer) {
		Shot(from, null, direction, damage, layer);
	}

	/// <summary>
	/// A rocket with a target homes on it.
	/// </summary>
	public void Shot(Vector3 from, Transform targetGO, Vector3 direction, float damage, int layer) {
		BulletsManager.Shell rocket = BulletsManager.Launch("rocket", from, direction.normalized * 50f, damage, layer);
		rocket.target = targetGO;
		rocket.explosive = true;
	}
}
