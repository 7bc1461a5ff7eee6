/*
 * Holds a fixed table of daily login gifts and decides which one the player may claim today.
 * GetGift reads the saved gift id and save time from PlayerPrefs and, from the whole days elapsed,
 * advances to the next id, restarts at id 1, or returns -1. SetGift stores the chosen id with the
 * current time and returns that gift's array index. Each gift's callback grants its reward through
 * PlayerInfo, taking the amount from its own count via GetAdd.
 */
using System;
using UnityEngine;

public class GiftList {

/// <summary>
/// Gifts.
/// </summary>
    public static Gift[] items = new Gift[] {
        new Gift(1, 500, () => {
            PlayerInfo.Add(PlayerInfo.Param.Money, GetAdd(0));
        }),
        new Gift(2, WeaponList.GetMenuCount(Constants.Weapons.Bomb), () => {
            PlayerInfo.SetWeaponAmmo(Constants.Weapons.Bomb, GetAdd(1));
        }),
        new Gift(3, WeaponList.GetMenuCount(Constants.Weapons.RocketSimple), () => {
            PlayerInfo.SetWeaponAmmo(Constants.Weapons.RocketSimple, GetAdd(2));
        }),
        new Gift(4, WeaponList.GetMenuCount(Constants.Weapons.AirSupport), () => {
            PlayerInfo.SetWeaponAmmo(Constants.Weapons.AirSupport, GetAdd(3));
        }),
        new Gift(5, 1000, () => {
            PlayerInfo.Add(PlayerInfo.Param.PremiumMoney, GetAdd(4));
        })
    };

	/// <summary>
	/// Number of gifts.
	/// </summary>
	/// <returns>The count.</returns>
	public static int GetCount() {
        return items.Length;
    }

	/// <summary>
	/// Amount given by a gift.
	/// </summary>
	/// <param name="i">The index.</param>
	public static int GetAdd(int i) {
        return items[i].count;
    }

	/// <summary>
	/// Callback of a gift.
	/// </summary>
	/// <returns>The callback.</returns>
	/// <param name="i">The index.</param>
	public static Action GetCallback(int i) {
        return items[i].callback;
    }

	/// <summary>
	/// Save the gift and the current date
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static int SetGift(int id) {
        // Returns index 0 when no item has the given id, and in that case saves nothing.
        int index = 0;
        for (int i = 0; i < GetCount(); i++)
        {
            if (id == items[i].id)
            {
                PlayerPrefs.SetInt("gift", id);
                PlayerPrefs.SetString("gift_date", DateTime.Now.ToBinary().ToString());
                index = i;
            }
        }
        return index;
    }

	/// <summary>
	/// Index of today's gift, or -1.
	/// </summary>
	/// <returns>The gift.</returns>
	public static int GetGift() {
        int gift = -1;
        // PlayerPrefs.GetInt yields 0 when the key is absent, so a fresh player passes this check.
        if (PlayerPrefs.GetInt("gift") >= GetCount())
        {
            return gift;
        }

        if (PlayerPrefs.GetString("gift_date").Equals(string.Empty))
        {
            gift = SetGift(1);
        }
        else
        {
            Int64 binary = Convert.ToInt64(PlayerPrefs.GetString("gift_date"));
            DateTime login = DateTime.FromBinary(binary);
            // The cast truncates: 1.9 days gives 1 and the next gift; under a full day gives 0 and
            // leaves -1; 2 or more days restarts at id 1.
            int till = (int)DateTime.Now.Subtract(login).TotalDays;
            if (till == 1)
            {
                gift = SetGift(PlayerPrefs.GetInt("gift") + till);
                Debug.Log(till);
            } else
            if (till > 1)
            {
                gift = SetGift(1);
            }
        }
        
        return gift;
    }

	#region CLASS

	public class Gift {
		public int id;
		public int count;
		public Action callback;

		public Gift(int id, int count, Action callback = null) {
			this.id = id;
			this.callback = callback;
			this.count = count;
		}

		/// <summary>
		/// Choose the gift
		/// </summary>
		public void SetGift() {
			if (callback != null) {
				callback();
			}
		}


	}

	#endregion
}
