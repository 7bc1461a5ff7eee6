/// <summary>
/// A building the drone can destroy; adds nothing to IDestroyableEnemy.
/// </summary>
public class BuildingController : IDestroyableEnemy {
}
