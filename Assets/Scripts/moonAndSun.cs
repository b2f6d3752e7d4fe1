using UnityEngine;

/// <summary>
/// The sky. hod is the time of day from 0 to 2, night between 0.5 and 1.5.
/// </summary>
public class moonAndSun : MonoBehaviour {
    public static moonAndSun instance;
    public float hod;

    /// <summary>
    /// Seconds of game time a day lasts.
    /// </summary>
    public float dayLength = 60f;

    void Awake(){
        instance = this;
    }

    void Update(){
        hod += 2f * Time.deltaTime / dayLength;
        if (hod >= 2f) {
            hod -= 2f;
        }
    }
}
