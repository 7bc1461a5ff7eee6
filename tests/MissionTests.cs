/*
 * Runs mission scenes through the host and checks setup, scoring, the three ways to fail, restarts
 * against fuel, weapon damage and the pause popup. Open wipes state, starts a scene and returns
 * the WorldManager it built. Tests then damage objects, move the drone or call popup methods,
 * using host waits so that timed steps such as result windows and scene reloads finish before they
 * assert. A reload replaces WorldManager.instance, so a test keeps the old reference only to check
 * that it was destroyed, and reads the new one afterwards.
 */
using Dordevel;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionTests {
    /// <summary>
    /// Clears engine objects and prefs before starting, so each call gets a fresh world; Mission7
    /// is the default scene.
    /// </summary>
    static WorldManager Open(string scene = "Mission7") {
        Scene.Open(scene);
        return WorldManager.instance;
    }

    static IDestroyableEnemy Destroyable(string name) {
        return Scene.Find(name).GetComponent<IDestroyableEnemy>();
    }

    static bool Shown(string name) {
        GameObject found = Scene.Find(name);
        // Checks activeInHierarchy, so an object under an inactive parent counts as hidden; a
        // missing object counts as hidden too.
        return found != null && found.activeInHierarchy;
    }

    [Fact]
    public void StartBuildsDroneCameraAndUiAndTakesFuel() {
        Scene.Clear();
        PlayerInfo.SetWeaponAmmo(Constants.Weapons.Bomb, 4);
        Host.Start("Mission7");
        WorldManager world = WorldManager.instance;
        Assert.True(WorldManager.IsReady());
        Assert.True(world.droneCamera != null && world.fightUI != null);
        Assert.Equal(new Vector3(0, 50, 0), world.drone.GetPosition());
        Assert.Equal(4, world.fightUI.GetAmmo()[(int)Constants.Weapons.Bomb]);
        // Starting the mission takes fuel from the stored amount.
        Assert.Equal(40, PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
        Assert.Equal("Target", Scene.Text("target_label"));
        Assert.Equal("Friend", Scene.Text("friend_label"));
        Assert.Null(Scene.Find("enemy_label"));

        // With no targets listed, every enemy is one.
        System.Action<UnityEngine.SceneManagement.Scene> build = SceneManager.sceneLoaded;
        // The previous handler runs first, so the world is fully built before its target list is
        // emptied.
        SceneManager.sceneLoaded = s => { build(s); WorldManager.instance.targets.Clear(); };
        SceneManager.LoadScene("Mission2");
        Host.Command("wait 0.04");
        Assert.Equal("Target", Scene.Text("enemy_label"));
        // A scene loaded straight through SceneManager leaves the fuel at 40, taking no more.
        Assert.Equal(40, PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
        Destroyable("target").MakeDamage(100);
        Destroyable("enemy").MakeDamage(100);
        Host.Command("wait 1.1");
        Assert.Equal(MissionResult.Complete, WorldManager.instance.missionController.CheckMission());
    }

    [Fact]
    public void DestroyedObjectsAreScoredAndCompleteTheMission() {
        WorldManager world = Open();
        Destroyable("civilian").MakeDamage(100);
        Destroyable("enemy").MakeDamage(100);
        Host.Command("wait 1.1");
        // With the listed target still standing, destroying other objects leaves the mission
        // ongoing.
        Assert.Equal(MissionResult.Ongoing, world.missionController.CheckMission());

        Destroyable("target").MakeDamage(100);
        Assert.Equal(1, PlayerInfo.Get(PlayerInfo.Param.DestroyedTotal));
        Assert.Equal("Target destroyed", Scene.Text("message"));
        Host.Command("wait 2.2");
        Assert.True(Shown("complete"));
        // The expected money is written as a sum of parts and comes to 1300.
        Assert.Equal(1000 + 300 + 200 - 2 * 100, PlayerInfo.Get(PlayerInfo.Param.Money));
        // Finishing Mission7 marks index 6 completed and opens index 7.
        Assert.Equal(MissionList.State.Completed, MissionList.GetState(6));
        Assert.Equal(MissionList.State.Open, MissionList.GetState(7));
        Assert.True(string.IsNullOrEmpty(Scene.Text("message")));
    }

    [Fact]
    public void LosingAFriendCrashingOrLeavingTheAreaFails() {
        Open();
        Destroyable("friend").MakeDamage(100);
        Host.Command("wait 2.2");
        Assert.True(Shown("fail"));

        WorldManager world = Open();
        world.ShotBullet(new Vector3(0, 50, -20), new Vector3(0, 0, 1), 45, 11);
        Host.Command("wait 0.5");
        // The bullet leaves the drone at 5 health, so the hit of 10 that follows destroys it.
        Assert.Equal("Health: 5", Scene.Text("health"));
        world.DroneHit(10);
        Assert.False(Scene.Find("Drone").activeSelf);
        Host.Command("wait 2.2");
        Assert.True(Shown("fail"));
        Assert.Equal(MissionResult.Fail, world.missionController.CheckMission());

        world = Open();
        // Moving the drone 600 units forward takes it out of the area, which fails the mission and
        // hides the joystick.
        world.drone.SetPosition(new Vector3(0, 50, 600));
        Host.Command("wait 2.2");
        Assert.True(Shown("fail"));
        Assert.False(Shown("joystick"));
    }

    [Fact]
    public void RestartAsksForFuelOrReloadsKeepingAmmo() {
        Scene.Clear();
        PlayerInfo.Set(PlayerInfo.Param.CurrentFuel, 15);
        Host.Start("Mission7");
        WorldManager.instance.RestoreRestart();
        Assert.True(Shown("EndFuelWindow"));
        // Fuel 15 drops to 5 when the mission starts, which is below the restart price of 10 that
        // the pause popup shows, so the restart opens the fuel window.
        Assert.Equal("5", Scene.Text("TopPanel", "fuel"));
        Host.Command("call EndFuelWindow.Video");
        // The window stays open after the video call.
        Assert.True(Shown("EndFuelWindow"));
        Host.Command("call EndFuelWindow.Hangar");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(Constants.Stage.Hangar, Constants.currentStage);

        Scene.Clear();
        PlayerInfo.SetWeaponAmmo(Constants.Weapons.Bomb, 3);
        Host.Start("Mission2");
        WorldManager first = WorldManager.instance;
        first.RestoreRestart();
        Host.Command("wait 0.04");
        // Unity's == treats a destroyed object as null, so this shows that the first world was
        // destroyed and a new one is ready.
        Assert.True(first == null && WorldManager.IsReady());
        Assert.Equal(3, PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));

        WorldManager.instance.uads.SetEnabledAd(false);
        WorldManager.instance.DroneHit(100);
        WorldManager.instance.RestoreRestart();
        // With ads disabled, restarting after the drone is killed reports the failed ad in a
        // popup.
        Assert.Equal("Unable to start video ad.", Scene.Text("Popup", "text"));
    }

    [Fact]
    public void WeaponsReachAndDamageWhatIsInFront() {
        WorldManager world = Open();
        Vector3 forward = new Vector3(0, 0, 1);
        world.ShotBullet(new Vector3(0, 50, 0), forward, 30);
        world.ShotRocket(new Vector3(0, 50, 0), forward, 30);
        world.ShotRocket(new Vector3(0, 50, 0), Scene.Find("enemy").transform, forward, 30);
        Host.Command("wait 3");
        // The target and the enemy are hit by different shots, and each keeps only part of its
        // health.
        Assert.Equal(40, Destroyable("target").health);
        Assert.Equal(70, Destroyable("enemy").health);

        world.MakeEMP(new Vector3(60, 10, 100));
        world.MakeBomb(new Vector3(-60, 10, 100));
        Host.Command("wait 2");
        Assert.Equal(20, Destroyable("enemy").health);
        // The bomb is dropped on the civilian's side and removes it, while the EMP on the enemy's
        // side only damages the enemy.
        Assert.Null(Scene.Find("civilian"));

        world.ShotMarker(new Vector3(60, 10, 100), new Vector3(0, -1, 0));
        Host.Command("wait 4");
        Assert.Null(Scene.Find("enemy"));

        world.MakeExplosion(ExplosionManager.Explosion.Cloud, new Vector3(1, 2, 3), Vector3.one * 2);
        Assert.Equal(new Vector3(1, 2, 3), Scene.Find("explosion_Cloud").transform.position);
    }

    [Fact]
    public void PausePopupPausesAndItsButtonsWork() {
        Open();
        Host.Command("call FightUI.Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Pause", Scene.Text("headText"));
        Assert.Equal("Continue", Scene.Text("continueText"));
        Assert.Equal("10", Scene.Text("priceRestart"));
        Assert.True(Shown("popupRepeat") && Shown("popupLeave"));
        Host.Command("call WindowPauseController.Hide");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseScreen"));

        Host.Command("call FightUI.Pause");
        // The window object is read once and reused, since the popup is shown again from
        // FightUI.Pause.
        WindowPauseController pause = Scene.Find("PauseScreen").GetComponent<WindowPauseController>();
        pause.inverseControl.isOn = true;
        Host.Command("call WindowPauseController.OnToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("inverse"));
        Assert.Equal(1, Scene.Find("joystick").GetComponent<VirtualJoystick>().inverse);
        pause.music.value = 0.25f;
        pause.sound.value = 0.5f;
        Host.Command("call WindowPauseController.OnMusicChanged");
        Host.Command("call WindowPauseController.OnSoundChanged");
        Assert.Equal(0.5f, SoundManager.GetSoundLevel());
        // The slider is moved without calling OnMusicChanged, so reopening the pause popup must
        // show the saved 0.25.
        pause.music.value = 1;
        Host.Command("call WindowPauseController.Hide");
        Host.Command("call FightUI.Pause");
        Assert.Equal(0.25f, pause.music.value);

        int closed = 0;
        WindowPauseController.Show(() => closed++);
        WorldManager first = WorldManager.instance;
        Host.Command("call WindowPauseController.RestoreRestart");
        Host.Command("wait 0.04");
        Assert.True(first == null && WorldManager.IsReady());
        // Restarting from the popup runs its close callback once before the scene reloads.
        Assert.Equal(1, closed);

        // A popup closed before a reload leaves the new scene's popup no callback to run.
        Host.Command("call FightUI.Pause");
        Host.Command("call WindowPauseController.Hide");
        WorldManager.instance.RestoreRestart();
        Host.Command("wait 0.04");
        Host.Command("call FightUI.Pause");
        Assert.Equal(0, Time.timeScale);

        PlayerInfo.SetWeaponAmmo(Constants.Weapons.Bomb, 3);
        WindowPauseController.Show(() => closed++);
        Host.Command("call WindowPauseController.GoHangar");
        Assert.Equal(2, closed);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(Constants.Stage.Hangar, Constants.currentStage);
        // Going to the hangar runs the callback and drops the bomb ammo, while a restart keeps it.
        Assert.Equal(0, PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));
    }
}
