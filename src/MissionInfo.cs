using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a mission is about: its kind, targets, friends and zone.
/// </summary>
public class MissionInfo {

	public Mission mission;
	public List<GameObject> targets;
	public List<GameObject> friends;
	public MissionAreaCollider zone;

	/// <summary>
	/// Copies the lists; with no targets, every enemy vehicle and building in the scene is a target.
	/// </summary>
	public static MissionInfo Create(Mission mission, List<GameObject> targets, List<GameObject> friends, MissionAreaCollider zone) {
		MissionInfo info = new MissionInfo();
		info.mission = mission;
		info.targets = new List<GameObject>(targets);
		info.friends = new List<GameObject>(friends);
		info.zone = zone;
		if (info.targets.Count == 0) {
			foreach (IDestroyableEnemy enemy in Object.FindObjectsOfType<IDestroyableEnemy>()) {
				if (enemy.isEnemy) {
					info.targets.Add(enemy.gameObject);
				}
			}
		}
		return info;
	}
}
