/*
 * Runs a room where a fire is lit, moved and put out, with story text tied to roomScr.progress. At
 * 15, holding the pointer near the player for over 3 s lights the fire and sets 16. At 16, losing
 * app focus sets isHome, which Update turns into 17. Dragging fire1 (touchFire) within 0.9 of
 * fire2 saves "fire" in PlayerPrefs and starts gorshok's day counter. enterToHouse moves the
 * player indoors.
 */
using UnityEngine;

public class room5scr : MonoBehaviour {
    
    public static room5scr instance;
    public GameObject text;
    public GameObject fire,home,fire1,fire2,rain,nofire,key;
	public SpriteRenderer sunset;
    public gorshokScr gorshok;
    public Vector2 fireXY;

    public AudioSource portalOpen;
    private AudioSource auS;

	private TextMesh tm;
	private bool isHome;
	private float holdStart = 0f;
	private Vector3 vec;

	void Awake(){
		instance = this;
		auS = GetComponent<AudioSource>();
		tm = text.GetComponent<TextMesh>();
        // Text 28 shows 2 s after loading at progress 15, replacing text 27 set in Start.
        if (roomScr.progress == 15) {
            Invoke("setText28", 2f);
        }
    }

    private bool isAlarm = true;

    private Vector3 firevec;

    void Start() {
        firevec = fire.transform.localPosition;
        switch (roomScr.progress) {
			case 15:
				setText(LocScr.getText(27));
				break;
		}
        // These thresholds add up; at 18, for example, the fire, the home and the hidden key all
        // apply.
        if(roomScr.progress > 15){
            fire.SetActive(true);
        }
        if(roomScr.progress > 16){
            home.SetActive(true);
            setText(LocScr.getText(31));
        }
        if(roomScr.progress > 17){
            key.SetActive(false);
            setText(LocScr.getText(31));
        }

		// A saved "fire" of 1 restores the put-out state and starts the counter at day 1.
		if(PlayerPrefs.GetInt("fire",0) == 1){
			isAlarm = false;
			gorshok.isOn = true;
			nofire.SetActive(true);
			fire.SetActive(false);
			days = 1;
			gorshok.setState(days);
		}
	}

    /// <summary>
    /// Losing focus is the only thing that sets isHome, and it counts only at progress 16.
    /// </summary>
    void OnApplicationFocus(bool focus) {
        if (!focus) {
			if (roomScr.progress == 16) {
            	isHome = true;
			}
        }
    }

    private bool isFire;
    float fireRise;
    private bool isTakeFire;

    void Update() {
		switch (roomScr.progress) {
			case 15:
				// Holding the pointer within 3 units of the player for over 3 seconds lights the
				// fire. holdStart 0 means no hold under way, and releasing the button resets it.
				vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				if (MyConst.dist(PlayerScr.instance.tr.position, vec) < 3f) {
					if (holdStart == 0f) {
						holdStart = Time.time;
					}
				} else {
					holdStart = 0f;
				}
				// After success holdStart is reset and progress is 16, so this case no longer
				// runs.
				if (holdStart != 0f && Time.time - holdStart > 3f) {
					setText(LocScr.getText(29));
					isFire = true;
					fire.SetActive(true);
					roomScr.instance.plus(16);
					Invoke("setText30",2f);
					holdStart = 0f;
				}
				if (Input.GetMouseButtonUp(0)) {
					holdStart = 0f;
				}
				break;
			case 16:
				if (isHome) {
					home.SetActive(true);
					roomScr.instance.plus(17);
					setText(LocScr.getText(31));
				}
				break;
		}

        if (isAlarm) {
            if(roomScr.progress > 15){
                // Uses a tolerance of 0.9. isAlarm is false afterwards, so this runs once until
                // setAlarm arms it again.
                if (MyConst.equal(fire1.transform.position, fire2.transform.position, 0.9f)) {
					isAlarm = false;
                	roomScr.instance.playSound(3);
					gorshok.isOn = true;
					PlayerPrefs.SetInt("fire",1);
					touchFire(false);
					rain.SetActive(true);
                	fire.SetActive(false);
					nofire.SetActive(true);

					fire1.transform.localPosition = new Vector3(5f,-3f,0f);
					fire1.SetActive(false);

					// gorshok.isOn is already true and progress is past 15, so dayGo passes its
					// guards and days goes from 0 to 1.
					if(days == 0){
						dayGo(true);
					}
                }
            }
        }

        if (isFire) {
            // Adding 0.025 per frame reaches 1 in about 40 frames, while Lerp moves y from
            // fireXY.x to fireXY.y.
            fireRise += 0.025f;
            firevec.y = Mathf.Lerp (fireXY.x, fireXY.y, fireRise);
            fire.transform.localPosition = firevec;
            if (fireRise >= 1f) {
                isFire = false;
                fireRise = 0f;
            }
        }

        // While dragging, fire1 follows the pointer; release hides it and puts it back at
        // (5,-3,0).
        if (isTakeFire) {
            fire1.transform.position = MyConst.mousePos ();
            if (Input.GetMouseButtonUp (0)) {
                touchFire (false);
            }
        }
    }
    
    
	/// <summary>
	/// Before progress 18, entering uses up the key; without one the locked sound plays (with sound
	/// on) and nothing else happens. Inside, a moonAndSun.hod strictly between 0.5 and 1.5 picks
	/// the night view and progress 19, and any other value picks day and 18.
	/// </summary>
	public void enterToHouse(){
		if (roomScr.progress < 18) {
			if (!PlayerScr.instance.isKey ()) {
				if( MyConst.sound == 1 ){
					auS.Play ();
				}
				return;
			} else {
				PlayerScr.instance.removeKey ();
			}
		}

		if (MyConst.sound == 1) {
			portalOpen.Play();
		}

		roomScr.inHome = true;
        roomScr.instance.floors[3].SetActive(true);
        if(moonAndSun.instance.hod > 0.5f && moonAndSun.instance.hod < 1.5f){
            roomHscr.instance.toNight();
            roomScr.instance.plus(19);
        }else{
            roomHscr.instance.toDay();
            roomScr.instance.plus(18);
        }
        PlayerScr.instance.Set(-2.5f,-2.1f);
        roomScr.instance.camVec.y = 0f;
        roomCamera.instance.Set(0f, 0f);

		// At 19, floors[2] is turned off.
		if (roomScr.progress == 19) {
			roomScr.instance.floors[2].SetActive(false);
        }
    }

    public void keyBack() {
        key.SetActive(true);
        key.transform.localPosition = new Vector3(7f, 1f, 0f);
    }

    public void touchFire(bool tch) {
        isTakeFire = tch;
        fire1.transform.localPosition = new Vector3(5f,-3f,0f);
        if (tch) {
            fire1.SetActive(true);
        } else {
            fire1.SetActive(false);
        }

    }

    private int days;
    /// <summary>
    /// Does nothing before progress 16 or while gorshok is off. days rises to at most 4 and falls
    /// to no less than 1, though a false call at 0 leaves 0; 4 with true stays 4. setState always
    /// gets the result.
    /// </summary>
    public void dayGo(bool day) {
		if (roomScr.progress < 16) {
			return;
		}
		if (!gorshok.isOn) {
			return;
		}
        if (day) {
            if (days < 4) {
                days++;
            }
        } else {
            if (days > 1) {
                days--;
            }
        }
        gorshok.setState(days);
    }

    public void setText28(){
        setText(LocScr.getText(28));
    }

    public void setText30(){
		// Skipped once home is showing, so the delayed text does not overwrite text 31.
		if (home.active) {
			return;
		}
        setText(LocScr.getText(30));
    }

    public void setText(string new_text){
        tm.text = new_text;
    }

    public void setText(float new_text){
        tm.text = new_text.ToString();
    }

	public void setAlarm(){
		isAlarm = true;
	}
}
