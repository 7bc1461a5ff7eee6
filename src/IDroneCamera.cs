using UnityEngine;

/// <summary>
/// The camera that follows the drone.
/// </summary>
public abstract class IDroneCamera : MonoBehaviour {
	public abstract void SetDrone(IDrone drone);
	public abstract void SetFollowing(bool follow);
	public abstract void SetPosition(Vector3 position);
	public abstract void SetRotation(Vector3 rotation);
}
