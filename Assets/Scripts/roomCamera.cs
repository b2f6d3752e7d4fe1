/*
 * Registers itself as the shared camera in Awake, and Set moves it in x and y while keeping its
 * depth z.
 */
using UnityEngine;

/// <summary>
/// The camera's object.
/// </summary>
public class roomCamera : MonoBehaviour {
    public static roomCamera instance;

    void Awake(){
        instance = this;
    }

    public void Set(float x, float y){
        transform.position = new Vector3(x, y, transform.position.z);
    }
}
