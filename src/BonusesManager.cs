/// <summary>
/// Money earned or lost in a mission, paid when it is complete.
/// </summary>
public class BonusesManager {

	public enum MissionBonus { TARGETDESTROYED, ENEMY, CIVILIANS }

	int total;

	public void AddBonus(MissionBonus bonus, int value) {
		total += value;
	}

	/// <summary>
	/// Pays the sum into the player's money.
	/// </summary>
	public void Calculate() {
		PlayerInfo.Add(PlayerInfo.Param.Money, total);
		total = 0;
	}
}
