// The start: the game runs in Unity, which is not here, so this does Unity's part and no more. It
// builds the scene, loads it, and turns typed commands into the input, messages and time that Unity
// and the phone would give, printing what changed after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// All state here is static and GameObject.all is never cleared, so one process builds and runs one
/// scene.
/// </summary>
static class Program {
    /// <summary>
    /// The scene: an object a line, with its place, "-" when it is off at load, and its components.
    /// </summary>
    const string Scene = @"
room 0 0 roomScr AudioSource
ui 0 0 RoomUI
b_change 0 0 -
b_restart 0 0 -
fade 0 0 - SpriteRenderer
player -30 0 PlayerScr Rigidbody2D SpriteRenderer
girl 0 0 - girlScr Rigidbody2D SpriteRenderer
key -28 0 superKeyScr Rigidbody2D
camera 0 0 Camera roomCamera
bridge 0 0 UnityBridge
sky 0 0 moonAndSun
wall 0 0 MeshRenderer TextureScaler
floor0 0 0
room4 0 0 room4scr
platf -20 3
black 0 0 - SpriteRenderer
blackGrad 0 0 SpriteRenderer
text4 -20 8 TextMesh MeshRenderer
button -3 0 gameButtonScr
plat2 -3.05 0
touch 0 0 isTouch
door2 26 0 roomDoor
door2closed 26 0
not 24 3 -
plat3 40 10
tm2 40 12 TextMesh MeshRenderer
btn2 42 11 gameButtonScr
room5 0 0 room5scr AudioSource
text5 0 4 TextMesh MeshRenderer
fire 0 -3 -
home 12 0 -
fire1 5 -3 -
fire2 10 -3
rain 10 3 -
nofire 10 -3 -
sunset 0 5 SpriteRenderer
pot 8 -3 gorshokScr
pot1 8 -2 -
pot2 8 -2 -
pot3 8 -2 -
pot4 8 -2 -
portalOpen 12 0 AudioSource
house 0 0 - roomHscr
vDay 0 0 -
vNight 0 0 -
h0 0 0
h2 48 0 -
h3 63 0 -
h4 92 0 -
h5 114 0 -
h6 134 0 -
keyOn23 70 0
girlImage 4 -2
text20 4 2 -
text21 4 1 -
text1 0 2 TextMesh MeshRenderer
text2 20 -4 TextMesh MeshRenderer
sCls 0 0 AudioSource
sOpn 0 0 AudioSource
level2 0 0 - roomLscr
level2room 0 0 -";

    /// <summary>
    /// Fields wired to an object of another name; all others are wired to the object named as the field.
    /// </summary>
    static readonly Dictionary<string, string> Renamed = new Dictionary<string, string> {
        ["room4scr.text"] = "text4", ["room4scr.isTouch"] = "touch", ["room5scr.text"] = "text5",
        ["room5scr.gorshok"] = "pot", ["roomDoor.closedPart"] = "door2closed",
    };

    /// <summary>
    /// Print reads these keys with int.MinValue as the default, so a key never set is left out of
    /// the saved line while one set to 0 shows as 0.
    /// </summary>
    static readonly string[] Saved = { "progress", "isLight", "fire", "year" };
    static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// The last line printed for each name. A name not yet here yields null, which differs from any
    /// state, so the first Print lists every object.
    /// </summary>
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    static void Main(string[] args) {
        foreach (string a in args) {
            // Each argument is key=value with an integer value, as in progress=6. One without '='
            // or with a non-integer value throws here, before anything is built.
            string[] kv = a.Split('=');
            PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
        }
        // Saved values must be in place before Load, since roomScr's Awake reads progress while
        // Load runs.
        Build();
        Engine.Load();
        Print();
        for (string line; (line = Console.ReadLine()) != null;) {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) {
                continue;
            }
            Console.WriteLine("> " + line);
            try {
                Do(w);
            } catch (Exception e) {
                // Reflection's Invoke wraps a script's exception, so the inner message is printed.
                // The loop goes on, and Print still shows whatever changed before the throw.
                Console.WriteLine((e.InnerException ?? e).Message);
            }
            Print();
        }
    }

    static void Build() {
        Assembly game = typeof(roomScr).Assembly, engine = typeof(GameObject).Assembly;
        // Each line gives name, x and y, then components in order. A "-" turns the object off
        // before Load, so its scripts get no Awake until something turns it on.
        foreach (string line in Scene.Trim().Split('\n')) {
            string[] w = line.Trim().Split(' ');
            var g = new GameObject(w[0]);
            objects[w[0]] = g;
            g.transform.position = new Vector3(Number(w[1]), Number(w[2]), 0f);
            foreach (string c in w.Skip(3)) {
                if (c == "-") {
                    g.SetActive(false);
                } else {
                    // Names are looked up in the game's assembly first and then as UnityEngine
                    // types. Component order matters, as GetComponent returns the first match.
                    g.AddComponent(game.GetType(c) ?? engine.GetType("UnityEngine." + c));
                }
            }
        }
        // Wires each public instance field by name: a GameObject field gets the object of that
        // name, a component field gets that object's first component of its type, or null if it
        // has none. RoomUI.fade gets the fade object, and roomDoor.closedPart gets door2closed
        // through Renamed. PlayerScr.rb has no object of its name and is left for Awake.
        foreach (var s in GameObject.all.SelectMany(g => g.GetComponents<MonoBehaviour>())) {
            foreach (var f in s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                string name = Renamed.GetValueOrDefault(s.GetType().Name + "." + f.Name, f.Name);
                // o is null when the name is unknown, which the next branch relies on. Arrays and
                // static fields are never wired, so they are set by hand below.
                if (objects.TryGetValue(name, out var o) && f.FieldType == typeof(GameObject)) {
                    f.SetValue(s, o);
                } else if (o != null && typeof(Component).IsAssignableFrom(f.FieldType)) {
                    f.SetValue(s, o.GetComponent(f.FieldType));
                }
            }
        }
        var room = Get<roomScr>("room");
        // Index order matters: roomScr.Start turns on floors[3], the house, and floors[4], level2.
        room.floors = Objects("floor0 room4 room5 house level2");
        room.channels = new[] { Get<AudioSource>("room") };
        // There are ten clips named sound0 to sound9, so playSound(n) takes n from 0 to 9 and
        // shows as playing soundN.
        room.clips = Enumerable.Range(0, 10).Select(i => new AudioClip { name = "sound" + i }).ToArray();
        Get<roomLscr>("level2").rooms = Objects("level2room");
        Get<gorshokScr>("pot").stages = Objects("pot1 pot2 pot3 pot4");
        Get<room5scr>("room5").fireXY = new Vector2(-3f, -1f);
        Get<SpriteRenderer>("fade").color = Color.black;
        Obj("camera").transform.position = new Vector3(0f, 0f, -10f);
        Obj("wall").transform.localScale = new Vector3(4f, 2f, 1f);
    }

    static void Do(string[] w) {
        switch (w[0]) {
            case "frames":
                for (int i = int.Parse(w[1]); i > 0; i--) {
                    Engine.Frame();
                }
                break;
            case "put":
                Transform t = Obj(w[1]).transform;
                t.position = new Vector3(Number(w[2]), Number(w[3]), t.position.z);
                break;
            case "mouse":
                // The camera sits at (0, 0) with orthographicSize 5 on a 1280-pixel height, so one
                // pixel is 10 / 1280 = 0.0078125 units. mouse 1 0 therefore gives (360 + 128, 640)
                // = (488, 640).
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), Number(w[2]), 0f));
                break;
            case "up":
                // Only sets the flag read by GetMouseButtonUp. Frame clears it at its end, so it
                // lasts exactly one frame.
                Engine.Release();
                break;
            case "press":
                Engine.Send(Obj(w[1]), "OnMouseDown");
                break;
            case "release":
                Engine.Send(Obj(w[1]), "OnMouseUp");
                break;
            case "focus":
                foreach (var g in GameObject.all.ToArray()) {
                    // Every active object hears it. The text True or False is turned into the
                    // handler's bool by the argument conversion.
                    Engine.Send(g, "OnApplicationFocus", (w[1] == "1").ToString());
                }
                break;
            case "call":
                // Only public methods whose parameter count matches the remaining words are
                // called. Each word is converted to its parameter's type, so call bridge setLight
                // 200 passes the text 200.
                if (!Engine.Call(Obj(w[1]), w[2], w.Skip(3).ToArray())) {
                    Console.WriteLine($"unknown method: {w[1]} {w[2]}");
                }
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// One line for each object whose state changed, then the game's state and the saved values if they did.
    /// </summary>
    static void Print() {
        var lines = GameObject.all.Select(g => (g.name, State(g))).Append(("game",
            $"progress={roomScr.progress} block={RoomUI.block} block_r={RoomUI.block_r} isBoy={roomScr.instance.isBoy} inHome={roomScr.inHome}"))
            .Append(("saved", string.Join(" ", Saved.Where(k => PlayerPrefs.GetInt(k, int.MinValue) != int.MinValue).Select(k => k + "=" + PlayerPrefs.GetInt(k)))));
        foreach (var (name, state) in lines) {
            if (shown.GetValueOrDefault(name) != state) {
                shown[name] = state;
                Console.WriteLine($"{name}: {state}");
            }
        }
    }

    static string State(GameObject g) {
        string s = (g.activeSelf ? "on " : "off ") + Point(g.transform.position.x, g.transform.position.y);
        var tm = g.GetComponent<TextMesh>();
        if (tm != null) {
            s += $" text \"{tm.text}\" {Rgba(tm.color)}";
        }
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sr) {
            s += " sprite " + Rgba(sr.color);
        }
        if (g.GetComponent<Renderer>() is Renderer r) {
            s += $" order {r.sortingOrder}";
        }
        // GetComponent returns the first Renderer, so tiling shows only when that Renderer is a
        // MeshRenderer on an object without text.
        if (g.GetComponent<Renderer>() is MeshRenderer m && tm == null) {
            s += " tiling " + Point(m.material.mainTextureScale.x, m.material.mainTextureScale.y);
        }
        if (g.GetComponent<Rigidbody2D>() is Rigidbody2D rb) {
            s += $" velocity {Point(rb.velocity.x, rb.velocity.y)} gravity {Format(rb.gravityScale)}";
        }
        if (g.GetComponent<AudioSource>() is AudioSource a && a.isPlaying) {
            s += (" playing " + a.clip?.name).TrimEnd();
        }
        return s;
    }

    static GameObject Obj(string name) =>
        objects.TryGetValue(name, out var g) ? g : throw new ArgumentException("unknown object: " + name);
    static T Get<T>(string name) => Obj(name).GetComponent<T>();
    static GameObject[] Objects(string names) => names.Split(' ').Select(Obj).ToArray();
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static string Format(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);
    static string Point(float x, float y) => $"({Format(x)}, {Format(y)})";
    static string Rgba(Color c) => $"rgba({Format(c.r)}, {Format(c.g)}, {Format(c.b)}, {Format(c.a)})";
}
