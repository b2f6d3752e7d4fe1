// Stand-in for the Unity engine: the value types and the static services the game's scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) {
        this.x = x;
        this.y = y;
    }
    public static Vector2 zero => new Vector2(0f, 0f);
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    /// <summary>Moves current towards target by at most maxDistanceDelta; lands exactly on target once within reach.</summary>
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
        float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
        float d = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        if (d <= maxDistanceDelta || d == 0f) {
            return target;
        }
        float k = maxDistanceDelta / d;
        return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
    }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
    public static Color white => new Color(1f, 1f, 1f, 1f);
    public static Color black => new Color(0f, 0f, 0f, 1f);
}

public static class Mathf {
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
}

/// <summary>Saved values, kept in memory.</summary>
public static class PlayerPrefs {
    private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
    public static void SetInt(string key, int value) => values[key] = value;
}

/// <summary>Game time: the loop moves it on by a fixed 0.02 s a frame.</summary>
public static class Time {
    internal static int frame;
    public static float time;
    public static float deltaTime = Engine.FrameTime;
}

public static class Input {
    internal static bool up;
    public static Vector3 mousePosition;
    public static bool GetMouseButtonUp(int button) => button == 0 && up;
}

public static class Screen {
    public static int width = 720, height = 1280;
}
}
