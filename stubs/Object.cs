// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a scene of objects with Unity's "fake null", Awake/Start/Update/OnDestroy found by name,
// coroutines, Invoke and end-of-frame destroys. No rendering, physics or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine {

public class Object {
    string objectName;
    internal bool destroyed;

    public virtual string name { get => objectName; set => objectName = value; }

    /// <summary>A destroyed object equals null, as in Unity.</summary>
    public static bool operator ==(Object a, Object b) {
        return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    /// <summary>
    /// Here a destroyed object's Equals(null) is false; in Unity it is true, as with ==.
    /// </summary>
    public override bool Equals(object o) { return ReferenceEquals(this, o); }
    public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

    public static void Destroy(Object obj, float t = 0) {
        if (t <= 0) Engine.destroyQueue.Add(obj);
        else Engine.timers.Add(new Engine.Timer { time = t, action = () => Engine.destroyQueue.Add(obj) });
    }

    /// <summary>
    /// The original is cast to GameObject, so passing a component throws here; Unity clones that
    /// component's object and returns the copied component.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object {
        return (T)(Object)Engine.Clone((GameObject)(Object)original);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
        GameObject copy = Engine.Clone((GameObject)(Object)original);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return (T)(Object)copy;
    }

    public static T FindObjectOfType<T>() where T : Object {
        return FindObjectsOfType<T>().FirstOrDefault();
    }

    public static T[] FindObjectsOfType<T>() where T : Object {
        return Engine.live.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).OfType<T>().ToArray();
    }

    public static void DontDestroyOnLoad(Object target) {
        (target as GameObject ?? ((Component)target).gameObject).keep = true;
    }
}

public class GameObject : Object {
    internal List<Component> components = new List<Component>();
    internal bool inScene, keep;
    public int layer;
    public bool activeSelf = true;

    public GameObject(string name = "New Game Object") {
        this.name = name;
        // Every object gets a RectTransform here; Unity gives a plain Transform to objects that
        // aren't UI.
        components.Add(new RectTransform { gameObject = this });
        if (!Engine.loadingAsset) {
            inScene = true;
            Engine.live.Add(transform);
        }
    }

    public Transform transform { get { return (Transform)components[0]; } }
    public GameObject gameObject { get { return this; } }

    public bool activeInHierarchy {
        get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>
    /// Turning an object on only sends Awake to components not yet awoken; Unity also sends
    /// OnEnable, and OnDisable when turning it off.
    /// </summary>
    public void SetActive(bool value) {
        activeSelf = value;
        if (value && inScene) Engine.Wake(this);
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public Component AddComponent(Type type) {
        Component c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        if (inScene) {
            Engine.live.Add(c);
            if (activeInHierarchy) Engine.Wake(this);
        }
        return c;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
    public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
        List<T> found = new List<T>();
        Collect(this, found, includeInactive);
        return found.ToArray();
    }

    static void Collect<T>(GameObject g, List<T> found, bool includeInactive) {
        if (!includeInactive && !g.activeSelf) return;
        found.AddRange(g.components.OfType<T>());
        foreach (Transform child in g.transform.children.ToArray()) Collect(child.gameObject, found, includeInactive);
    }
}

public class Component : Object {
    public GameObject gameObject;
    internal bool awoken, started;

    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    public void StartCoroutine(IEnumerator routine) { Engine.Run(new Engine.Routine { owner = this, body = routine }); }

    public void StartCoroutine(string methodName) {
        Engine.Run(new Engine.Routine { owner = this, body = (IEnumerator)Engine.Call(this, methodName), name = methodName });
    }

    public void StopCoroutine(IEnumerator routine) { Engine.routines.RemoveAll(r => r.body == routine); }
    public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

    public void Invoke(string methodName, float time) {
        Engine.timers.Add(new Engine.Timer { time = time, owner = this, action = () => Engine.Call(this, methodName) });
    }
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
}
