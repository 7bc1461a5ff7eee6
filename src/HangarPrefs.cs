/*
 * Describes hangar upgrades as a flat table of tiers for four PlayerInfo parameters, each with
 * levels 0 through 5. The player's current level for a parameter is PlayerInfo.Get(param) cast to
 * int. Every lookup scans the table for the entry with that parameter and level and returns its
 * price, texts, sprite, premium flag or value. Levels 0 to 2 use money_01 and levels 3 to 4 use
 * medal_01 and are premium. Level 5 has price 0 and no sprite and is the highest level
 * GetMaxProgress reports.
 */
using UnityEngine;

public class HangarPrefs {

    /// <summary>
    /// Entries are built when the class is first used, so each constructor call performs a
    /// localization lookup, a price format and, where a sprite is named, a Resources load at that
    /// point.
    /// </summary>
    public static Pref[] items = new Pref[] {
        new Pref(1, PlayerInfo.Param.Speed, 0, "money_01", 2500, 500, false),
        new Pref(2, PlayerInfo.Param.Health, 0, "money_01", 2500, 50, false),
        new Pref(3, PlayerInfo.Param.Reload, 0, "money_01", 2500, 0.5f, false),
        new Pref(4, PlayerInfo.Param.Fuel, 0, "money_01", 2500, 50, false),
        new Pref(5, PlayerInfo.Param.Speed, 1, "money_01", 4500, 600, false),
        new Pref(6, PlayerInfo.Param.Health, 1, "money_01", 4500, 60, false),
        new Pref(7, PlayerInfo.Param.Reload, 1, "money_01", 4000, 0.33f, false),
        new Pref(8, PlayerInfo.Param.Fuel, 1, "money_01", 4000, 60, false),
        new Pref(9, PlayerInfo.Param.Speed, 2, "money_01", 7500, 700, false),
        new Pref(10, PlayerInfo.Param.Health, 2, "money_01", 7500, 70, false),
        new Pref(11, PlayerInfo.Param.Reload, 2, "money_01", 6000, 0.25f, false),
        new Pref(12, PlayerInfo.Param.Fuel, 2, "money_01", 6000, 70, false),
        new Pref(13, PlayerInfo.Param.Speed, 3, "medal_01", 450, 800, true),
        new Pref(14, PlayerInfo.Param.Health, 3, "medal_01", 450, 80, true),
        new Pref(15, PlayerInfo.Param.Reload, 3, "medal_01", 350, 0.2f, true),
        new Pref(16, PlayerInfo.Param.Fuel, 3, "medal_01", 350, 80, true),
        new Pref(17, PlayerInfo.Param.Speed, 4, "medal_01", 850, 900, true),
        new Pref(18, PlayerInfo.Param.Health, 4, "medal_01", 850, 90, true),
        new Pref(19, PlayerInfo.Param.Reload, 4, "medal_01", 650, 0.2f, true),
        new Pref(20, PlayerInfo.Param.Fuel, 4, "medal_01", 650, 90, true),
        new Pref(21, PlayerInfo.Param.Speed, 5, string.Empty, 0, 1000, false),
        new Pref(22, PlayerInfo.Param.Health, 5, string.Empty, 0, 100, false),
        new Pref(23, PlayerInfo.Param.Reload, 5, string.Empty, 0, 0.14f, false),
        new Pref(24, PlayerInfo.Param.Fuel, 5, string.Empty, 0, 100, false)
    };

    /// <summary>
    /// Indexes the array directly, unlike the other getters, which search by parameter and level.
    /// </summary>
    public static string GetName (int i){
        return items[i].name;
    }

	/// <summary>
	/// Example: if PlayerInfo.Get(Speed) is 2, the Speed entry at level 2 matches and 7500 is
	/// returned; a level missing from the table returns 0.
	/// </summary>
	public static int GetPrice(PlayerInfo.Param param) {
        int level = GetProgress(param);
        for (int i = 0; i < items.Length; i++) {
            if (param == items[i].currentPref && level == items[i].level) { 
                return items[i].price;
            }
        }
        return 0;
    }

	public static string GetPriceText(PlayerInfo.Param param) {
        int level = GetProgress(param);
        for (int i = 0; i < items.Length; i++) {
            if (param == items[i].currentPref && level == items[i].level) {
                return items[i].priceText; 
            }
        }
        return string.Empty;
    }

	/// <summary>
	/// The cast truncates any fractional stored value, so 2.7 reads as level 2.
	/// </summary>
	public static int GetProgress(PlayerInfo.Param param) {
        return (int)PlayerInfo.Get(param);
    }

	/// <summary>
	/// Returns the highest level listed for the parameter, which is 5 for each of the four in the
	/// table, or 0 for a parameter with no entries.
	/// </summary>
	public static int GetMaxProgress(PlayerInfo.Param param) {
        int level = 0;
        for (int i = 0; i < items.Length; i++)
        {
            if (param == items[i].currentPref && level < items[i].level)
            {
                level = items[i].level;
            }
        }
        return level;
    }

	/// <summary>
	/// Returns the entry for the current level rather than the top one; every entry holds the same
	/// hangar_pref_max text.
	/// </summary>
	public static string GetMaxProgressText(PlayerInfo.Param param) {
        int level = GetProgress(param);
        for (int i = 0; i < items.Length; i++)
        {
            if (param == items[i].currentPref && level == items[i].level)
            {
                return items[i].progressMaxText;
            }
        }
        return string.Empty;
    }

	/// <summary>
	/// Null both when no entry matches and for level 5 entries, which load no sprite.
	/// </summary>
	public static Sprite GetMoneySprite(PlayerInfo.Param param) {
        int level = GetProgress(param);
        for (int i = 0; i < items.Length; i++)
        {
            if (param == items[i].currentPref && level == items[i].level)
            {
                return items[i].buyImg;
            }
        }
        return null;
    }

	public static string GetBuyText(PlayerInfo.Param param) {
        int level = GetProgress(param);
        for (int i = 0; i < items.Length; i++)
        {
            if (param == items[i].currentPref && level == items[i].level)
            {
                return items[i].buyText;
            }
        }
        return string.Empty;
    }

	/// <summary>
	/// True only at levels 3 and 4, the medal_01 tiers.
	/// </summary>
	public static bool isPremium(PlayerInfo.Param param) {
        int level = GetProgress(param);
        for (int i = 0; i < items.Length; i++)
        {
            if (param == items[i].currentPref && level == items[i].level)
            {
                return items[i].premium;
            }
        }
        return false;
    }

	/// <summary>
	/// Returns the tier's stat value, e.g. Reload at level 1 gives 0.33; no match gives 0.
	/// </summary>
	public static float GetValue(PlayerInfo.Param param) {
        int level = GetProgress(param);
        for (int i = 0; i < items.Length; i++)
        {
            if (param == items[i].currentPref && level == items[i].level)
            {
                return items[i].value;
            }
        }
        return 0;
    }

	#region CLASS
	/// <summary>
	/// One tier of one upgradable parameter, with its display data computed at construction.
	/// </summary>
	public class Pref {
        public int id;
        public string name;
        public PlayerInfo.Param currentPref;
        public int price;
        public int level;
        public float value;
        public string priceText;
        public string progressMaxText;
        public string buyText;
        public Sprite buyImg;
        public bool premium;

        public Pref(int id, PlayerInfo.Param param, int level, string sprite, int price, float value, bool premium)
        {
            // The localization key is the id appended to hangar_pref, e.g. id 7 reads
            // hangar_pref7.
            this.name = Localizator.s("hangar_pref" + id.ToString());
            this.currentPref = param;
            this.price = price;
            this.level = level;
            this.priceText = SFun.SetPrice(price);
            this.progressMaxText = Localizator.s("hangar_pref_max");
            // Empty sprite names skip the load and leave buyImg null.
            if (!sprite.Equals(string.Empty)) {
				buyImg = Resources.Load<Sprite>("UI/Shop/" + sprite);
            }
			buyText = Localizator.s("buy");
            this.premium = premium;
            this.value = value;
        }
	}
	#endregion
}
