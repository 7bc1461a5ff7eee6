// Stand-in for Unity's Transform and RectTransform: place, turn, scale and the parent/child tree.
// Positions are kept as given (no parent-relative maths).
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component {
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localScale = Vector3.one;

    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }

    public Vector3 forward {
        get {
            float x = eulerAngles.x * Mathf.Deg2Rad, y = eulerAngles.y * Mathf.Deg2Rad;
            return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
        }
    }

    public Transform parent { get { return parentTransform; } set { SetParent(value); } }
    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }

    public void SetParent(Transform p) {
        parentTransform?.children.Remove(this);
        parentTransform = p;
        p?.children.Add(this);
    }

    /// <summary>
    /// A root object gets 0 here and SetSiblingIndex throws on it, while Unity uses the object's
    /// place among the scene roots.
    /// </summary>
    public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

    public void SetSiblingIndex(int index) {
        parentTransform.children.Remove(this);
        parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
    }

    public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
}

public class RectTransform : Transform {
    public Vector2 sizeDelta;
    public Vector2 anchoredPosition;
}
}
