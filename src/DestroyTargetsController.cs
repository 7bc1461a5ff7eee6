/// <summary>
/// Every target has to be destroyed, and no friend.
/// </summary>
public class DestroyTargetsController : IMissionController {

	public DestroyTargetsController(MissionInfo info) {
		this.info = info;
	}

	/// <summary>
	/// The result once set; else Fail when a friend is destroyed, Complete when every target is.
	/// </summary>
	public override MissionResult CheckMission() {
		if (result != MissionResult.Ongoing) {
			return result;
		}
		if (info.friends.Exists(friend => friend == null)) {
			return MissionResult.Fail;
		}
		if (info.targets.TrueForAll(target => target == null)) {
			return MissionResult.Complete;
		}
		return MissionResult.Ongoing;
	}
}
