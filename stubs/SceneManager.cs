// Stand-in for Unity's SceneManager: a load is done at the end of the frame (Engine.Frame), which
// destroys every object not kept by DontDestroyOnLoad and then raises sceneLoaded so that the host
// builds the new scene.
using System;

namespace UnityEngine.SceneManagement {

public struct Scene {
    public string name;
}

public static class SceneManager {
    internal static string active = "";
    public static Action<Scene> sceneLoaded;

    public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    public static Scene GetActiveScene() { return new Scene { name = active }; }
}
}
