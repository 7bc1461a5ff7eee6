/// <summary>
/// The tutorial of a mission scene, started by WorldManager.
/// </summary>
public interface ITutorialContoller {
	void Init();
}
