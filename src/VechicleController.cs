/// <summary>
/// Adds no members to what it inherits from IDestroyableEnemy.
/// </summary>
public class VechicleController : IDestroyableEnemy {
}
