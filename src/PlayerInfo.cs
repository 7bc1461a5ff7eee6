using UnityEngine;

/// <summary>
/// The player's values, kept in PlayerPrefs under the names of Param, and the ammo of each weapon
/// under "ammo_" plus the weapon's name.
/// </summary>
public class PlayerInfo {

	/// <summary>
	/// Speed, Health, Reload and Fuel hold upgrade levels; CurrentFuel is the fuel in the tank.
	/// </summary>
	public enum Param { Money, PremiumMoney, Speed, Health, Reload, Fuel, CurrentFuel, DestroyedTotal }

	public static float Get(Param param) {
		return PlayerPrefs.GetFloat(param.ToString());
	}

	public static void Set(Param param, float value) {
		PlayerPrefs.SetFloat(param.ToString(), value);
	}

	public static void Add(Param param, float value) {
		Set(param, Get(param) + value);
	}

	/// <summary>
	/// First-launch values, written only for keys not stored yet: some money and a full tank.
	/// </summary>
	public static void SetDefaults() {
		if (!PlayerPrefs.HasKey(Param.Money.ToString())) {
			Set(Param.Money, 1000);
		}
		if (!PlayerPrefs.HasKey(Param.CurrentFuel.ToString())) {
			Set(Param.CurrentFuel, HangarPrefs.GetValue(Param.Fuel));
		}
	}

	public static void SetWeaponAmmo(Constants.Weapons weapon, int count) {
		PlayerPrefs.SetInt("ammo_" + weapon, count);
	}

	public static int GetWeaponAmmo(Constants.Weapons weapon) {
		return PlayerPrefs.GetInt("ammo_" + weapon);
	}

	/// <summary>
	/// Sets the ammo of every weapon to 0.
	/// </summary>
	public static void ResetAmmo() {
		for (int i = 0; i < WeaponList.GetCount(); i++) {
			SetWeaponAmmo((Constants.Weapons)i, 0);
		}
	}

	/// <summary>
	/// The drone's values from the upgrade levels; in a tutorial every weapon gets its menu count.
	/// </summary>
	public static DroneInfo GetDroneInfo(bool tutorial) {
		DroneInfo info = new DroneInfo();
		info.speed = HangarPrefs.GetValue(Param.Speed);
		info.health = HangarPrefs.GetValue(Param.Health);
		info.reload = HangarPrefs.GetValue(Param.Reload);
		info.ammo = new int[WeaponList.GetCount()];
		for (int i = 0; i < info.ammo.Length; i++) {
			info.ammo[i] = tutorial ? WeaponList.GetMenuCount((Constants.Weapons)i) : GetWeaponAmmo((Constants.Weapons)i);
		}
		return info;
	}

	#region CLASS
	public class DroneInfo {
		public float speed;
		public float health;
		public float reload;
		public int[] ammo;
	}
	#endregion
}
