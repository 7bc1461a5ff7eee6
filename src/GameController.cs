using UnityEngine;

/// <summary>
/// Starts the Main scene: player defaults, every window and stage initialised, then the current
/// window and stage shown.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController instance = null;

	public TutorController tutor;
	/// <summary>
	/// Windows by Constants.Window.
	/// </summary>
	public IWindow[] windows;
	/// <summary>
	/// Stages by Constants.Stage; a stage this scene has no object for is null.
	/// </summary>
	public IWindow[] stages;

	void Awake() {
		instance = this;
		Time.timeScale = 1f;
	}

	void Start() {
		PlayerInfo.SetDefaults();
		foreach (IWindow window in windows) {
			window.Init();
		}
		foreach (IWindow stage in stages) {
			if (stage != null) {
				stage.Init();
			}
		}
		windows[(int)Constants.currentWindow].Show();
		if (stages[(int)Constants.currentStage] != null) {
			stages[(int)Constants.currentStage].Show();
		}
	}

	/// <summary>
	/// Settings button: the pause popup in settings mode.
	/// </summary>
	public void ShowSettings() {
		WindowPauseController.Show(null, true);
	}
}
