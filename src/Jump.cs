/*
 * Runs a tilting floor hatch that swings open and shut on random timers, and measures how far the
 * active stone flies after touching it. In runway mode, OnCollisionEnter records where the
 * "ActiveStone" is on contact and, half a second later, sets GLOBAL.jumpStatus. Update then shows
 * the live distance and, once the stone drops below y = 1, stores the length, updates the
 * "LongestJump" preference and may report an achievement. Update and OpenCloseJump share
 * openStatus and activeStatus: Update drives the rotation and starts a timer, and the coroutine
 * flips openStatus when the timer ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Jump : MonoBehaviour {

    public  float      smooth = 5;
             
    public  bool       openStatus;
    /// <summary>
    /// True while an OpenCloseJump timer is waiting, so Update does not start a new coroutine on
    /// every frame.
    /// </summary>
    public  bool       activeStatus;

    private Vector3    jumpStartPosition;
    private Vector3    jumpEndPosition;

    public  GUIText    distanceJumpText;
    public  GUIText    worldRecordText;

    private bool       highScoreDownloaded;

	public virtual void Start () {
       StartCoroutine(OpenCloseJump("open"));
   }

// DETECT COLISION JUMP LENGTH*****************************
	public virtual IEnumerator OnCollisionEnter (Collision collision) {
    if (GLOBAL.RUNWAY == true && GLOBAL.activeStone && collision.gameObject.tag == "ActiveStone") {
        print(collision.gameObject.name);
        jumpStartPosition = GLOBAL.activeStone.transform.position;
        // The start point is taken at first contact, but the distance readout in Update begins
        // only after this wait.
        yield return new WaitForSeconds(0.5f);
        GLOBAL.jumpStatus = true;
        distanceJumpText.enabled = true;
    }
}

// COMPUTE JUMP LENGTH*****************************
	public virtual void Update () {
    if (GLOBAL.jumpStatus == true && GLOBAL.RUNWAY == true) {
        if (GLOBAL.activeStone) distanceJumpText.text = Vector3.Distance(jumpStartPosition, GLOBAL.activeStone.transform.position).ToString("#.#")  + " m jump distance";
        if (GLOBAL.activeStone && GLOBAL.activeStone.transform.position.y < 1.0f) {
            jumpEndPosition = GLOBAL.activeStone.transform.position;
            // The cast truncates, so a 99.9 m flight is stored as 99 and fails the 100 m
            // achievement test below.
            GLOBAL.jumpLength = (int)Vector3.Distance(jumpStartPosition, jumpEndPosition);
            GLOBAL.jumpStatus = false;
            float targetFloat = PlayerPrefs.GetFloat("LongestJump");
            if (targetFloat < GLOBAL.jumpLength) {
                PlayerPrefs.SetFloat("LongestJump", GLOBAL.jumpLength);
                print("New best length: " + PlayerPrefs.GetFloat("LongestJump"));
                distanceJumpText.text = "NEW BEST LENGTH: " + GLOBAL.jumpLength + " m";
                if (GLOBAL.gameCenterEnabled == true && PlayerPrefs.GetFloat("AirAce100") != 1 && GLOBAL.jumpLength >= 100) {
                    reportAchievements ra = GLOBAL.reportAchievementsObject.GetComponent<reportAchievements>();
                    ra.MyReportAchievement("AirAce100", 100);
                }
            }
        }     
    }

    if (GLOBAL.lockFloorHatch == true) {
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * smooth);
    }
    else {
        if (openStatus == true) {
            transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (340, 0, 0), Time.deltaTime * smooth);
            // eulerAngles.x wraps to values just under 360 as soon as the hatch tilts away from 0,
            // so this test passes almost at once and the close timer runs while the hatch is still
            // opening.
            if (transform.eulerAngles.x >= 320 && activeStatus == false) StartCoroutine(OpenCloseJump("close"));
        }        
        if (openStatus == false) {
            transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, 0), Time.deltaTime * smooth);
            if (transform.eulerAngles.x <= 5 && activeStatus == false) StartCoroutine(OpenCloseJump("open"));
        }
    } 
}

// OPENCLOSE JUMP AT RANDOM*****************************
	public virtual IEnumerator OpenCloseJump (string param)  {
    activeStatus = true;
    if (param == "open") {
        // The integer overload excludes its maximum, so the hatch stays shut for 5 to 24 whole
        // seconds.
        int R1 = Random.Range(5, 25);
        yield return new WaitForSeconds(R1);
        openStatus = true;
        activeStatus = false;
    }
    if (param == "close") {
        // It stays open for 2 to 5 whole seconds before closing.
        int R2 = Random.Range(2, 6);
        yield return new WaitForSeconds(R2);
        openStatus = false;
        activeStatus = false;
    }
}
}
