using UnityEngine;

/// <summary>
/// The player's drone.
/// </summary>
public abstract class IDrone : MonoBehaviour {
	public abstract void InitDrone(PlayerInfo.DroneInfo info);
	public abstract PlayerInfo.DroneInfo GetInfo();
	public abstract void SetPosition(Vector3 position);
	public abstract void SetRotation(Vector3 rotation);
	public abstract Vector3 GetPosition();
	/// <summary>
	/// Takes the damage; returns the health left, never below 0.
	/// </summary>
	public abstract float MakeDamage(float value);
	public abstract void OnMissionAreaLeaved();
}
