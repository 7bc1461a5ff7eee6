/*
 * Checks the hangar's gift streak, upgrade price table, fuel refill timer, weapon shop, tutorial
 * and settings popup against the running host. Every test starts by wiping engine objects and
 * PlayerPrefs through Scene. It then sets only the prefs it needs, with dates stored as
 * DateTime.ToBinary text, and drives the game with Host commands such as call, click and wait.
 * Results are read back through PlayerInfo, PlayerPrefs and the texts that Scene finds by object
 * name.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class HangarTests {
    /// <summary>
    /// Stores the last-gift time daysAgo days before now, in the same binary text form the game
    /// reads, so a streak can be placed without waiting.
    /// </summary>
    static void GiftDate(double daysAgo) {
        PlayerPrefs.SetString("gift_date", DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
    }

    [Fact]
    public void DailyGiftFollowsTheStreak() {
        Scene.Clear();
        // With no stored gift date, the first gift in the list is the one offered.
        Assert.Equal(0, GiftList.GetGift());
        GiftList.GetCallback(0)();
        Assert.Equal(500, PlayerInfo.Get(PlayerInfo.Param.Money));
        Assert.Equal(-1, GiftList.GetGift());

        // A claim 1.5 days ago keeps the streak going, so the second gift is offered; here it is
        // applied directly instead of through its callback.
        GiftDate(1.5);
        Assert.Equal(1, GiftList.GetGift());
        GiftList.items[1].SetGift();
        Assert.Equal(5, PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));

        // Two days without a claim sends the streak back to the first gift.
        GiftDate(2);
        Assert.Equal(0, GiftList.GetGift());

        // With the stored gift index at 5 and a claim one day ago, the test expects no gift to be
        // offered.
        PlayerPrefs.SetInt("gift", 5);
        GiftDate(1);
        Assert.Equal(-1, GiftList.GetGift());
    }

    [Fact]
    public void UpgradeTableFollowsTheStoredLevel() {
        Scene.Clear();
        PlayerInfo.Set(PlayerInfo.Param.Speed, 1);
        Assert.Equal(4500, HangarPrefs.GetPrice(PlayerInfo.Param.Speed));
        // The price text groups thousands with a space: 4500 becomes "4 500".
        Assert.Equal("4 500", HangarPrefs.GetPriceText(PlayerInfo.Param.Speed));
        Assert.Equal(600, HangarPrefs.GetValue(PlayerInfo.Param.Speed));
        Assert.False(HangarPrefs.isPremium(PlayerInfo.Param.Speed));
        Assert.Equal("money_01", HangarPrefs.GetMoneySprite(PlayerInfo.Param.Speed).name);

        PlayerInfo.Set(PlayerInfo.Param.Health, 3);
        // At level 3 health is premium and is priced with the medal sprite instead of money.
        Assert.True(HangarPrefs.isPremium(PlayerInfo.Param.Health));
        Assert.Equal("medal_01", HangarPrefs.GetMoneySprite(PlayerInfo.Param.Health).name);

        PlayerInfo.Set(PlayerInfo.Param.Fuel, 5);
        // Level 5 equals the maximum progress, so nothing is left to buy: there is no sprite and
        // the price is 0.
        Assert.Equal(5, HangarPrefs.GetMaxProgress(PlayerInfo.Param.Fuel));
        Assert.Null(HangarPrefs.GetMoneySprite(PlayerInfo.Param.Fuel));
        Assert.Equal(0, HangarPrefs.GetPrice(PlayerInfo.Param.Fuel));
    }

    [Fact]
    public void MainWindowShowsTextsAndRefillsFuel() {
        Scene.Clear();
        PlayerInfo.Set(PlayerInfo.Param.CurrentFuel, 40);
        PlayerPrefs.SetString("fuel_date", DateTime.Now.AddSeconds(-650).ToBinary().ToString());
        Host.Start("Main");
        Assert.Equal("Hangar", Scene.Text("TopHangar"));
        Assert.Equal("1 000", Scene.Text("AllMoney"));
        // These expectations fit one unit every 300 seconds: 650 seconds give two units (40 to 42)
        // and 50 seconds into the third, leaving 250 seconds, which shows as 04:10.
        Assert.Equal("42", Scene.Text("Fuel"));
        Assert.Matches(@"^04:[0-5][0-9]$", Scene.Text("FuelTime"));

        // The countdown's last second passes on the clock and in the game: one more unit.
        PlayerPrefs.SetString("fuel_date", DateTime.Now.AddSeconds(-299.5).ToBinary().ToString());
        Host.Command("call WindowMainController.Show");
        Thread.Sleep(1200);
        Host.Command("wait 1.2");
        Assert.Equal("43", Scene.Text("Fuel"));

        // Refilled to the top, the countdown's time is dropped: time spent full is not counted.
        PlayerPrefs.SetString("fuel_date", DateTime.Now.AddSeconds(-3000).ToBinary().ToString());
        Host.Command("call WindowMainController.Show");
        // Fuel is set back to 40 after the full refill, and the next Show must add nothing from
        // the old 3000 seconds.
        PlayerInfo.Set(PlayerInfo.Param.CurrentFuel, 40);
        Host.Command("call WindowMainController.Show");
        Assert.Equal("40", Scene.Text("Fuel"));

        Host.Command("call WindowMainController.ShowFloatWindow");
        Assert.True(Scene.Find("FloatWindow").activeSelf);
        // The float window hides itself after about two seconds of game time.
        Host.Command("wait 2.1");
        Assert.False(Scene.Find("FloatWindow").activeSelf);
    }

    [Fact]
    public void WeaponStageSellsWeapons() {
        Scene.Clear();
        PlayerPrefs.SetInt("tutor", 6);
        Host.Start("Main");
        Host.Command("call StageWeaponController.Show");
        Assert.Equal("Bomb", Scene.Text("weapon_num1", "weapon_cell_name"));
        Assert.Equal("1 500", Scene.Text("weapon_num1", "weapon_cell_buy_price"));
        Assert.True(Scene.Bought("weapon_num0"));
        Assert.False(Scene.Bought("weapon_num4"));

        // With 1000 money and a price of 1500, the click buys nothing and leaves the money
        // unchanged.
        Host.Command("click weapon_num1");
        Assert.Equal(0, PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));
        Assert.Equal(1000, PlayerInfo.Get(PlayerInfo.Param.Money));

        PlayerInfo.Set(PlayerInfo.Param.Money, 2000);
        Host.Command("click weapon_num1");
        Assert.Equal(5, PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));
        Assert.Equal(500, PlayerInfo.Get(PlayerInfo.Param.Money));
        // The cell's buy part is checked only after a short wait.
        Host.Command("wait 0.1");
        Assert.True(Scene.Bought("weapon_num1"));
    }

    [Fact]
    public void TutorialLiftsTheRocketCellAndBuysIt() {
        Scene.Open("Main");
        TutorController tutor = GameController.instance.tutor;
        // A cleared state begins the tutorial at step 1.
        Assert.Equal(1, tutor.currentTutor);

        Host.Command("call StageWeaponController.Show");
        Host.Command("wait 0.1");
        // During that step the rocket cell is moved under the tutor object.
        Assert.Equal(tutor.transform, Scene.Find("weapon_num3").transform.parent);

        Host.Command("click weapon_num3");
        Assert.Equal(3, tutor.currentTutor);
        Assert.Equal(10, PlayerInfo.GetWeaponAmmo(Constants.Weapons.RocketSimple));
        // The tutorial purchase gives 10 rockets and leaves the money at 1000.
        Assert.Equal(1000, PlayerInfo.Get(PlayerInfo.Param.Money));

        Host.Command("wait 0.1");
        Assert.Equal(tutor.transform, Scene.Find("button_next").transform.parent);
        tutor.Close();
        // Closing the tutor puts the button back under main_window and stores the reached step.
        Assert.Equal("main_window", Scene.Find("button_next").transform.parent.name);
        Assert.Equal(3, PlayerPrefs.GetInt("tutor"));
    }

    [Fact]
    public void SettingsOpenThePopupInSettingsMode() {
        Scene.Open("Main");
        Host.Command("call GameController.ShowSettings");
        Assert.Equal("Settings", Scene.Text("headText"));
        Assert.Equal("OK", Scene.Text("continueText"));
        // In settings mode the repeat and leave buttons of the shared popup stay hidden.
        Assert.False(Scene.Find("popupRepeat").activeSelf);
        Assert.False(Scene.Find("popupLeave").activeSelf);
    }
}
