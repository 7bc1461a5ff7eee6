/*
 * The shop's weapon catalogue is one static array, built the first time the class is used, and
 * shop code reads its names, prices, texts and sprites by index. Whether a weapon is owned is not
 * stored here: it is read from PlayerInfo ammo, and Buy and SetDefaults write ammo back there.
 * ShopWindow.Buyer charges the price separately.
 */
using UnityEngine;

/// <summary>
/// Weapons sold in the shop, in the order of Constants.Weapons. A weapon counts as bought while
/// the player has ammo for it.
/// </summary>
public class WeaponList {

	/// <summary>
	/// Entry i must hold the weapon whose enum value is i: GetPrice and GetMenuCount index by
	/// (int)weapon while the other getters index by shop position, so a reordered entry makes them
	/// read different weapons.
	/// </summary>
	public static Weapon[] items = new Weapon[] {
		new Weapon(Constants.Weapons.Gun, 0, false, 200, "weapon_gun"),
		new Weapon(Constants.Weapons.Bomb, 1500, false, 5, "weapon_bomb"),
		new Weapon(Constants.Weapons.EMP, 50, true, 3, "weapon_emp"),
		new Weapon(Constants.Weapons.RocketSimple, 2000, false, 10, "weapon_rocket"),
		new Weapon(Constants.Weapons.AirSupport, 100, true, 2, "weapon_air")
	};

	public static int GetCount() {
		return items.Length;
	}

	public static int GetMenuCount(Constants.Weapons weapon) {
		return items[(int)weapon].menuCount;
	}

	/// <summary>
	/// BuyWeapon passes GeCurrentWeapon(i) here, which turns the shop index into the enum and back
	/// into an index, so it lands on entry i only while the order above holds.
	/// </summary>
	public static int GetPrice(Constants.Weapons weapon) {
		return items[(int)weapon].price;
	}

	public static Constants.Weapons GeCurrentWeapon(int i) {
		return items[i].weapon;
	}

	public static string GetName(int i) {
		return items[i].name;
	}

	public static string GetDescr(int i) {
		return items[i].descr;
	}

	public static string GetCountText(int i) {
		return items[i].countText;
	}

	public static string GetPriceText(int i) {
		return items[i].priceText;
	}

	public static Sprite GetSprite(int i) {
		return items[i].sprite;
	}

	public static Sprite GetMoneySprite(int i) {
		return items[i].moneySprite;
	}

	public static string GetBuyText(int i) {
		return items[i].buyText;
	}

	public static string GetBuyedText(int i) {
		return items[i].buyedText;
	}

	public static bool isPremium(int i) {
		return items[i].premium;
	}

	/// <summary>
	/// Ammo of 0 or below counts as not bought.
	/// </summary>
	public static bool isBuyed(int i) {
		return PlayerInfo.GetWeaponAmmo(items[i].weapon) > 0;
	}

	/// <summary>
	/// Sets the weapon's ammo to its menu count.
	/// </summary>
	public static void Buy(int i) {
		// This overwrites the ammo rather than adding to it: buying rockets again with 3 left sets
		// them to 10, not 13.
		PlayerInfo.SetWeaponAmmo(items[i].weapon, items[i].menuCount);
	}

	/// <summary>
	/// The free gun gets its menu count when it has no ammo.
	/// </summary>
	public static void SetDefaults() {
		// This runs only while gun ammo is 0 or below, so any gun ammo still held is left alone.
		if (!isBuyed((int)Constants.Weapons.Gun)) {
			Buy((int)Constants.Weapons.Gun);
		}
	}

	#region CLASS
	public class Weapon {
		public Constants.Weapons weapon;
		public string name;
		public string descr;
		public int price;
		public string priceText;
		public bool premium;
		public int menuCount;
		public string countText;
		public Sprite sprite;
		public Sprite moneySprite;
		public string buyText;
		public string buyedText;

		/// <summary>
		/// The texts and sprites are looked up once, when items is built, and kept; the getters
		/// return these stored values.
		/// </summary>
		public Weapon(Constants.Weapons weapon, int price, bool premium, int menuCount, string sprite) {
			this.weapon = weapon;
			this.name = Localizator.s("weapon_name" + (int)weapon);
			this.descr = Localizator.s("weapon_descr" + (int)weapon);
			this.price = price;
			this.priceText = SFun.SetPrice(price);
			this.premium = premium;
			this.menuCount = menuCount;
			this.countText = "x" + menuCount;
			this.sprite = Resources.Load<Sprite>("UI/Weapons/" + sprite);
			// Premium weapons show the medal sprite and the others the money sprite, matching the
			// balance BuyWeapon charges.
			this.moneySprite = Resources.Load<Sprite>(premium ? "UI/Shop/medal_01" : "UI/Shop/money_01");
			this.buyText = Localizator.s("buy");
			this.buyedText = Localizator.s("buyed");
		}
	}
	#endregion
}
