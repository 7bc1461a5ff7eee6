using UnityEngine;

/// <summary>
/// The mission's screen.
/// </summary>
public abstract class IFightUI : MonoBehaviour {
	public abstract void SetDrone(IDrone drone);
	/// <summary>
	/// Ammo of each weapon, in the order of Constants.Weapons.
	/// </summary>
	public abstract int[] GetAmmo();
	public abstract void UpdateUI();
	public abstract void PauseGame();
	public abstract void ShowMissionComplete();
	public abstract void ShowMissionFail();
	public abstract void SetMessage(string message);
	public abstract void AddLabel(GameObject target, bool isTarget);
	public abstract void SetControlEnabled(bool enabled);
	public abstract TutorialHighlight GetTutorial();
}
