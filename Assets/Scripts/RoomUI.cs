using UnityEngine;

/// <summary>
/// The on-screen controls: the walk buttons, the change button and the black overlay.
/// </summary>
public class RoomUI : MonoBehaviour {
    public static RoomUI instance;

    /// <summary>
    /// block stops the walk buttons, block_r walking right.
    /// </summary>
    public static bool block, block_r;

    public GameObject b_change, b_restart, fade;

    void Awake(){
        instance = this;
    }

    public void clkLeft(){
        walk(-1f);
    }

    public void clkRight(){
        if (!block_r) {
            walk(1f);
        }
    }

    /// <summary>
    /// A walk button let go.
    /// </summary>
    public void clkStop(){
        walk(0f);
    }

    void walk(float dir){
        if (block) {
            return;
        }
        (roomScr.instance.isBoy ? PlayerScr.instance : girlScr.instance).go(dir);
    }

    public void clkChange(){
        roomScr.instance.isBoy = !roomScr.instance.isBoy;
    }

    public void setBlack(bool on){
        fade.SetActive(on);
    }

    public void setBlackAlp(float a){
        SpriteRenderer sr = fade.GetComponent<SpriteRenderer>();
        Color c = sr.color;
        c.a = a;
        sr.color = c;
    }
}
