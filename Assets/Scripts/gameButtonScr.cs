using UnityEngine;

/// <summary>
/// A button in a room, pressed while a finger is on it.
/// </summary>
public class gameButtonScr : MonoBehaviour {
    public bool isPressed;

    void OnMouseDown(){
        isPressed = true;
    }

    void OnMouseUp(){
        isPressed = false;
    }
}
