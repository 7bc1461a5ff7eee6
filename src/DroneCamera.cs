/*
 * Camera that copies the drone's position and rotation onto itself every frame while following is
 * on and a drone is set.
 */
using UnityEngine;

public class DroneCamera : IDroneCamera {

	IDrone drone;
	bool following;

	public override void SetDrone(IDrone drone) {
		this.drone = drone;
	}

	public override void SetFollowing(bool follow) {
		following = follow;
	}

	/// <summary>
	/// While following, a position set here is overwritten by the drone's on the next Update.
	/// </summary>
	public override void SetPosition(Vector3 position) {
		transform.position = position;
	}

	public override void SetRotation(Vector3 rotation) {
		transform.eulerAngles = rotation;
	}

	void Update() {
		if (following && drone != null) {
			SetPosition(drone.GetPosition());
			SetRotation(drone.transform.eulerAngles);
		}
	}
}
