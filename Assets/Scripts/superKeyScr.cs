/*
 * Publishes itself and its cached Transform in Awake, so PlayerScr can find the key.
 */
using UnityEngine;

/// <summary>
/// The key.
/// </summary>
public class superKeyScr : MonoBehaviour {
    public static superKeyScr instance;
    public Transform tr;

    void Awake(){
        instance = this;
        tr = transform;
    }
}
