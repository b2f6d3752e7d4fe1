/*
 * Runs the house interior and the sequence after it. On enable at progress 17–19 it compares a
 * year saved in PlayerPrefs with the clock: a first visit saves the current year, and a saved year
 * later than the clock's year moves to progress 20 and brings in the girl. From 20 to 26, Update
 * advances progress once both the player and the girl pass a mark. From 21 on, each step starts a
 * three-phase fade whose middle phase moves both characters and the camera into the next section.
 * leaveHouse relies on toDay/toNight to know which view to hide.
 */
using System;
using UnityEngine;

public class roomHscr : MonoBehaviour {
    public static roomHscr instance;

    private bool isDay;

    public GameObject vDay, vNight;
    public GameObject h0,h2,h3,h4,h5,h6;
    public GameObject girl,keyOn23;
    public GameObject girlImage, text20, text21;

    public TextMesh text1, text2;

    public AudioSource sCls, sOpn;
	private int year;

	/// <summary>
	/// 0 idle, 1 fading in, 2 holding black, 3 fading out. alp is the overlay alpha in phases 1 and
	/// 3 and a frame counter in phase 2.
	/// </summary>
	private int fadePhase;
	private float alp;

    void Awake() {
        instance = this;
    }

    void OnEnable() {
		if (roomScr.progress == 17 || roomScr.progress == 18 || roomScr.progress == 19) {
			year = PlayerPrefs.GetInt("year",0);
			if(year == 0){
				year = DateTime.Now.Year;
				text1.text = "RIP " + year;
				PlayerPrefs.SetInt("year",year);
			}else{
				// A saved year later than the clock's hides girlImage, shows text20 and text21,
				// resets the saved year to 0, shows the change and restart buttons, advances to 20
				// and places the girl.
				if(year > DateTime.Now.Year){
					girlImage.SetActive (false);
					text20.SetActive (true);
					text1.text = "";
					PlayerPrefs.SetInt("year",0);
					text21.SetActive (true);
					RoomUI.instance.b_change.SetActive (true);
					RoomUI.instance.b_restart.SetActive (true);
					roomScr.instance.plus (20);

					girl.SetActive (true);
					girl.transform.position = new Vector3(4.12f,-2.15f,0f);
				}else{
					text1.text = "RIP " + year;
				}
			}
		}

		if (roomScr.progress >= 20) {
			girlImage.SetActive (false);
			text20.SetActive (true);
		}
		
	}

	void Start(){

		if (roomScr.progress > 19) {
			girl.SetActive (true);
		}
	}

	void Update(){
		if (roomScr.progress == 20) {
			// Each step needs both characters past the mark, so one alone does not advance
			// progress.
			if (PlayerScr.instance.tr.position.x > 16f) {
				if (girlScr.instance.tr.position.x > 16f) {
					roomScr.instance.plus (21);
				}
			}
		}
		if (roomScr.progress == 21) {
			if (PlayerScr.instance.tr.position.y < -4f) {
				if (girlScr.instance.tr.position.y < -4f) {
					roomScr.instance.plus (22);
					fadePhase = 1;
					RoomUI.instance.setBlack (true);
				}
			}
		}
		if (roomScr.progress == 22) {
			if (PlayerScr.instance.tr.position.x > 59.5f) {
				if (girlScr.instance.tr.position.x > 59.5f) {
					roomScr.instance.plus (23);
					fadePhase = 1;
					RoomUI.instance.setBlack (true);
				}
			}
		}
		if (roomScr.progress == 23) {
			if (PlayerScr.instance.tr.position.x > 78.3f) {
				if (girlScr.instance.tr.position.x > 78.3f) {
					roomScr.instance.plus (24);
					fadePhase = 1;
					RoomUI.instance.setBlack (true);
				}
			}
		}
		if (roomScr.progress == 24) {
            if (PlayerScr.instance.tr.position.x > 105f) {
				if (girlScr.instance.tr.position.x > 105f) {
					roomScr.instance.plus (25);
					fadePhase = 1;
					RoomUI.instance.setBlack (true);
				}
			}
		}
		if (roomScr.progress == 25) {
			if (PlayerScr.instance.tr.position.x > 128f) {
				if (girlScr.instance.tr.position.x > 128f) {
					roomScr.instance.plus (26);
					fadePhase = 1;
					RoomUI.instance.setBlack (true);
				}
			}
		}
		if (roomScr.progress == 26) {
			if (PlayerScr.instance.tr.position.y < -5f) {
				if (girlScr.instance.tr.position.y < -5f) {
					roomScr.instance.plus (27);
					fadePhase = 1;
					// Step 27 also turns on floors[4] and rooms[0]; this object deactivates when
					// that fade ends.
					roomScr.instance.floors [4].SetActive (true);
					roomLscr.instance.rooms [0].SetActive (true);
					RoomUI.instance.setBlack (true);
				}
			}
		}
		// Runs after the advance checks, so if both are already below -4 progress is 22 and this
		// is skipped. The comparison avoids setting the same text every frame.
		if (roomScr.progress == 21) {
			if (PlayerScr.instance.tr.position.y < -4f && text2.text != LocScr.getText (37)) {
				text2.text = LocScr.getText (37);
			}
		}
		// Phases run on within one frame. Phase 1 raises alpha by 0.04 per frame and passes 1
		// after about 26 frames. Phase 2 starts counting in that same frame and passes 20 after 21
		// frames. alp is then set to 1, and phase 3 lowers it by 0.04 per frame, going below 0
		// after about 26 frames.
		if (fadePhase > 0) {
			if (fadePhase == 1) {
				alp += 0.04f;
				if (alp > 1f) {
					alp = 1f;
					fadePhase = 2;
                    RoomUI.instance.setBlackAlp (alp);
					alp = 0f;
				} else {
					RoomUI.instance.setBlackAlp (alp);
				}
			}
			if (fadePhase == 2) {
				alp += 1f;
				if (alp > 20f) {
					alp = 1f;
					fadePhase = 3;
					// progress was already advanced by the trigger, so these blocks select the new
					// section: they hide the previous h object, show the next and place both
					// characters and the camera. Zeroing velocity and calling goStop keep motion
					// from carrying across the jump.
					if (roomScr.progress == 22) {
						h2.SetActive (true);
						h0.SetActive (false);
						vNight.SetActive (false);
						PlayerScr.instance.Set(48f,0f);
						girlScr.instance.Set(47f,0f);
						roomScr.instance.SetCam(51.5f, 0f);
					}
					if (roomScr.progress == 23) {
						h2.SetActive (false);
						h3.SetActive (true);
						PlayerScr.instance.Set(63f,1.5f);
						PlayerScr.instance.rb.velocity = Vector2.zero;
						PlayerScr.instance.goStop();
						girlScr.instance.Set(63f,-1f);
						girlScr.instance.rb.velocity = Vector2.zero;
						girlScr.instance.goStop();
						roomScr.instance.SetCam(70f, 0f);
					}
					if (roomScr.progress == 24) {
						h3.SetActive (false);
						h4.SetActive (true);
						PlayerScr.instance.Set(92f,-1f);
						girlScr.instance.Set(103f,-1f);
                        PlayerScr.instance.rb.velocity = Vector2.zero;
						PlayerScr.instance.goStop();
                        girlScr.instance.rb.velocity = Vector2.zero;
						girlScr.instance.goStop();
						roomScr.instance.SetCam(97f, 0f);
                        // clkChange is called only when isBoy is false.
                        if (!roomScr.instance.isBoy) {
                            RoomUI.instance.clkChange();
                        }
					}
					if (roomScr.progress == 25) {
						h4.SetActive (false);
						h5.SetActive (true);
						PlayerScr.instance.Set(114f,-1f);
						girlScr.instance.Set(126f, -1f);
                        PlayerScr.instance.rb.velocity = Vector2.zero;
						PlayerScr.instance.goStop();
                        girlScr.instance.rb.velocity = Vector2.zero;
						girlScr.instance.goStop();
						girlScr.instance.lookOnLeft();
                        roomScr.instance.SetCam(120f, -MyConst.pY * MyConst.SCR_H/2f);
                        if (!roomScr.instance.isBoy) {
                            RoomUI.instance.clkChange();
                        }
					}
					if (roomScr.progress == 26) {
						h5.SetActive (false);
						h6.SetActive (true);
						PlayerScr.instance.Set(134f,-1.6f);
						girlScr.instance.Set(136f, -1.6f);
                        PlayerScr.instance.rb.velocity = Vector2.zero;
						PlayerScr.instance.goStop();
                        girlScr.instance.rb.velocity = Vector2.zero;
						girlScr.instance.goStop();
						girlScr.instance.lookOnLeft();
                        roomScr.instance.SetCam(141f, 0f);
                        if (!roomScr.instance.isBoy) {
                            RoomUI.instance.clkChange();
                        }
					}
					if (roomScr.progress == 27) {
						roomScr.instance.SetCam(80f, 0f);
						PlayerScr.instance.Set(79.5f,-1.7f);
						girlScr.instance.Set(78.5f, -1.7f);
						PlayerScr.instance.rb.velocity = Vector2.zero;
						PlayerScr.instance.goStop();
						girlScr.instance.rb.velocity = Vector2.zero;
						girlScr.instance.goStop();

						h5.SetActive (false);
						h6.SetActive (true);
					}
				}
			}
			// Once alpha goes below 0 the overlay is removed.
			if (fadePhase == 3) {
				alp -= 0.04f;
				if (alp < 0f) {
					fadePhase = 0;
					alp = 0f;
                    RoomUI.instance.setBlack (false);
					if (roomScr.progress == 27) {
						gameObject.SetActive (false);
					}
				}
				RoomUI.instance.setBlackAlp (alp);
			}
		}
	}

    /// <summary>
    /// After progress 18 the door stays shut and only the closing sound plays. Otherwise the player
    /// and camera are placed outside, inHome is cleared, and whichever of vDay or vNight
    /// toDay/toNight last turned on is hidden.
    /// </summary>
    public void leaveHouse(){
        if (roomScr.progress > 18) {
            if (MyConst.sound == 1) {
                sCls.Play ();
            }
            return;
        }

        if (MyConst.sound == 1) {
            sOpn.Play ();
        }
        PlayerScr.instance.Set(61.3f,19f);
        roomCamera.instance.Set(67f, 21f);
        roomScr.inHome = false;

        if (isDay) {
            vDay.SetActive(false);
        } else {
            vNight.SetActive(false);
        }
    }

    public void toDay(){
        vDay.SetActive(true);
        isDay = true;
        
    }

    public void toNight(){
		vNight.SetActive (true);
        isDay = false;
    }

	/// <summary>
	/// Repeats the OnEnable year check on every focus change, but only at progress 19, so a clock
	/// change while away can reach progress 20 without a reload.
	/// </summary>
	void OnApplicationFocus(bool focus) {
		if (roomScr.progress == 19) {
			year = PlayerPrefs.GetInt("year",0);
			if(year == 0){
				year = DateTime.Now.Year;
				text1.text = "RIP " + year;
				PlayerPrefs.SetInt("year",year);
			}else{
				if(year > DateTime.Now.Year){
					girlImage.SetActive (false);
					text20.SetActive (true);
					text1.text = "";
					PlayerPrefs.SetInt("year",0);
					RoomUI.instance.b_change.SetActive (true);
					RoomUI.instance.b_restart.SetActive (true);
					roomScr.instance.plus (20);

					girl.SetActive (true);
					girl.transform.position = new Vector3(4.12f,-2.15f,0f);
					text21.SetActive (true);
				}else{
					text1.text = "RIP " + year;
				}
			}
		}
	}
}
