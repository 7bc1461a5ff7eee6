/// <summary>
/// A mission's state as CheckMission reports it: running, won or lost.
/// </summary>
public enum MissionResult { Ongoing, Complete, Fail }
