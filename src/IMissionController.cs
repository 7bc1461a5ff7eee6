/// <summary>
/// Decides a mission's result.
/// </summary>
public abstract class IMissionController {

	protected MissionInfo info;
	protected MissionResult result = MissionResult.Ongoing;

	/// <summary>
	/// The controller for the mission's kind.
	/// </summary>
	public static IMissionController createInstance(MissionInfo info) {
		switch (info.mission) {
			case Mission.DestroyTargets:
				return new DestroyTargetsController(info);
		}
		return null;
	}

	public void LevelStarted() {
		result = MissionResult.Ongoing;
	}

	public void LevelFail() {
		result = MissionResult.Fail;
	}

	public void LevelComplete() {
		result = MissionResult.Complete;
	}

	public abstract MissionResult CheckMission();
}
