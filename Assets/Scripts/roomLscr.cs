using UnityEngine;

/// <summary>
/// The next level, with its rooms.
/// </summary>
public class roomLscr : MonoBehaviour {
    public static roomLscr instance;
    public GameObject[] rooms;

    void Awake(){
        instance = this;
    }
}
