// Stand-in for Unity's Resources and assets: a prefab is read once from Resources/<path>.prefab
// (a line an object, two spaces of indent a level: the name, then its component type names) and
// kept outside the scene; Sprite and AudioClip come back where a file <path>.* exists; TextAsset
// reads <path>.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Sprite : Object { }
public class AudioClip : Object { }
public class Font : Object { }
public class TextAsset : Object { public string text; }

public static class Resources {
    static Dictionary<string, Object> assets = new Dictionary<string, Object>();

    public static Object Load(string path) { return Load<Object>(path); }

    public static T Load<T>(string path) where T : Object {
        string key = typeof(T).Name + ":" + path;
        if (!assets.TryGetValue(key, out Object asset)) assets[key] = asset = Read(typeof(T), Path.Combine(AppContext.BaseDirectory, "Resources", path));
        return asset as T;
    }

    static Object Read(Type type, string file) {
        if (type == typeof(TextAsset)) return File.Exists(file + ".txt") ? new TextAsset { text = File.ReadAllText(file + ".txt") } : null;
        if (File.Exists(file + ".prefab")) return Prefab(File.ReadAllLines(file + ".prefab"));
        string dir = Path.GetDirectoryName(file);
        if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(file) + ".*").Length == 0) return null;
        Object asset = (Object)Activator.CreateInstance(type);
        asset.name = Path.GetFileName(file);
        return asset;
    }

    /// <summary>Builds the prefab's objects, then sets every public GameObject or component field
    /// still null to the object in the prefab named as the field (Unity's wired references).</summary>
    static GameObject Prefab(string[] lines) {
        List<Transform> levels = new List<Transform>();
        Engine.loadingAsset = true;
        foreach (string line in lines.Where(l => l.Trim().Length > 0)) {
            int depth = (line.Length - line.TrimStart().Length) / 2;
            string[] words = line.Trim().Split(' ');
            GameObject g = new GameObject(words[0]);
            foreach (string type in words.Skip(1)) g.AddComponent(FindType(type));
            if (depth > 0) g.transform.SetParent(levels[depth - 1]);
            levels.RemoveRange(depth, levels.Count - depth);
            levels.Add(g.transform);
        }
        Engine.loadingAsset = false;
        Component[] all = levels[0].GetComponentsInChildren<Component>(true);
        foreach (Component c in all) {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                if (!(f.GetValue(c) is null) || (f.FieldType != typeof(GameObject) && !f.FieldType.IsSubclassOf(typeof(Component)))) continue;
                Transform named = all.OfType<Transform>().FirstOrDefault(t => t.name == f.Name);
                if (named != null) f.SetValue(c, f.FieldType == typeof(GameObject) ? named.gameObject : named.gameObject.GetComponent(f.FieldType));
            }
        }
        return levels[0].gameObject;
    }

    static Type FindType(string name) {
        return AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
            .SelectMany(a => a.GetTypes()).First(t => t.Name == name && t.IsSubclassOf(typeof(Component)));
    }
}
}
