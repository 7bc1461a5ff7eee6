using UnityEngine;

/// <summary>
/// Marks the zone of a mission.
/// </summary>
public class MissionAreaCollider : MonoBehaviour {
}
