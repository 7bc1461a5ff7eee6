using UnityEngine;

/// <summary>
/// A window or a stage of the Main scene.
/// </summary>
public abstract class IWindow : MonoBehaviour {
	public abstract void Init();
	public abstract void Show();
	public abstract void Hide();
	public abstract void OnClose();
}
