using UnityEngine;

/// <summary>
/// A door: its closed part is off while it stands open.
/// </summary>
public class roomDoor : MonoBehaviour {
    public GameObject closedPart;

    public void open(){
        closedPart.SetActive(false);
    }

    public void close(){
        closedPart.SetActive(true);
    }
}
