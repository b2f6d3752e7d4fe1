using UnityEngine;

/// <summary>
/// The level's controller: the story step, the room's sounds, its floors and the camera.
/// </summary>
public class roomScr : MonoBehaviour {
    public static roomScr instance;

    /// <summary>
    /// The story step, saved as "progress".
    /// </summary>
    public static int progress;
    public static bool inHome;

    /// <summary>
    /// 2 room 5's floor, 3 the house, 4 the next level.
    /// </summary>
    public GameObject[] floors;
    public AudioSource[] channels;
    public AudioClip[] clips;

    public Vector3 camVec;

    /// <summary>
    /// True while the boy is under control, false while the girl is.
    /// </summary>
    public bool isBoy = true;

    void Awake(){
        instance = this;
        progress = PlayerPrefs.GetInt("progress", 0);
    }

    void Start(){
        // A game reopened inside the house shows it, so the house runs its own resume code.
        if (progress >= 18 && progress <= 26) {
            floors[3].SetActive(true);
        }
        if (progress >= 27) {
            floors[4].SetActive(true);
        }
    }

    public void plus(int n){
        progress = n;
        PlayerPrefs.SetInt("progress", progress);
    }

    public void plus(){
        plus(progress + 1);
    }

    public void playSound(int n){
        if (MyConst.sound == 1) {
            channels[0].clip = clips[n];
            channels[0].Play();
        }
    }

    public void stopSound(int c){
        channels[c].Stop();
    }

    /// <summary>
    /// For Invoke, which calls methods without arguments.
    /// </summary>
    void stopSound0(){
        stopSound(0);
    }

    public void SetCam(float x, float y){
        camVec.x = x;
        camVec.y = y;
        roomCamera.instance.Set(x, y);
    }
}
