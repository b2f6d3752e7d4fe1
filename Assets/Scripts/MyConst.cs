using UnityEngine;

/// <summary>
/// Shared helpers.
/// </summary>
public static class MyConst {
    /// <summary>
    /// 1 for sound on.
    /// </summary>
    public static int sound = 1;

    /// <summary>
    /// World units per screen pixel.
    /// </summary>
    public static float pY => 2f * Camera.main.orthographicSize / Screen.height;

    public static int SCR_H => Screen.height;

    /// <summary>
    /// The distance in x and y.
    /// </summary>
    public static float dist(Vector3 a, Vector3 b){
        float x = a.x - b.x, y = a.y - b.y;
        return (float)System.Math.Sqrt(x * x + y * y);
    }

    public static bool equal(Vector3 a, Vector3 b, float d){
        return dist(a, b) < d;
    }

    /// <summary>
    /// The pointer in world coordinates.
    /// </summary>
    public static Vector3 mousePos(){
        Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        v.z = 0f;
        return v;
    }
}
