/// <summary>
/// Game-wide constants and the scene the Main scene opens next.
/// </summary>
public class Constants {

	/// <summary>
	/// Weapons; WeaponList follows this order.
	/// </summary>
	public enum Weapons { Gun, Bomb, EMP, RocketSimple, AirSupport }

	/// <summary>
	/// Windows; a window's name is the name of its scene.
	/// </summary>
	public enum Window { Main }

	/// <summary>
	/// Stages of the Main window.
	/// </summary>
	public enum Stage { Hangar, Weapon, Mission }

	/// <summary>
	/// Fuel taken by a mission past index 5.
	/// </summary>
	public const int fuelToStart = 10;

	/// <summary>
	/// Index of the mission being played in missionScenes.
	/// </summary>
	public static int currentScene;

	public static string[] missionScenes = new string[] {
		"Mission1", "Mission2", "Mission3", "Mission4", "Mission5", "Mission6", "Mission7", "Mission8"
	};

	public static Window currentWindow = Window.Main;
	public static Stage currentStage = Stage.Hangar;
}
