/*
 * Mission screen: shows the drone's health, messages, target labels and the complete or fail
 * banners, and stops time through the pause popup. Awake fills in and hides the banners and hides
 * the tutorial highlight. SetDrone must come before GetAmmo or UpdateUI, since both read the
 * drone's info.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightUI : IFightUI {

	public Text health;
	public Text message;
	public Text complete;
	public Text fail;
	public GameObject controls;
	public GameObject labels;
	public TutorialHighlight tutorial;

	IDrone drone;

	void Awake() {
		complete.text = Localizator.s("mission_complete");
		fail.text = Localizator.s("mission_fail");
		complete.gameObject.SetActive(false);
		fail.gameObject.SetActive(false);
		tutorial.Hide();
	}

	public override void SetDrone(IDrone drone) {
		this.drone = drone;
		UpdateUI();
	}

	public override int[] GetAmmo() {
		return drone.GetInfo().ammo;
	}

	public override void UpdateUI() {
		// Health is cut to a whole number, so 72.6 shows as 72.
		health.text = Localizator.s("health") + ": " + (int)drone.GetInfo().health;
	}

	/// <summary>
	/// Stops time while WorldManager.pauseGameAtPopups.
	/// </summary>
	public override void PauseGame() {
		if (WorldManager.pauseGameAtPopups) {
			Time.timeScale = 0f;
		}
	}

	public void ResumeGame() {
		// Sets time back to 1 whether or not PauseGame stopped it.
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Pause button: pauses and opens the pause popup, which resumes when it closes.
	/// </summary>
	public void Pause() {
		PauseGame();
		WindowPauseController.Show(ResumeGame);
	}

	public override void ShowMissionComplete() {
		complete.gameObject.SetActive(true);
	}

	public override void ShowMissionFail() {
		fail.gameObject.SetActive(true);
	}

	public override void SetMessage(string message) {
		this.message.text = message;
	}

	public override void AddLabel(GameObject target, bool isTarget) {
		// Each label is named after its target plus "_label" and put under labels.
		GameObject label = new GameObject(target.name + "_label");
		label.transform.SetParent(labels.transform);
		label.AddComponent<Text>().text = Localizator.s(isTarget ? "label_target" : "label_friend");
	}

	public override void SetControlEnabled(bool enabled) {
		controls.SetActive(enabled);
	}

	public override TutorialHighlight GetTutorial() {
		return tutorial;
	}
}
