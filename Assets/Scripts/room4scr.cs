/*
 * Runs a room's scripted sequence by polling the shared roomScr.progress each frame, where player
 * position marks move progress forward step by step. At progress 6–7 a reading from
 * UnityBridge.getLight covers the screen, and the step ends when the reading crosses 128 the other
 * way. The result is stored in PlayerPrefs "isLight" so Start can rebuild the covered screen after
 * a reload at progress 7, and pass7 ends the step the same way. A lift, a door tied to a touch
 * zone, a key kept near the player and a button-driven platform run alongside, each gated by
 * progress.
 */
using UnityEngine;

public class room4scr : MonoBehaviour {

	/// <summary>
	/// -1 means not yet measured, 0 dark when measured, 1 bright, and 3 finished; 3 matches none of
	/// the branches in Update, so the light step stops.
	/// </summary>
	private int isLight = -1;

	public static room4scr instance;

	/// <summary>
	/// Set once the overlay has been shown or cleared, so the measurement runs at most once per
	/// scene load.
	/// </summary>
	private bool blacked;
    private bool liftRising;

	Vector3 vect;
	TextMesh tm;

	public GameObject platf, black, blackGrad, text, button, plat2, isTouch, door2, plat3, not;
	public TextMesh tm2;

	public gameButtonScr btn2;

    private isTouch touchZone;

	/// <summary>
	/// flag2 remembers whether the touch zone was held last frame; flag3 set true stops the
	/// progress-13 advance; flag4 steps 0, 1, 2 for the button at progress 14.
	/// </summary>
	[HideInInspector]
	public bool flag2,flag3;
	[HideInInspector]
	public int flag4;

   void Awake (){
   		instance = this;
   		tm = text.GetComponent<TextMesh>();
    }

    float playerX;

    void Start(){

    	text.GetComponent<MeshRenderer>().sortingOrder = 11;

   		// Any stored value other than 0 or 1 counts as unmeasured.
   		isLight = PlayerPrefs.GetInt ("isLight", -1);
		if (isLight != 0 && isLight != 1) {
			isLight = -1;
		}

        isTouch.transform.localPosition = LocScr.touchPos;
        touchZone = isTouch.GetComponent<isTouch>();

        // At progress 6 and 7 the key is frozen with no gravity and no velocity until doTwo gives
        // it gravity again.
        if (roomScr.progress == 6) {
    		platf.SetActive (false);
			superKeyScr.instance.GetComponent<Rigidbody2D>().gravityScale = 0f;
			superKeyScr.instance.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
		if (roomScr.progress == 7) {
        	superKeyScr.instance.GetComponent<Rigidbody2D>().gravityScale = 0f;
			superKeyScr.instance.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

			// Restores the overlay from the saved measurement, so a reload at progress 7 goes on
			// waiting for the opposite light level.
			if( isLight == 0 ){
        		tm.text = LocScr.getText(16);
        		tm.color = Color.white;
				black.GetComponent<SpriteRenderer>().color = Color.black;
				blackGrad.GetComponent<SpriteRenderer>().color = Color.black;
				black.SetActive(true);
				PlayerScr.instance.GetComponent<SpriteRenderer>().sortingOrder = 3;
			}
			if( isLight == 1 ){
        		tm.text = LocScr.getText(17);
				tm.color = Color.black;
				black.GetComponent<SpriteRenderer>().color = Color.white;
				black.SetActive(true);
				blackGrad.GetComponent<SpriteRenderer>().color = Color.white;
				PlayerScr.instance.GetComponent<SpriteRenderer>().sortingOrder = 3;
			}
        	RoomUI.block = true;
		}
		if (roomScr.progress == 8) {
			text.GetComponent<MeshRenderer>().sortingOrder = 8;
		}
    }

    /// <summary>
    /// Invoked one second after the light step ends; lets the key fall again and shows text 19.
    /// </summary>
    public void doTwo(){
    	superKeyScr.instance.GetComponent<Rigidbody2D>().gravityScale = 1f;
    	tm.text = LocScr.getText(19);
    }

    public void doit(){
    	platf.SetActive(true);
    }

    void Update(){

    	if (roomScr.progress == 8) {
			if(PlayerScr.instance.tr.position.x > -24f){
				roomScr.instance.plus(9);
			}
		}

		if (roomScr.progress == 9) {
			if(PlayerScr.instance.tr.position.x > -11f){
				roomScr.instance.plus(10);
			}
		}

		if (roomScr.progress == 10) {
			playerX = PlayerScr.instance.tr.position.x;
			if(playerX > -5f && playerX < 0f){
				// Keeps the key in a window around the player by jumping it across. With the
				// player at x -3, a key at -11 (more than 7 behind) moves to 5.9, and a key at 7
				// (more than 9 ahead) moves to -9.9. Both landing points lie inside the window, so
				// the key does not jump back the next frame.
				if(superKeyScr.instance.tr.position.x < playerX - 7f){
					vect = superKeyScr.instance.tr.position;
					vect.x = playerX + 8.9f;
					superKeyScr.instance.tr.position = vect;
				}
				if(superKeyScr.instance.tr.position.x > playerX + 9f){
					vect = superKeyScr.instance.tr.position;
					vect.x = playerX - 6.9f;
					superKeyScr.instance.tr.position = vect;
				}

                // liftRising guards against restarting the lift and replaying its sound while the
                // button stays pressed.
                if (!liftRising && button.GetComponent<gameButtonScr>().isPressed) {
                    // The lift only starts while plat2 is below its target height of 5.
                    if (plat2.transform.localPosition.y < 5f) {
                        liftRising = true;
                        roomScr.instance.playSound(9);
                    }
                }
			}
			// This check sits outside the -5..0 window. Once x passes -2 progress becomes 11,
			// which ends the key wrapping and the lift start.
			if(PlayerScr.instance.tr.position.x > -2f){
				roomScr.instance.plus(11);
			}
		}

        if (liftRising) {
            // MoveTowards returns the target exactly once it is within one step, so the exact
            // comparison with 5 does end the rise. At 3 units per second, a lift 2 units low takes
            // about 0.67 s.
            float dist = 3f * Time.deltaTime;
            plat2.transform.localPosition = Vector3.MoveTowards(plat2.transform.localPosition, new Vector3(-3.05f, 5f, plat2.transform.localPosition.z), dist);
            if (plat2.transform.localPosition.y == 5f) {
                roomScr.instance.stopSound(0);
                liftRising = false;
            }
        }

        // Acts only when the touch state changes, so the door and the "not" object toggle once per
        // touch and once per release rather than every frame.
        if (touchZone.tch) {
            if (!flag2) {
                flag2 = true;
                door2.GetComponent<roomDoor>().open();
                not.SetActive(true);
            }
        } else {
            if (flag2) {
                flag2 = false;
                door2.GetComponent<roomDoor>().close();
                not.SetActive(false);
            }
        }

        if(roomScr.progress == 11){
			if(PlayerScr.instance.tr.position.x > 19f){
				roomScr.instance.plus(12);
			}
		}

		if(roomScr.progress == 12){
			if(PlayerScr.instance.tr.position.x > 29f){
				// Between x 29 and 35, RoomUI.block_r is set and the player is stopped once; going
				// back under 29 clears it. Passing 35 advances progress and clears the block so it
				// does not carry over.
				if(!RoomUI.block_r){
					RoomUI.block_r = true;
					PlayerScr.instance.goStop();
				}
			}else{
				if(RoomUI.block_r){
					RoomUI.block_r = false;
				}
			}
			
			if(PlayerScr.instance.tr.position.x > 35f){
				roomScr.instance.plus(13);
				RoomUI.block_r = false;
			}
		}

		if(roomScr.progress == 13 && !flag3){
			if(PlayerScr.instance.tr.position.x > 58f){
				roomScr.instance.plus(14);
			}
		}

		if(roomScr.progress == 14){
			if(btn2.isPressed && flag4 == 0){
				flag4 = 1;
				tm2.text = LocScr.getText(26);
			}
			// flag4 1 is used up in the same frame it is set, so the platform drop and the sound
			// happen once. stopSound0 is invoked on roomScr 0.6 s later.
			if(flag4 == 1){
				flag4 = 2;
				plat3.SetActive(false);
				roomScr.instance.playSound(9);
				roomScr.instance.Invoke("stopSound0",0.6f);
			}

			if(PlayerScr.instance.tr.position.y > 18f){
				roomScr.instance.plus(15);
			}
		}

		// First pass, with isLight -1: when the player climbs above y 4.5, getLight is read once
		// and a value over 128 counts as bright. Bright gives a white overlay with black text,
		// dark gives a black overlay with white text.
		if (roomScr.progress == 6 || roomScr.progress == 7) {
			if(isLight == -1){
				if(!blacked){
					if (PlayerScr.instance.tr.position.y > 4.5f) {
						RoomUI.block = true;
						blacked = true;
						PlayerScr.instance.GetComponent<SpriteRenderer>().sortingOrder = 3;
						float light = UnityBridge.instance.getLight ();
						if (light > 128f) {
							isLight = 1;
						} else {
							isLight = 0;
						}
						// Saving the result lets Start rebuild this state after a reload.
						PlayerPrefs.SetInt ("isLight", isLight);

						black.SetActive (true);
						if (isLight == 1) {
							black.GetComponent<SpriteRenderer> ().color = Color.white;
							blackGrad.GetComponent<SpriteRenderer>().color = Color.white;
						} else {
							black.GetComponent<SpriteRenderer> ().color = Color.black;
							blackGrad.GetComponent<SpriteRenderer>().color = Color.black;
						}
						if(isLight == 0){
							tm.text = LocScr.getText(16);
							tm.color = Color.white;
						}
						if(isLight == 1){
							tm.text = LocScr.getText(17);
							tm.color = Color.black;
						}
                    }
				}
			}else{
                // Later passes wait for the reading to cross the other way. Dark (128 or less when
                // measured) ends on a reading over 128, and bright ends on 128 or less. Ending
                // resets the stored value to -1, calls roomScr.plus() with no argument, unblocks
                // the UI and schedules doTwo.
                if( isLight == 0 ){
                    if (UnityBridge.instance.getLight() > 128f) {
						isLight = 3;
						black.SetActive (false);
						blacked = true;
						PlayerPrefs.SetInt("isLight", -1);
						roomScr.instance.plus();
						PlayerScr.instance.GetComponent<SpriteRenderer>().sortingOrder = 10;
						tm.color = Color.white;
						tm.text = LocScr.getText(18);
                        RoomUI.block = false;
                        Invoke ("doTwo", 1f);
                        text.GetComponent<MeshRenderer>().sortingOrder = 8;
					}
                }
                if (isLight == 1) {
                    if (UnityBridge.instance.getLight() <= 128f) {
						isLight = 3;
						black.SetActive (false);
						blacked = true;
						PlayerPrefs.SetInt("isLight", -1);
						roomScr.instance.plus();
						PlayerScr.instance.GetComponent<SpriteRenderer>().sortingOrder = 10;
						tm.color = Color.white;
						tm.text = LocScr.getText(18);
                        RoomUI.block = false;
                        Invoke ("doTwo", 1f);
                        text.GetComponent<MeshRenderer>().sortingOrder = 8;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the light step without any change in the reading, with the same effects as the ending
    /// branches in Update.
    /// </summary>
    public void pass7(){
    	isLight = 3;
		black.SetActive (false);
		blacked = true;
		PlayerPrefs.SetInt("isLight", -1);
		roomScr.instance.plus();

		PlayerScr.instance.GetComponent<SpriteRenderer>().sortingOrder = 10;
		tm.color = Color.white;
		tm.text = LocScr.getText(18);
        RoomUI.block = false;
        Invoke ("doTwo", 1f);
        text.GetComponent<MeshRenderer>().sortingOrder = 8;
    }
}
