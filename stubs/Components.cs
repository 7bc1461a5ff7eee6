// Stand-in for Unity's built-in components, with only the members the game uses: no rendering,
// physics or audio output.
using System.Collections.Generic;

namespace UnityEngine {

public class Camera : Behaviour { }
public class MeshCollider : Component { }

public class BoxCollider : Component {
    public Vector3 size = Vector3.one;
    /// <summary>
    /// Unlike Unity, this ignores scale, rotation and the collider's center.
    /// </summary>
    public Bounds bounds { get { return new Bounds(transform.position, size); } }
}

public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool loop;
    public float volume = 1;
    /// <summary>
    /// Unlike Unity, Play gives no sound here.
    /// </summary>
    public void Play() { }
}

public class CanvasGroup : Component {
    public float alpha = 1;
}
}

namespace UnityEngine.Events {

public class UnityEvent {
    List<System.Action> calls = new List<System.Action>();
    public UnityEvent() { }
    internal UnityEvent(UnityEvent other) { calls.AddRange(other.calls); }
    public void AddListener(System.Action call) { calls.Add(call); }
    public void Invoke() { foreach (System.Action call in calls.ToArray()) call(); }
}
}

namespace UnityEngine.UI {

public class Text : Behaviour {
    public string text = "";
    public Color color;
    public int fontSize;
    public Font font;
}

public class Image : Behaviour { public Sprite sprite; }
public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
public class ScrollRect : Behaviour { public float verticalNormalizedPosition; }
public class Slider : Behaviour { public float value; }
public class Toggle : Behaviour { public bool isOn; }
}
