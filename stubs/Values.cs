// Stand-in for Unity's value types and small static services: Vector2/3, Quaternion (kept as
// Euler angles), Color, Bounds, Mathf, Random, Time, Debug (to the console) and PlayerPrefs (in memory).
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 one { get { return new Vector2(1, 1); } }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
    /// <summary>
    /// Only an exact zero length gives zero here; Unity also returns zero for lengths below 1e-5.
    /// </summary>
    public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }
    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
}

public struct Quaternion {
    public Vector3 eulerAngles;
}

public struct Color {
    public float r, g, b, a;
}

public struct Bounds {
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    public bool Contains(Vector3 p) {
        return Math.Abs(p.x - center.x) <= size.x / 2 && Math.Abs(p.y - center.y) <= size.y / 2 && Math.Abs(p.z - center.z) <= size.z / 2;
    }
}

public static class Mathf {
    public const float Deg2Rad = (float)Math.PI / 180f;
    public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    public static float Min(float a, float b) { return Math.Min(a, b); }
}

public static class Random {
    static System.Random random = new System.Random();
    public static int Range(int min, int max) { return random.Next(min, max); }
    /// <summary>
    /// Here max itself never comes back; Unity's float Range can return max.
    /// </summary>
    public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}

public static class Time {
    public static float deltaTime, time, timeScale = 1;
}

public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
}

public static class PlayerPrefs {
    static Dictionary<string, object> values = new Dictionary<string, object>();
    public static bool HasKey(string key) { return values.ContainsKey(key); }
    public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
    public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
    public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static void SetFloat(string key, float value) { values[key] = value; }
    public static void SetString(string key, string value) { values[key] = value; }
    public static void DeleteAll() { values.Clear(); }
}
}
