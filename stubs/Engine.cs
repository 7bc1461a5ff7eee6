// Stand-in for Unity's player loop: the host calls Engine.Frame(dt) once a frame; it starts new
// components, calls Update, resumes coroutines and Invokes that are due, then does the
// end-of-frame destroys and the scene load. Instantiate's deep copy lives here too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine {

public static class Engine {
    internal class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public float wait; public int frame; }
    internal class Timer { public float time; public Component owner; public Action action; }

    /// <summary>Components of the scene, in the order they were created.</summary>
    internal static List<Component> live = new List<Component>();
    internal static List<Routine> routines = new List<Routine>();
    internal static List<Timer> timers = new List<Timer>();
    internal static List<Object> destroyQueue = new List<Object>();
    internal static bool loadingAsset;
    internal static string pendingScene;
    static int frame;

    /// <summary>The root objects of the scene.</summary>
    public static GameObject[] Roots() {
        return live.OfType<Transform>().Where(t => t.parent is null && !t.destroyed).Select(t => t.gameObject).ToArray();
    }

    /// <summary>Calls a method without parameters by name, private ones and those of base classes too.</summary>
    public static object Call(object target, string method) {
        for (Type t = target.GetType(); t != null; t = t.BaseType) {
            MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null) continue;
            try {
                return m.Invoke(m.IsStatic ? null : target, null);
            } catch (TargetInvocationException e) {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
        return null;
    }

    internal static void Wake(GameObject g) {
        foreach (Component c in g.GetComponentsInChildren<Component>(false)) {
            if (!c.awoken && c.gameObject.activeInHierarchy && !c.destroyed) {
                c.awoken = true;
                Call(c, "Awake");
            }
        }
    }

    internal static void Run(Routine r) {
        routines.Add(r);
        Step(r);
    }

    static void Step(Routine r) {
        r.frame = frame;
        if (r.body.MoveNext()) {
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
        } else {
            routines.Remove(r);
        }
    }

    /// <summary>A copy of a prefab or scene object: every field copied, references inside the copied tree pointed at the copies.</summary>
    internal static GameObject Clone(GameObject original) {
        // Every instance field is copied, private ones too, and any object outside the tree that
        // isn't a list is shared with the original. Unity copies only serialized fields, so
        // private unserialized ones get their initial values and serializable class fields get
        // separate copies.
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        Transform[] tree = original.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in tree) {
            map[t.gameObject] = (Object)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            foreach (Component c in t.gameObject.components) map[c] = (Object)RuntimeHelpers.GetUninitializedObject(c.GetType());
        }
        foreach (KeyValuePair<Object, Object> pair in map) {
            for (Type t = pair.Key.GetType(); t != null; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
                }
            }
        }
        GameObject copy = (GameObject)map[original];
        copy.transform.parent = null;
        foreach (Transform t in tree) {
            GameObject g = (GameObject)map[t.gameObject];
            g.inScene = true;
            g.keep = false;
            foreach (Component c in g.components) {
                c.awoken = c.started = false;
                live.Add(c);
            }
        }
        Wake(copy);
        return copy;
    }

    static object Copy(object value, Dictionary<Object, Object> map) {
        if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
        if (value is Events.UnityEvent e) return new Events.UnityEvent(e);
        if (value is IList list) {
            IList copy = value is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++) {
                if (value is Array) copy[i] = Copy(list[i], map);
                else copy.Add(Copy(list[i], map));
            }
            return copy;
        }
        return value;
    }

    static bool Runs(Component c) {
        return c is MonoBehaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy;
    }

    /// <summary>One frame of dt seconds (scaled by Time.timeScale).</summary>
    public static void Frame(float dt) {
        frame++;
        Time.deltaTime = dt * Time.timeScale;
        Time.time += Time.deltaTime;
        for (int i = 0; i < live.Count; i++) {
            if (!live[i].started && Runs(live[i])) {
                live[i].started = true;
                Call(live[i], "Start");
            }
        }
        foreach (Component c in live.ToArray()) {
            if (c.started && Runs(c)) Call(c, "Update");
        }
        foreach (Routine r in routines.ToArray()) {
            if (!routines.Contains(r) || r.frame == frame) continue;
            if (r.owner == null || !r.owner.gameObject.activeInHierarchy) {
                routines.Remove(r);
                continue;
            }
            r.wait -= Time.deltaTime;
            if (r.wait <= 0.0001f) Step(r);
        }
        foreach (Timer t in timers.ToArray()) {
            t.time -= Time.deltaTime;
            if (t.time > 0.0001f) continue;
            timers.Remove(t);
            if (t.owner is null || !t.owner.destroyed) t.action();
        }
        while (destroyQueue.Count > 0) {
            Object o = destroyQueue[0];
            destroyQueue.RemoveAt(0);
            Kill(o);
        }
        if (pendingScene != null) {
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject g in Roots()) {
                if (!g.keep) Kill(g);
            }
            SceneManager.active = scene;
            SceneManager.sceneLoaded?.Invoke(new Scene { name = scene });
        }
    }

    static void Kill(Object o) {
        if (o.destroyed) return;
        if (o is GameObject g) {
            foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in g.components) End(c);
            g.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
        } else {
            Component c = (Component)o;
            End(c);
            c.gameObject.components.Remove(c);
        }
    }

    static void End(Component c) {
        if (c.awoken) Call(c, "OnDestroy");
        c.destroyed = true;
        live.Remove(c);
    }

    /// <summary>Empties the scene, the coroutines and the timers, and sets time back.</summary>
    public static void Clear() {
        foreach (Component c in live) c.destroyed = c.gameObject.destroyed = true;
        live.Clear();
        routines.Clear();
        timers.Clear();
        destroyQueue.Clear();
        pendingScene = null;
        Time.timeScale = 1;
        Time.time = 0;
    }
}
}
