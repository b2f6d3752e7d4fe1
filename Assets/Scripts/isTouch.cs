using UnityEngine;

/// <summary>
/// Room 4's touch zone, touched while a finger is on it.
/// </summary>
public class isTouch : MonoBehaviour {
    public bool tch;

    void OnMouseDown(){
        tch = true;
    }

    void OnMouseUp(){
        tch = false;
    }
}
