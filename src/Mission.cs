/// <summary>
/// Kinds of mission.
/// </summary>
public enum Mission { DestroyTargets }
