using System;
using UnityEngine;

/// <summary>
/// The play area: the box collider on its object.
/// </summary>
public class GameAreaColliderController : MonoBehaviour {

	Action onMissionAreaLeaved;

	public void SetOnMissionAreaLeaved(Action action) {
		onMissionAreaLeaved = action;
	}

	/// <summary>
	/// Calls the action once, when the drone is outside the box.
	/// </summary>
	void Update() {
		IDrone drone = WorldManager.instance.GetDrone();
		if (onMissionAreaLeaved != null && drone != null && !GetComponent<BoxCollider>().bounds.Contains(drone.GetPosition())) {
			Action leaved = onMissionAreaLeaved;
			onMissionAreaLeaved = null;
			leaved();
		}
	}
}
