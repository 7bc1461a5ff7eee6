/*
 * Runs one mission scene as a singleton. Awake publishes the instance, resets player defaults and
 * time scale, sets up ads and charges start fuel. Start then checks or creates the camera, UI,
 * terrain, mission area and drone, creates the weapon and effect managers, places drone and
 * camera, builds the mission controller and polls it each second in CheckMission. It also collects
 * enemies, labels targets and sets isReady last. During play, weapon calls go to the managers,
 * ObjectDied feeds bonuses, and drone death or leaving the area ends in MissionFail. The static
 * resetAmmo flag decides on destroy whether ammo is reset and which event is tracked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Dordevel;
using Dordevel.Advertisement;

public class WorldManager : BaseManager {

	/// <summary>
	/// Set in Awake; IsReady also checks isReady, which only becomes true at the end of a
	/// successful Start.
	/// </summary>
	public static WorldManager instance { get; private set; }
	/// <summary>
	/// Start and GoHangar set this true; only the restart paths in RestoreRestart set it false, so
	/// OnDestroy keeps ammo and logs a restart instead of an exit.
	/// </summary>
	public static bool resetAmmo = true;
	public static bool pauseGameAtPopups = true;

	public bool isMissionComplete { get; private set; }
	public IMissionController missionController { get; private set; }
	public ITutorialContoller tutorial { get; private set; }

	public GameObject droneObject { get; private set; }
	public GameObject cameraObject { get; private set; }
	public GameObject uiObject { get; private set; }

	public Transform startPosition;
	public MeshCollider terrainCollider;
	public GameAreaColliderController gameAreaColliderController;

	public IDrone drone;
	public IDroneCamera droneCamera;
	public IFightUI fightUI;

	public bool needTargetHint;
	public static bool isTutorial;

	public Mission mission;
	public float healthBonus = 1000;
	public List<GameObject> targets;
	public List<GameObject> friends;
	public MissionAreaCollider missionZoneCollider;
	private int targetsDestroyedAtLevel;
	/// <summary>
	/// Filled in Start with an EnemyController for each enemy vehicle and building; destroyed
	/// entries stay in the list and are skipped by GetLiveEnemiesCount.
	/// </summary>
	private List<EnemyController> enemies = new List<EnemyController>();

	bool isReady;
	ExplosionManager explosions;
	BulletsManager bullets;
	RocketManager rockets;
	BombManager bombs;
	EMPManager emps;
	MarkerManager markers;

	VechicleController[] vechicles;
	BuildingController[] buildings;
	public BonusesManager bonuses { get; private set; }

	public UnityAdvertisments uads { get; private set; }

	public static bool IsReady() {
		if (instance == null) {
			return false;
		}
		return instance.isReady;
	}

	void Awake() {
		instance = this;

		PlayerInfo.SetDefaults();
		pauseGameAtPopups = true;
		Time.timeScale = 1f;

		uads = transform.GetOrAddComponent<UnityAdvertisments>();
		uads.GameId = "YOUR_UNITY_ADS_GAME_ID";
		uads.SetEnabledAd(true);

		// From scene 6 on, entering a mission costs fuel, capped at what the player holds: if
		// fuelToStart were 5 and the player had 3, only 3 would be deducted.
		if(Constants.currentScene > 5) {
			float fuel = Mathf.Min(Constants.fuelToStart, PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
			PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, -fuel);
		}

		Dordevel.Advertisement.Analytics.Init();
	}

	/// <summary>
	/// Returns the remaining ammo of each weapon.
	/// </summary>
	/// <returns>The ammos.</returns>
	public Dictionary<string, object> GetAmmos() {
		// Key names come from casting each array index to Constants.Weapons, so the UI's ammo
		// order must follow the enum order.
		int[] ammos = fightUI.GetAmmo();
		Dictionary<string, object> ammoParms = new Dictionary<string, object>();
		for(int i = 0; i < ammos.Length; i++) {
			ammoParms.Add("Ammo_" + ((Constants.Weapons)i).ToString(), ammos[i]);
		}
		return ammoParms;
	}

	void Start() {
		resetAmmo = true;
		SoundManager.Play("fight_music", loop: true, forcePlay: true);
		SoundManager.Play("drone", loop: true, forcePlay: true);

		// The checks short-circuit in this order; the first that fails skips the rest and sends
		// the player back to the mission stage of the main window.
		if(!CheckCamera() || !CheckUI() || !CheckTerrain() || !CheckMissionArea() || !CheckMissionDrone()) {
			GoToScene(Constants.Window.Main, Constants.Stage.Mission);
			return;
		}

		bullets = transform.GetOrAddComponent<BulletsManager>();
		explosions = transform.GetOrAddComponent<ExplosionManager>();
		rockets = transform.GetOrAddComponent<RocketManager>();
		bombs = transform.GetOrAddComponent<BombManager>();
		emps = transform.GetOrAddComponent<EMPManager>();
		markers = transform.GetOrAddComponent<MarkerManager>();
		bonuses = new BonusesManager();

		tutorial = GetComponent<ITutorialContoller>();

		//init drone
		droneObject.layer = 8;
		// The argument tells PlayerInfo whether a tutorial controller sits on this object.
		drone.InitDrone(PlayerInfo.GetDroneInfo(tutorial != null));
		droneCamera.SetDrone(drone);
		droneCamera.SetFollowing(true);

		if(startPosition == null) {
			drone.SetPosition(Vector3.zero);
			drone.SetRotation(Vector3.zero);
			droneCamera.SetPosition(Vector3.zero);
			droneCamera.SetRotation(Vector3.zero);
		} else {
			drone.SetPosition(startPosition.position);
			drone.SetRotation(startPosition.eulerAngles);
			droneCamera.SetPosition(startPosition.position);
			droneCamera.SetRotation(startPosition.eulerAngles);
		}

		missionController = IMissionController.createInstance(
			MissionInfo.Create(mission, targets, friends, missionZoneCollider));

		// Leaving the area hands control back, marks the level failed and starts the fail screen,
		// in that order.
		gameAreaColliderController.SetOnMissionAreaLeaved(() => {
			drone.OnMissionAreaLeaved();
			SetFollowing(false);
			missionController.LevelFail();
			MissionFail();
		});

		if(missionController != null) {
			missionController.LevelStarted();
			StartCoroutine("CheckMission");
		} else {
			GoToScene(Constants.Window.Main, Constants.Stage.Mission);
			return;
		}
		// If the mission already counts as complete at start, MissionComplete later returns at
		// once and does nothing.
		isMissionComplete = missionController.CheckMission() == MissionResult.Complete;

		//get all bonus data
		vechicles = FindObjectsOfType<VechicleController>();
		{
			foreach(VechicleController v in vechicles) {
				if(v.isEnemy) {
					enemies.Add(v.GetOrAddComponent<EnemyController>());
					v.gameObject.layer = 11;//enemy
				}
			}
		}
		buildings = FindObjectsOfType<BuildingController>();
		{
			foreach(BuildingController b in buildings) {
				if(b.isEnemy) {
					enemies.Add(b.GetOrAddComponent<EnemyController>());
					b.gameObject.layer = 11;//enemy
				}
			}
		}
		// Must run after enemies are collected, since an empty targets list makes every enemy
		// labelled as a target.
		SetTargetsLabels();

		//init UI
		fightUI.SetDrone(drone);
		TrackEvent("LevelStarted_" + SceneManager.GetActiveScene().name, true);

		if(tutorial != null) {
			tutorial.Init();
			isTutorial = true;
		} else {
			isTutorial = false;
		}

		if(needTargetHint) {
			fightUI.GetTutorial().Show(new Vector2(125, 627), Vector2.one * 1.5f, Localizator.s("tutorial_targets"), TutorialHighlight.Direction.FromRight);
			StartCoroutine("HideHint");
		}

		// Set last so IsReady stays false if any earlier step returned.
		isReady = true; // init complete
	}

	private IEnumerator HideHint() {
		yield return new WaitForSeconds(5);

		fightUI.GetTutorial().Hide();
	}

	/// <summary>
	/// Runs when the scene is torn down; resetAmmo picks between a tracked exit with ammo reset and
	/// a tracked restart that keeps ammo.
	/// </summary>
	void OnDestroy() {
		if(resetAmmo) {
			TrackEvent("MissionExit_" + SceneManager.GetActiveScene().name);
			PlayerInfo.ResetAmmo();
		} else {
			TrackEvent("MissionRestart_" + SceneManager.GetActiveScene().name);
		}
	}

	public void GoHangar() {
		resetAmmo = true;
		PlayerInfo.ResetAmmo();
		GoToScene(Constants.Window.Main, Constants.Stage.Hangar);
	}

	public void RestoreRestart() {
        // Scenes up to 5 need no fuel to restart; later scenes need at least fuelToStart.
        bool fuel = PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) >= Constants.fuelToStart;

        if (Constants.currentScene <= 5) fuel = true;

        if (!fuel)
        {
            Dictionary<string, object> par = new Dictionary<string, object>();
            if (GameController.instance == null) par.Add("current_level", Constants.missionScenes[Constants.currentScene].ToString());
            for (int i = 0; i < MissionList.GetCount(); i++) par.Add(Constants.missionScenes[i].ToString(), MissionList.GetState(i).ToString());
            Analytics.LogEvent("shop_video", par);

            fightUI.PauseGame();
            TopPanel.Show();
            // The first callback leaves for the hangar; each of the other three calls
            // RestoreRestart again, which rechecks the fuel and either restarts or reopens this
            // window.
            EndFuelWindow.Show(
				() => {
					GoHangar();
				},
				() => {
					RestoreRestart();
				},
				() => {
					RestoreRestart();
				},
				() => {
					RestoreRestart();
				});
        }
        else
        {
            // With enough fuel, a ready ad plays first and its completion callback restarts the
            // scene; without an ad, a failed mission only shows a popup, while any other state
            // restarts directly.
            if (uads.isReady())
            {
                uads.PlayVideoAd("restart_level", (item) =>
                {
                    resetAmmo = false;
                    RestartScene();
                });
            }
            else
            if (missionController.CheckMission() == MissionResult.Fail)
            {
                Popup.Show(PopupBuilder.Create().SetText("Unable to start video ad."));
                Debug.Log("Not ready");
            }
            else
            {
                resetAmmo = false;
                RestartScene();
            }
        }
	}

	/// <summary>
	/// Polls once a second; complete is checked before fail, and the loop stops after either has
	/// been handled.
	/// </summary>
	private IEnumerator CheckMission() {
		bool isMissionEnds = false;
		while(!isMissionEnds) {
			if(missionController != null && missionController.CheckMission() == MissionResult.Complete) {
				MissionComplete();
				isMissionEnds = true;
			}

			if(missionController != null && missionController.CheckMission() == MissionResult.Fail) {
				missionController.LevelFail();
				isMissionEnds = true;
				MissionFail();
			}

			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// None of the fixed keys starts with Ammo_, so merging the ammo entries cannot add a duplicate
	/// key to the dictionary.
	/// </summary>
	private void TrackEvent(string name, bool destroyedTotal = false) {
		Dictionary<string, object> par = new Dictionary<string, object>();
		par.Add("Id", Constants.currentScene);
		par.Add("Money", PlayerInfo.Get(PlayerInfo.Param.Money));
		par.Add("Premium", PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
		par.Add("Fuel", PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
		// Level start logs the lifetime total; the other events log targets destroyed in this
		// level.
		if(destroyedTotal) {
			par.Add("DestroyedTotal", PlayerInfo.Get(PlayerInfo.Param.DestroyedTotal));
		} else {
			par.Add("Destroyed", targetsDestroyedAtLevel);
		}
		foreach(KeyValuePair<string, object> item in GetAmmos()) {
			par.Add(item.Key, item.Value);
		}
		Analytics.LogEvent(name, par);
	}

	IEnumerator ShowMissionComplete(float time = 1) {
		yield return new WaitForSeconds(time);
		fightUI.ShowMissionComplete();
		MissionList.SetComplete(Constants.currentScene);
		TrackEvent("MissionComplete_" + SceneManager.GetActiveScene().name);
	}

	private IEnumerator ShowMissionFail() {
		yield return new WaitForSeconds(1);
		ShopWindow.instance.aads.Show(0f);
		fightUI.ShowMissionFail();
		TrackEvent("MissionFail_" + SceneManager.GetActiveScene().name);
	}

	public void MissionFail() {
		// Stopping the name-started coroutine first means a call made during the wait replaces the
		// pending one.
		StopCoroutine("ShowMissionFail");
		StartCoroutine("ShowMissionFail");
	}

	public void MissionComplete(bool forceImmediately = false) {
		// The guard makes completion run once: later calls, and calls when the mission was already
		// complete at Start, return here.
		if(isMissionComplete) {
			return;
		}
		isMissionComplete = true;
		missionController.LevelComplete();
		bonuses.Calculate();

		// forceImmediately shortens the delay before the complete screen from 1 s to 0.1 s.
		if(forceImmediately) {
			StopCoroutine(ShowMissionComplete(1));
			StartCoroutine(ShowMissionComplete(0.1f));
		} else {
			StopCoroutine(ShowMissionComplete(1));
			StartCoroutine(ShowMissionComplete(1));
		}
	}

	#region FUNCS
	public IDrone GetDrone() {
		return drone;
	}

	public List<EnemyController> GetEnemies() {
		return enemies;
	}

	public VechicleController[] GetVechicles() {
		return vechicles;
	}

	public BuildingController[] GetBuildings() {
		return buildings;
	}

	public bool IsTarget(GameObject go) {
		foreach(GameObject o in targets) {
			if(go == o) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each destroyed object lands in exactly one branch: listed targets first, then enemies, then
	/// anything else counted as a civilian.
	/// </summary>
	public void ObjectDied(IDestroyableEnemy v) {
		if(IsTarget(v.GetGameObject())) {
			PlayerInfo.Add(PlayerInfo.Param.DestroyedTotal, 1); // +1 target
			targetsDestroyedAtLevel++;
			bonuses.AddBonus(BonusesManager.MissionBonus.TARGETDESTROYED, v.GetPrice());
			SoundManager.Play("target_destroyed", loop: false, forcePlay: true);
			fightUI.SetMessage(Localizator.s("target_destroyed"));
			Invoke("HideUIMessage", 2);
		} else if(v.IsEnemy()) {
			bonuses.AddBonus(BonusesManager.MissionBonus.ENEMY, v.GetPrice());
		} else {
			// Civilians cost twice their price: a price of 100 adds -200 to the CIVILIANS bonus.
			bonuses.AddBonus(BonusesManager.MissionBonus.CIVILIANS, -v.GetPrice()*2); // *2 fine fot destroying civilians
        }
	}

	private void HideUIMessage() {
		fightUI.SetMessage(null);
	}

	public int GetLiveEnemiesCount() {
		int count = 0;
		foreach(EnemyController e in enemies) {
			// Destroyed Unity objects compare equal to null, so this counts only enemies still
			// alive in the scene.
			if(e != null) {
				count++;
			}
		}
		return count;
	}

	public void SetTargetsLabels() {
		// With no explicit targets, every enemy is labelled as a target; friends are labelled
		// separately with false.
		if(targets.Count > 0) {
			foreach(GameObject g in targets) {
				fightUI.AddLabel(g, true);
			}
		} else {
			foreach(EnemyController v in enemies) {
				fightUI.AddLabel(v.gameObject, true);
			}
		}

		if(friends.Count > 0) {
			foreach(GameObject g in friends) {
				fightUI.AddLabel(g, false);
			}
		}
	}

	#endregion

	#region RESOURCES
	private bool CheckTerrain() {
		bool ret = true;

		if(terrainCollider == null) {
			Debug.LogError("There are no terrain!");
			ret = false;
		}

		return ret;
	}

	private bool CheckMissionArea() {
		bool ret = true;

		if(gameAreaColliderController == null) {
			Debug.LogError("There are no level area in scene!");
			ret = false;
		} else {
			gameAreaColliderController.gameObject.layer = 14;
		}

		return ret;
	}

	private bool CheckMissionDrone() {
		bool ret = true;

		if(drone == null) {
			// Falls back from the assigned field to a scene search, then to the Drone/Drone
			// prefab; droneObject is then set from whichever drone was found.
			drone = FindObjectOfType<IDrone>();
			if(drone == null) {
				droneObject = Instantiate(Resources.Load("Drone/Drone") as GameObject);
				drone = droneObject.transform.GetOrAddComponent<IDrone>();

				if(droneObject == null) {
					Debug.LogError("There are no dron in scene!");
					ret = false;
				}
			}
		}
		droneObject = drone.gameObject;

		return ret;
	}

	private bool CheckCamera() {
		bool ret = true;

		if(droneCamera == null) {
			// Without an assigned camera, every camera in the scene is destroyed before the
			// Drone/DroneCamera prefab is instantiated, so the prefab's camera replaces them.
			Camera[] cams = FindObjectsOfType<Camera>();
			foreach(var item in cams) {
				Destroy(item.gameObject);
			}
			cameraObject = Instantiate(Resources.Load("Drone/DroneCamera") as GameObject);
			droneCamera = cameraObject.transform.GetOrAddComponent<IDroneCamera>();

			if(cameraObject == null) {
				Debug.LogError("There are no camera in scene!");
				ret = false;
			}
		}
		cameraObject = droneCamera.gameObject;

		return ret;
	}

	private bool CheckUI() {
		bool ret = true;

		if(fightUI == null) {
			// Same fallback order as the drone: assigned field, scene search, then the
			// Drone/FightUI prefab.
			fightUI = FindObjectOfType<IFightUI>();
			if(fightUI == null) { //create UI
				uiObject = Instantiate(Resources.Load("Drone/FightUI") as GameObject);
				fightUI = uiObject.transform.GetOrAddComponent<IFightUI>();

				if(uiObject == null) { // can't file UI
					Debug.LogError("There are no UI in scene!");
					ret = false;
				}
			}
		}
		uiObject = fightUI.gameObject;

		return ret;
	}

	/// <summary>
	/// Plays an explosion effect.
	/// </summary>
	/// <param name="explosion">Explosion.</param>
	/// <param name="pos">Position.</param>
	/// <param name="scale">Scale.</param>
	public void MakeExplosion(ExplosionManager.Explosion explosion, Vector3 pos, Vector3 scale) {
		explosions.Explode(explosion, pos, scale);
	}

	/// <summary>
	/// Applies damage to the drone.
	/// </summary>
	/// <param name="value">Value.</param>
	public void DroneHit(float value) {
		if(drone != null) {
			// MakeDamage returns the remaining health; only exactly 0 counts as death and triggers
			// DroneCrashed before the UI refresh.
			float droneHealth = drone.MakeDamage(value);

			if(droneHealth == 0) { // we are dead
				DroneCrashed(drone.GetPosition());
			}
			fightUI.UpdateUI();
		}
	}

	public void DroneCloudExplosion(bool inTarget = false) {
		if(GetDrone() != null) {
			if(inTarget) {
				// Inside a target the cloud spawns about 2 units ahead with ±1 jitter on x and z;
				// otherwise it spawns 5 units ahead with ±5 on x and z and ±2 on y.
				MakeExplosion(ExplosionManager.Explosion.Cloud, GetDrone().GetPosition() + new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f)) + GetDrone().transform.forward * 2, Vector3.one);
			} else {
				MakeExplosion(ExplosionManager.Explosion.Cloud, GetDrone().GetPosition() + new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-5f, 5f)) + GetDrone().transform.forward * 5, Vector3.one);
			}
		}
	}

	public void DroneCrashed(Vector3 pos) {
		if(drone != null) {
			SetFollowing(false);

			//remove drone
			droneObject.SetActive(false);
			// Clearing the reference makes later DroneHit and DroneCrashed calls do nothing.
			drone = null;

			MakeExplosion(ExplosionManager.Explosion.Big, pos, Vector3.one);

			// Only an ongoing mission fails here, so crashing after completion or after an earlier
			// failure does not start the fail screen again.
			if(missionController != null && missionController.CheckMission() == MissionResult.Ongoing) {
				missionController.LevelFail();
				MissionFail();
			}
		}
	}

	/// <summary>
	/// Turns camera following and controls on or off.
	/// </summary>
	/// <param name="follow">If set to <c>true</c> follow.</param>
	public void SetFollowing(bool follow) {
		// Camera following and player control are always switched together.
		if(!follow) {
			droneCamera.SetFollowing(false);
			fightUI.SetControlEnabled(false);
		} else {
			droneCamera.SetFollowing(true);
			fightUI.SetControlEnabled(true);
		}
	}

	/// <summary>
	/// Fires a bullet.
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="damage">Damage.</param>
	/// <param name="layer">Layer.</param>
	/// <param name="isExplosive">If set to <c>true</c> is explosive.</param>
	public void ShotBullet(Vector3 from, Vector3 direction, float damage, int layer = 9, bool isExplosive = false) {
		// Managers are created only once Start passes its resource checks, so calls made before
		// that are dropped.
		if(bullets == null) {
			return;// can be null if mission fail
		}
		bullets.Shot(from, direction, damage, layer, isExplosive);
	}

	public void ShotRocket(Vector3 from, Vector3 direction, float damage, int layer = 9) {
		if(rockets == null) {
			return;// can be null if mission fail
		}
		rockets.Shot(from, direction, damage, layer);
	}

	public void ShotRocket(Vector3 from, Transform targetGO, Vector3 direction, float damage, int layer = 9) {
		if(rockets == null) {
			return;// can be null if mission fail
		}
		rockets.Shot(from, targetGO, direction, damage, layer);
	}

	public void MakeBomb(Vector3 from) {
		if(bombs == null) {
			return;// can be null if mission fail
		}
		bombs.Shot(from);
	}

	public void MakeEMP(Vector3 from) {
		if(emps == null) {
			return;// can be null if mission fail
		}
		emps.Shot(from);
	}

	public void ShotMarker(Vector3 from, Vector3 direction) {
		if(markers == null) {
			return;// can be null if mission fail
		}
		markers.Shot(from, direction);
	}

	/// <summary>
	/// The plane is started through the marker manager, so it too is skipped when that manager is
	/// missing.
	/// </summary>
	public void StartPlane(Vector3 to, GameObject marker) {
		if(markers == null) {
			return;// can be null if mission fail
		}
		markers.StartPlane(to, marker);
	}

	#endregion
}
