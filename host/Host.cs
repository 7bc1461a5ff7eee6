// The engine's part, as the Unity player would do it: builds the scene that SceneManager loads
// ("Main" or a mission scene) with the game's components and the fields the inspector would wire,
// keeps a ShopWindow across scenes, runs frames and takes the player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
    /// <summary>
    /// Seconds of game time that each simulated frame advances.
    /// </summary>
    public const float Step = 0.02f;

    public static void Main(string[] args) {
        // The first argument names the starting scene, "Main" when none is given.
        Start(args.Length > 0 ? args[0] : "Main");
        Console.WriteLine("commands: wait SECONDS, click NAME, call Type.Method, show");
        string line;
        while ((line = Console.ReadLine()) != null) {
            try {
                Console.Write(Command(line));
            } catch (Exception e) {
                // A failing command is printed and reading goes on: "wait" with no number throws
                // on words[1] and ends up here.
                Console.WriteLine(e);
            }
        }
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    public static void Start(string scene) {
        // Set before the first load so that scene, and every scene the game loads later, gets its
        // objects built; assigning replaces any earlier handler.
        SceneManager.sceneLoaded = s => Build(s.name);
        // Made once here, not in Build, so loading another scene does not add a second one.
        new GameObject("shop").AddComponent<ShopWindow>();
        SceneManager.LoadScene(scene);
        Engine.Frame(Step);
        Engine.Frame(Step);
    }

    public static string Command(string line) {
        // Splits on single spaces, so doubled spaces make empty words: "click  x" looks for an
        // object named "".
        string[] words = line.Trim().Split(' ');
        switch (words[0]) {
            case "wait":
                // The bound is parsed again on each pass; "wait 0" runs no frame.
                for (float t = 0; t < float.Parse(words[1]); t += Step) Engine.Frame(Step);
                return "";
            case "click":
                // Only active objects are searched and the first name match wins; its Button may
                // sit on a child.
                Button button = Objects().FirstOrDefault(o => o.name == words[1])?.GetComponentInChildren<Button>();
                if (button == null) return "no button: " + words[1] + "\n";
                button.onClick.Invoke();
                break;
            case "call":
                string[] call = words[1].Split('.');
                // Inactive components count here, unlike for click; the first whose simple type
                // name matches is used.
                MonoBehaviour target = Engine.Roots().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)).FirstOrDefault(c => c.GetType().Name == call[0]);
                if (target == null) return "not in the scene: " + call[0] + "\n";
                Engine.Call(target, call[1]);
                break;
            case "show":
                StringBuilder shown = new StringBuilder();
                foreach (GameObject root in Engine.Roots()) Show(root.transform, "", shown);
                return shown.ToString();
            default:
                return "commands: wait SECONDS, click NAME, call Type.Method, show\n";
        }
        // Only click and call reach this single frame; wait has run its own frames and show
        // returns before it.
        Engine.Frame(Step);
        return "";
    }

    static IEnumerable<GameObject> Objects() {
        return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
    }

    static void Show(Transform t, string indent, StringBuilder shown) {
        // An inactive object hides its whole subtree, since its children are never visited.
        if (!t.gameObject.activeSelf) return;
        Text text = t.GetComponent<Text>();
        // The Text's content follows the name only when the Text is enabled and non-empty, as in
        // "GeneralText: Hello".
        shown.AppendLine(indent + t.name + (text != null && text.enabled && !string.IsNullOrEmpty(text.text) ? ": " + text.text : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ", shown);
    }

    static void Build(string scene) {
        if (scene == "Main") BuildMain();
        else BuildMission(scene);
    }

    static void BuildMain() {
        TutorController tutor = Make<TutorController>("tutor", null);
        new GameObject("bg").transform.SetParent(tutor.transform);
        WindowMainController main = Make<WindowMainController>("main_window", null);
        // Wire must run before the lines below, which use the fields it fills.
        Wire(main);
        // The object already holds the Text that Wire made, which AutoText types into.
        main.GeneralText.AddComponent<AutoText>();
        main.ButtonNext.AddComponent<Image>();
        // Renamed from its field name so that "click button_next" finds it.
        main.ButtonNext.name = "button_next";
        main.FloatWindow.SetActive(false);
        new GameObject("main_img").transform.SetParent(main.transform);
        new GameObject("main_left_bottom").transform.SetParent(main.transform);
        StageWeaponController weapons = Make<StageWeaponController>("weapon_stage", main.gameObject);
        new GameObject("weapon_inner").transform.SetParent(weapons.transform);
        Make<ScrollRect>("weapon_scroll", weapons.gameObject);
        weapons.gameObject.SetActive(false);
        GameController game = Make<GameController>("game", null);
        game.tutor = tutor;
        game.windows = new IWindow[] { main };
        // Indexed by Constants.Stage: only Weapon (1) has an object; GameController.Start skips
        // the nulls for Hangar and Mission.
        game.stages = new IWindow[] { null, weapons, null };
    }

    static void BuildMission(string scene) {
        // "Mission2" gives 1; a name outside missionScenes gives -1, which matches neither the
        // hint check nor the tutorial check.
        Constants.currentScene = Array.IndexOf(Constants.missionScenes, scene);
        WorldManager world = Make<WorldManager>("world", null);
        world.terrainCollider = Make<MeshCollider>("terrain", null);
        world.gameAreaColliderController = Make<GameAreaColliderController>("area", null);
        // A 1000-unit cube centred on the origin, with the start point at height 50 inside it.
        world.gameAreaColliderController.gameObject.AddComponent<BoxCollider>().size = new Vector3(1000, 1000, 1000);
        world.startPosition = new GameObject("start").transform;
        world.startPosition.position = new Vector3(0, 50, 0);
        world.missionZoneCollider = Make<MissionAreaCollider>("zone", null);
        world.mission = Mission.DestroyTargets;
        // Only this vehicle is a target; the enemy building is not, so the mission can be
        // completed with the building still standing.
        world.targets = new List<GameObject> { Destroyable<VechicleController>("target", true, 300, new Vector3(0, 50, 40)) };
        Destroyable<BuildingController>("enemy", true, 200, new Vector3(60, 0, 100));
        Destroyable<VechicleController>("civilian", false, 100, new Vector3(-60, 0, 100));
        // Destroying this friend fails the mission; the civilian above is in neither list.
        world.friends = new List<GameObject> { Destroyable<VechicleController>("friend", false, 100, new Vector3(0, 0, -60)) };
        world.needTargetHint = Constants.currentScene == 1;
        if (Constants.currentScene == 0) world.gameObject.AddComponent<MissionTutorial>();
    }

    static GameObject Destroyable<T>(string name, bool isEnemy, int price, Vector3 position) where T : IDestroyableEnemy {
        T destroyable = Make<T>(name, null);
        destroyable.isEnemy = isEnemy;
        destroyable.price = price;
        destroyable.transform.position = position;
        return destroyable.gameObject;
    }

    static T Make<T>(string name, GameObject parent) where T : Component {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        return g.AddComponent<T>();
    }

    /// <summary>A named child with a Text for each public object field still unwired, holding the field's component.</summary>
    static void Wire(Component component) {
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
            // A field that already holds a reference, or one of another type such as an array, is
            // left as it is.
            if (!(f.GetValue(component) is null) || (f.FieldType != typeof(GameObject) && !f.FieldType.IsSubclassOf(typeof(Component)))) continue;
            Text text = Make<Text>(f.Name, component.gameObject);
            if (f.FieldType == typeof(GameObject)) f.SetValue(component, text.gameObject);
            else if (f.FieldType == typeof(Text)) f.SetValue(component, text);
            else f.SetValue(component, text.gameObject.AddComponent(f.FieldType));
        }
    }
}
