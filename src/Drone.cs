/*
 * Keeps the drone's values from InitDrone and moves its transform; GetInfo hands out that same
 * object, so damage and leaving the area show up wherever it was read.
 */
using UnityEngine;

public class Drone : IDrone {

	PlayerInfo.DroneInfo info;

	public override void InitDrone(PlayerInfo.DroneInfo info) {
		this.info = info;
	}

	public override PlayerInfo.DroneInfo GetInfo() {
		return info;
	}

	public override void SetPosition(Vector3 position) {
		transform.position = position;
	}

	public override void SetRotation(Vector3 rotation) {
		transform.eulerAngles = rotation;
	}

	public override Vector3 GetPosition() {
		return transform.position;
	}

	public override float MakeDamage(float value) {
		// Health never goes below 0: 30 health taking 50 damage leaves 0, not -20.
		info.health = info.health > value ? info.health - value : 0;
		return info.health;
	}

	/// <summary>
	/// Leaving the area stops the drone.
	/// </summary>
	public override void OnMissionAreaLeaved() {
		info.speed = 0;
	}
}
