using UnityEngine;

/// <summary>
/// Air support: a marker shot at an object calls a plane, which flies to the marker and bombs it.
/// </summary>
public class MarkerManager : MonoBehaviour {

	public void Shot(Vector3 from, Vector3 direction) {
		BulletsManager.Launch("marker_shot", from, direction.normalized * 100f, 0f, 9).onHit = hit => {
			GameObject marker = new GameObject("marker");
			marker.transform.position = hit.transform.position;
			WorldManager.instance.StartPlane(marker.transform.position, marker);
		};
	}

	public void StartPlane(Vector3 to, GameObject marker) {
		BulletsManager.Shell plane = BulletsManager.Launch("plane", to + new Vector3(0, 50f, -100f), new Vector3(0, 0, 50f), 0f, 9);
		plane.target = marker.transform;
		plane.onHit = hit => {
			WorldManager.instance.MakeBomb(to);
			Destroy(marker);
		};
	}
}
