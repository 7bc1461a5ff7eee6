/*
 * Test helpers that reset the engine and prefs, start scenes through Host, and find objects and
 * their texts by name anywhere in the scene tree.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens a scene the way the host does, from empty state.</summary>
static class Scene {
    /// <summary>
    /// Removes every engine object and all PlayerPrefs.
    /// </summary>
    public static void Clear() {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
    }

    public static void Open(string scene) {
        Clear();
        Host.Start(scene);
    }

    public static GameObject Find(string name) {
        // Searches inactive objects too and returns the first match in root order, or null.
        return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).FirstOrDefault(t => t.name == name)?.gameObject;
    }

    public static string Text(string name, string child = null) {
        GameObject found = child == null ? Find(name) : SFun.getChildGameObject(Find(name), child);
        // Throws NullReferenceException when no object is found.
        return found.GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Bought(string cell) {
        // A cell counts as bought when its buy child is inactive.
        return !SFun.getChildGameObject(Find(cell), "weapon_cell_buy").activeSelf;
    }
}
