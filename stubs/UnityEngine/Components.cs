// Stand-in for the Unity engine: the components the game's scripts use, holding their values only.
namespace UnityEngine {

public class Material {
    public Vector2 mainTextureScale = new Vector2(1f, 1f);
}

public class Renderer : Component {
    public int sortingOrder;
    public Material material = new Material();
}

public class SpriteRenderer : Renderer {
    public Color color = Color.white;
}

public class MeshRenderer : Renderer {
}

public class TextMesh : Component {
    public string text = "";
    public Color color = Color.white;
}

public class Rigidbody2D : Component {
    public Vector2 velocity;
    public float gravityScale = 1f;
}

public class AudioClip {
    public string name;
}

/// <summary>Plays nothing aloud: it only knows what it is playing.</summary>
public class AudioSource : Component {
    public AudioClip clip;
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

/// <summary>An orthographic camera looking at its object's position.</summary>
public class Camera : Component {
    public static Camera main;
    public float orthographicSize = 5f;

    public Camera() {
        main = this;
    }

    private float unitsPerPixel => 2f * orthographicSize / Screen.height;

    public Vector3 ScreenToWorldPoint(Vector3 p) {
        Vector3 c = transform.position;
        return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, p.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 p) {
        Vector3 c = transform.position;
        return new Vector3(Screen.width / 2f + (p.x - c.x) / unitsPerPixel, Screen.height / 2f + (p.y - c.y) / unitsPerPixel, p.z);
    }
}
}
