// Stand-in for the Unity engine: objects, components and the loop that runs the scripts on them.
// No rendering, no sound output, no physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class GameObject {
    /// <summary>Every object in the order it was made, as the loop visits them.</summary>
    public static readonly List<GameObject> all = new List<GameObject>();
    public string name;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();
    internal bool awake;
    private bool on = true;

    public GameObject(string name) {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public bool activeSelf => on;
    public bool active => on;

    public void SetActive(bool value) {
        bool was = on;
        on = value;
        if (value && !was && Engine.loaded) {
            Engine.Enable(this);
        }
    }

    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

    public Component AddComponent(Type type) {
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        return c;
    }
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
}

public class Component {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

/// <summary>Where an object stands. There are no parents, so local is world.</summary>
public class Transform : Component {
    public Vector3 position;
    public Vector3 localPosition { get => position; set => position = value; }
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
}

public class MonoBehaviour : Component {
    public void Invoke(string methodName, float time) {
        Engine.invokes.Add((Time.frame + (int)Math.Round(time / Engine.FrameTime), this, methodName));
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute {
}

/// <summary>
/// The loop as Unity runs it: loading, activation, frames, Invoke and messages. The start drives it.
/// </summary>
public static class Engine {
    public const float FrameTime = 0.02f;
    internal static bool loaded;
    internal static readonly List<(int frame, MonoBehaviour script, string method)> invokes = new List<(int, MonoBehaviour, string)>();
    private static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();

    /// <summary>Awake then OnEnable on the scripts of each active object, then Start and Main.</summary>
    public static void Load() {
        loaded = true;
        foreach (var g in GameObject.all.ToArray()) {
            if (g.activeSelf && !g.awake) {
                Enable(g);
            }
        }
        RunStarts();
    }

    internal static void Enable(GameObject g) {
        foreach (var s in g.GetComponents<MonoBehaviour>()) {
            if (!g.awake) {
                starting.Add(s);
                Call(s, "Awake", false);
            }
            Call(s, "OnEnable", false);
        }
        g.awake = true;
    }

    private static void RunStarts() {
        for (var s = starting.Find(Ready); s != null; s = starting.Find(Ready)) {
            starting.Remove(s);
            Call(s, "Start", false);
            Call(s, "Main", false);
        }
    }

    private static bool Ready(MonoBehaviour s) => s.gameObject.activeSelf;

    public static void Frame() {
        Time.frame++;
        Time.time = Time.frame * FrameTime;
        RunStarts();
        foreach (var g in GameObject.all.ToArray()) {
            foreach (var s in g.GetComponents<MonoBehaviour>()) {
                if (g.activeSelf && !starting.Contains(s)) {
                    Call(s, "Update", false);
                }
            }
        }
        for (int i = invokes.FindIndex(Due); i >= 0; i = invokes.FindIndex(Due)) {
            var due = invokes[i];
            invokes.RemoveAt(i);
            Call(due.script, due.method, false);
        }
        Input.up = false;
    }

    private static bool Due((int frame, MonoBehaviour, string) v) => v.frame <= Time.frame;

    /// <summary>The finger lifted: seen by the next frame.</summary>
    public static void Release() {
        Input.up = true;
    }

    /// <summary>A message by name, public or private, to the scripts of an active object.</summary>
    public static void Send(GameObject g, string message, params string[] args) {
        foreach (var s in g.GetComponents<MonoBehaviour>()) {
            if (g.activeSelf) {
                Call(s, message, false, args);
            }
        }
    }

    /// <summary>A public method of the object's scripts, as a button or a phone plug-in calls it; false when none has it.</summary>
    public static bool Call(GameObject g, string method, params string[] args) {
        bool found = false;
        foreach (var s in g.GetComponents<MonoBehaviour>()) {
            found |= Call(s, method, true, args);
        }
        return found;
    }

    /// <summary>
    /// Calls the method of that name and number of arguments, the arguments turned from text to its
    /// parameters' types; false when the script has none.
    /// </summary>
    private static bool Call(MonoBehaviour s, string method, bool publicOnly, params string[] args) {
        var flags = BindingFlags.Instance | BindingFlags.Public | (publicOnly ? 0 : BindingFlags.NonPublic);
        var m = s.GetType().GetMethods(flags).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null) {
            return false;
        }
        var p = m.GetParameters();
        m.Invoke(s, args.Select((a, i) => Convert.ChangeType(a, p[i].ParameterType, CultureInfo.InvariantCulture)).ToArray());
        return true;
    }
}
}
