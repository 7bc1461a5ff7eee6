using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes for the managers of a scene.
/// </summary>
public class BaseManager : MonoBehaviour {

	/// <summary>
	/// Loads the window's scene, which opens at the stage.
	/// </summary>
	public void GoToScene(Constants.Window window, Constants.Stage stage) {
		Constants.currentWindow = window;
		Constants.currentStage = stage;
		SceneManager.LoadScene(window.ToString());
	}

	public void RestartScene() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
