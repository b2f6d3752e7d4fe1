using UnityEngine;

/// <summary>
/// The pot, whose plant grows with the days once it counts them.
/// </summary>
public class gorshokScr : MonoBehaviour {
    public bool isOn;

    /// <summary>
    /// The plant on days 1 to 4.
    /// </summary>
    public GameObject[] stages;

    public void setState(int day){
        for (int i = 0; i < stages.Length; i++) {
            stages[i].SetActive(i == day - 1);
        }
    }
}
