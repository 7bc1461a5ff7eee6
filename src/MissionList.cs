using UnityEngine;

/// <summary>
/// State of each mission in Constants.missionScenes, kept in PlayerPrefs under "mission" plus its
/// index; the first mission is open from the start.
/// </summary>
public class MissionList {

	public enum State { Lock, Open, Completed }

	public static int GetCount() {
		return Constants.missionScenes.Length;
	}

	public static State GetState(int i) {
		return (State)PlayerPrefs.GetInt("mission" + i, i == 0 ? (int)State.Open : (int)State.Lock);
	}

	/// <summary>
	/// Marks the mission completed and opens the next one.
	/// </summary>
	public static void SetComplete(int i) {
		PlayerPrefs.SetInt("mission" + i, (int)State.Completed);
		if (i + 1 < GetCount() && GetState(i + 1) == State.Lock) {
			PlayerPrefs.SetInt("mission" + (i + 1), (int)State.Open);
		}
	}
}
