/*
 * Runs one stone-throwing scene: each turn spawns a stone at a fixed start point, a human player
 * flicks it by touch or a randomized AI pushes it, and the stone is scored by its distance to a
 * target marker once it comes to rest or falls off. Start builds the turn order in
 * GLOBAL.duellTeams from the enabled team flags. Update tracks the moving stone, drives the
 * camera, distance readout and turbulence, and starts calcScore once per stone through the
 * GLOBAL.calcStatusAircract flag. calcScore adds points, passes the turn, and either spawns the
 * next stone or, when rounds run out, ranks the teams and either reloads for a tie-break duel or
 * shows the winner poster. FixedUpdate applies the AI's pushes while the stone is still behind the
 * release line.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GamePlayGalaxy :  MonoBehaviour {

public GameObject fastenSeatBelts;
public GameObject turbulence;
public GameObject applause;
public GameObject distanceScannerSound;
/// <summary>
/// Score labels; each is enabled in Start only when its team takes part, and calcScore writes the
/// team's running total into it.
/// </summary>
public GUIText GuiBonusT1;
public GUIText GuiBonusT2;
public GUIText GuiBonusT3;
public GUIText GuiBonusT4;
public GUIText GuiBonusAI;
/// <summary>
/// Running totals per team; calcScore adds each stone's points and truncates to int after the add.
/// </summary>
public int team1TotalScore = 0;
public int team2TotalScore = 0;
public int team3TotalScore = 0;
public int team4TotalScore = 0;
public int teamAITotalScore = 0;

/// <summary>
/// Winner-poster stone art, indexed by the team's saved logo number (T1Logo to T4Logo) like the
/// icon arrays; each matching Color texture goes to WinnerTeamColorTex.
/// </summary>
public Texture2D[] newStoneAce;
public Texture2D newStoneAceColor;
public Texture2D[] newStoneCharlie;
public Texture2D newStoneCharlieColor;
public Texture2D[] newStoneDuff;
public Texture2D newStoneDuffColor;
public Texture2D[] newStoneBaker;
public Texture2D newStoneBakerColor;

public GameObject winnerPoster;
public GUITexture winnerPosterGUI;
public GUIText WinnerTeamTotalScore;
public GUITexture WinnerTeamTex;
public GUITexture WinnerTeamColorTex;

public Texture2D newWinnerAI;
public Texture2D newWinnerAIColor;

public GameObject winnerSuitcase;
public GameObject suitcase;
/// <summary>
/// Set once a winner is shown; calcScore then returns at once.
/// </summary>
private bool winner;
private bool suitcaseOpened = false;
/// <summary>
/// Set when calcScore finds another team level with the top score; it chooses the tie-break reload
/// over the winner poster.
/// </summary>
private bool duellNew;

public GUITexture StartMenuButton;
public Texture2D startMenu;
public Texture2D startConfirm;

public GameObject SmileLCD;

public GameObject topScoreMarker;
public TextMesh distanceText;
public TextMesh roundsText;
/// <summary>
/// How far behind the stone the camera trails along z while following it; Start sets 5 when ads are
/// enabled, else 4.
/// </summary>
private float cameraStoneDistance = 4.0f;
/// <summary>
/// Distance from the stone to topScoreMarker; 999 means not yet measured after each new stone, and
/// it is replaced every frame once the stone passes z = -14.
/// </summary>
private float distanceToTarget;
/// <summary>
/// Rounds still to play; drops by one each time the turn order wraps back to the first team, except
/// in training mode.
/// </summary>
private int roundsLeft = 10;

public GUITexture teamOneIconGUI;
public GUITexture teamTwoIconGUI;
public GUITexture teamThreeIconGUI;
public GUITexture teamFourIconGUI;
public GUITexture teamAIIcon;

/// <summary>
/// Icon textures indexed by each team's logo number read from PlayerPrefs.
/// </summary>
public Texture2D[] teamOneIcon;
public Texture2D[] teamTwoIcon;
public Texture2D[] teamThreeIcon;
public Texture2D[] teamFourIcon;

public Color teamOneColor;
public Color teamTwoColor;
public Color teamThreeColor;
public Color teamFourColor;
public Color teamAIColor;

public GUIText GuiNameT1;
public GUIText GuiNameT2;
public GUIText GuiNameT3;
public GUIText GuiNameT4;

/// <summary>
/// Logo indices read from PlayerPrefs; they index the icon and winner texture arrays, so a saved
/// value must be within those arrays' bounds.
/// </summary>
private int T1Logo;
private int T2Logo;
private int T3Logo;
private int T4Logo;

/// <summary>
/// Saved team names; an empty string keeps the label's existing text.
/// </summary>
private string NT1 = "";
private string NT2 = "";
private string NT3 = "";
private string NT4 = "";

public int teamCount;
public bool roundFinished;
public bool overLine;
/// <summary>
/// True while the stone is still behind z = -14; only then do touch drags push it.
/// </summary>
private bool activeStatus = true;
/// <summary>
/// The one stone in play; each new turn destroys the previous one.
/// </summary>
private GameObject activeStone;
/// <summary>
/// Index into GLOBAL.duellTeams of the team whose turn it is.
/// </summary>
private int lastTeam;
/// <summary>
/// Frames to wait after lastCount before the next turbulence burst; 100 only for the first burst,
/// then 1500 to 3500.
/// </summary>
private int R1 = 100;
/// <summary>
/// AI shot flags set for 1.5 seconds by NewStoneAI and read by FixedUpdate; at most one is set per
/// shot.
/// </summary>
private bool AIshoot;
private bool AIshootToLeft;
private bool AIshootToRight;
/// <summary>
/// randomNumber adds 1.3 to 4.5 to the AI's forward push and randomNumber2 adds 0 to 2 to its
/// sideways push.
/// </summary>
private int randomShootType;
private float randomNumber;
private float randomNumber2;
/// <summary>
/// Units of texture offset per second for the scrolling aerial view.
/// </summary>
public float scrollSpeed = 0.5f;

public GameObject aerialView;

/// <summary>
/// Scales the per-frame Lerp factor of the camera and of the gaffer jitter.
/// </summary>
public float smooth = 3.0f;
public GameObject mainCamera;
public GameObject GALAXY;
public GameObject standardStone;
public GameObject gaffer;
public bool turbulense;
public float turbulenseStrength = 2.0f;
/// <summary>
/// Extra jitter radius during a turbulence burst; set to 0.3 to 0.7 at onset and lowered by 0.01
/// per frame once the burst ends.
/// </summary>
public float extraStrength;
/// <summary>
/// Frame count of the last turbulence onset; Start puts it 1200 frames ahead so the first burst
/// comes 1300 frames in.
/// </summary>
private int lastCount = 1000;
/// <summary>
/// False from a burst's onset until its decay begins; while false the stone is shaken vertically.
/// </summary>
private bool turbulenceOver = true;
private string deviceGeneration = "";

/// <summary>
/// Color is a struct, so the colour is copied, its alpha changed and the copy assigned back;
/// writing icon.color.a directly would not compile.
/// </summary>
private static void SetIconAlpha (GUITexture icon, float alpha) {
	Color c = icon.color;
	c.a = alpha;
	icon.color = c;
}

/// <summary>
/// Reads the saved team setup, builds the turn order and launches the first stone. As a coroutine
/// it waits one second before touching the icons, so everything after that wait runs after Update's
/// first frames.
/// </summary>
IEnumerator Start () {
	bool apn = true;
	deviceGeneration = iPhoneSettings.generation.ToString();
	// Per-device setup keyed on the generation name: iPhone 4 class devices widen the camera to 70
	// degrees, iPad or unknown devices turn off portrait autorotation, and the other two branches
	// do nothing.
	if(deviceGeneration == "iPodTouch1Gen" || deviceGeneration == "iPodTouch2Gen" || deviceGeneration == "iPhone" || deviceGeneration == "iPhone3G" ) {
	}
	else if(deviceGeneration == "iPhone3GS" || deviceGeneration == "iPodTouch3Gen") {
	}
	else if(deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen") {
	    mainCamera.camera.fieldOfView = 70.0f;    
	}
	else if(deviceGeneration == "iPad1Gen" || deviceGeneration == "Unknown") {
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
	}
// Trails the camera one unit further back when ads are on.
if(GLOBAL.AdMobEnabled == apn)cameraStoneDistance = 5.0f;else cameraStoneDistance = 4.0f;
	// Schedules the first turbulence burst, which fires when frameCount reaches lastCount + R1,
	// here 1200 + 100 frames from now.
	lastCount = Time.frameCount + 1200;
	suitcaseOpened = false;
	
	
	// Logos are stored as floats and truncated to an index, e.g. 2.0 becomes 2.
	T1Logo = (int)PlayerPrefs.GetFloat("T1_LOGO");
	
	
	NT1 = PlayerPrefs.GetString("T1_NAME");
	if(NT1 != "")GuiNameT1.text = NT1;
	
	T2Logo = (int)PlayerPrefs.GetFloat("T2_LOGO");
	
	NT2 = PlayerPrefs.GetString("T2_NAME");
	if(NT2 != "")GuiNameT2.text = NT2;
	
	T3Logo = (int)PlayerPrefs.GetFloat("T3_LOGO");
	
	NT3 = PlayerPrefs.GetString("T3_NAME");
	if(NT3 != "")GuiNameT3.text = NT3;
	
	T4Logo = (int)PlayerPrefs.GetFloat("T4_LOGO");
	
	NT4 = PlayerPrefs.GetString("T4_NAME");
	if(NT4 != "")GuiNameT4.text = NT4;
	
	GLOBAL.teamOneColor = teamOneColor;
	GLOBAL.teamTwoColor = teamTwoColor;
	GLOBAL.teamThreeColor = teamThreeColor;
	GLOBAL.teamFourColor = teamFourColor;
	GLOBAL.teamAIColor = teamAIColor;

	yield return new WaitForSeconds(1);
	// Fades all five icons to near-invisible; participating teams are raised to 0.25 below and the
	// active team to full.
	SetIconAlpha(teamOneIconGUI, 0.03f);
	SetIconAlpha(teamTwoIconGUI, 0.03f);
	SetIconAlpha(teamThreeIconGUI, 0.03f);
	SetIconAlpha(teamFourIconGUI, 0.03f);
	SetIconAlpha(teamAIIcon, 0.03f);

	// Both branches build the same turn order, T1 to T4 and then AI, from the GLOBAL team flags;
	// they differ only in the round count and in whether the menu button is shown. A duel always
	// plays 10 rounds.
	if(GLOBAL.duell == true){
		roundsLeft = 10;
		GLOBAL.duellTeams = new UnityScript.Lang.Array();
		GLOBAL.duellTeams.Clear();
		if(GLOBAL.teamOne == true){
			GLOBAL.duellTeams.Push("T1");
			GuiBonusT1.enabled = true;
			GuiNameT1.enabled = true;
		}
		if(GLOBAL.teamTwo == true){
			GLOBAL.duellTeams.Push("T2");
			GuiBonusT2.enabled = true;
			GuiNameT2.enabled = true;
		}
		if(GLOBAL.teamThree == true){
			GLOBAL.duellTeams.Push("T3");
			GuiBonusT3.enabled = true;
			GuiNameT3.enabled = true;
		}
		if(GLOBAL.teamFour == true){
			GLOBAL.duellTeams.Push("T4");
			GuiBonusT4.enabled = true;
			GuiNameT4.enabled = true;
		}
		if(GLOBAL.teamAI == true){
			GLOBAL.duellTeams.Push("AI");
			GuiBonusAI.enabled = true;
		}
		teamCount = GLOBAL.duellTeams.length;

	}
	else{
		// Outside a duel the round count comes from GLOBAL.stonesPerEnd, or is 99 in training
		// mode, where roundsLeft is also never lowered.
		if(GLOBAL.trainingModus == false)roundsLeft = GLOBAL.stonesPerEnd;else roundsLeft = 99;
		GLOBAL.duellTeams = new UnityScript.Lang.Array();
		GLOBAL.duellTeams.Clear();
		if(GLOBAL.teamOne == true){
			GLOBAL.duellTeams.Push("T1");
			GuiBonusT1.enabled = true;
			GuiNameT1.enabled = true;
		}
		if(GLOBAL.teamTwo == true){
			GLOBAL.duellTeams.Push("T2");
			GuiBonusT2.enabled = true;
			GuiNameT2.enabled = true;
		}
		if(GLOBAL.teamThree == true){
			GLOBAL.duellTeams.Push("T3");
			GuiBonusT3.enabled = true;
			GuiNameT3.enabled = true;
		}
		if(GLOBAL.teamFour == true){
			GLOBAL.duellTeams.Push("T4");
			GuiBonusT4.enabled = true;
			GuiNameT4.enabled = true;
		}
		if(GLOBAL.teamAI == true){
			GLOBAL.duellTeams.Push("AI");
			GuiBonusAI.enabled = true;
		}
		teamCount = GLOBAL.duellTeams.length;
// Only a non-duel game shows the menu button from the start; in a duel it appears when the
// winner's suitcase is opened.
StartMenuButton.enabled = true;
	}
	// Dims every participating team's icon to 0.25 and sets its logo texture.
	foreach(string team in GLOBAL.duellTeams){

		if(team == "T1"){
			SetIconAlpha(teamOneIconGUI, 0.25f);
			teamOneIconGUI.texture = teamOneIcon[T1Logo];
		}	
		if(team == "T2"){
			SetIconAlpha(teamTwoIconGUI, 0.25f);
			teamTwoIconGUI.texture = teamTwoIcon[T2Logo];
		}
		if(team == "T3"){
			SetIconAlpha(teamThreeIconGUI, 0.25f);
			teamThreeIconGUI.texture = teamThreeIcon[T3Logo];
		}
		if(team == "T4"){
			SetIconAlpha(teamFourIconGUI, 0.25f);
			teamFourIconGUI.texture = teamFourIcon[T4Logo];
		}	
		if(team == "AI"){
			SetIconAlpha(teamAIIcon, 0.25f);
		}				
	}

	// The first team in the order throws first; at least one team flag must be set, since index 0
	// is read here.
	GLOBAL.activeTeamAircraft = (string)GLOBAL.duellTeams[0];

	if(GLOBAL.activeTeamAircraft == "T1"){
		SetIconAlpha(teamOneIconGUI, 1f);
		teamOneIconGUI.texture = teamOneIcon[T1Logo];
	}	
	if(GLOBAL.activeTeamAircraft == "T2"){
		SetIconAlpha(teamTwoIconGUI, 1f);
		teamTwoIconGUI.texture = teamTwoIcon[T2Logo];
	}
	if(GLOBAL.activeTeamAircraft == "T3"){
		SetIconAlpha(teamThreeIconGUI, 1f);
		teamThreeIconGUI.texture = teamThreeIcon[T3Logo];
	}
	if(GLOBAL.activeTeamAircraft == "T4"){
		SetIconAlpha(teamFourIconGUI, 1f);
		teamFourIconGUI.texture = teamFourIcon[T4Logo];
	}	
	if(GLOBAL.activeTeamAircraft == "AI"){
		SetIconAlpha(teamAIIcon, 1f);
	}

	// AI turns need the coroutine because the shot is timed with waits; human turns only need the
	// stone spawned.
	if(GLOBAL.activeTeamAircraft == "AI")StartCoroutine(NewStoneAI());
	else NewStone();
	GALAXY.animation.Play();

}

/// <summary>
/// Spawns a stone for the AI and fires it after 1.5 seconds by holding one direction flag for
/// another 1.5 seconds; FixedUpdate turns the flag into force while the stone is behind z = -14.
/// The resets match NewStone's.
/// </summary>
IEnumerator NewStoneAI () {
		
	if(activeStone)Destroy(activeStone);

	SmileLCD.renderer.enabled = false;
	distanceText.renderer.enabled = true;
	roundsText.text = roundsLeft.ToString();
	distanceText.text = "x";
	distanceToTarget = 999;
	roundFinished = false;
	overLine = false;
	activeStatus = true;
	
	// Every stone starts at the same spot, z = -17.45, which is 3.45 units behind the z = -14 line
	// where input stops and distance tracking starts.
	Vector3 pos = new Vector3 (0, -0.43f, -17.45f);
	Quaternion rot = Quaternion.Euler(0, 40, 0);
	activeStone = Instantiate(standardStone, pos, rot) as GameObject;

	// Lowers the centre of mass, the same as in NewStone.
	activeStone.rigidbody.centerOfMass = new Vector3 (0,-0.1f,0);	
	// Arms scoring for this stone; Update clears the flag when it starts calcScore, so each stone
	// is scored once.
	GLOBAL.calcStatusAircract = true;

	yield return new WaitForSeconds (1.5f);
	

				//New Shot Random

				randomShootType = Random.Range(0,5);
				randomNumber = Random.Range(1.3f,4.5f);
				randomNumber2 = Random.Range(0f,2f);

				// Types 0 and 3 push straight, 1 and 4 push left, and 2 pushes right; the flag
				// stays on for 1.5 seconds and the following wait only delays the coroutine's end.
				if(randomShootType == 0 || randomShootType == 3){
					AIshoot = true;
					yield return new WaitForSeconds (1.5f);
					AIshoot = false;
					yield return new WaitForSeconds (1);
				}

				if(randomShootType == 1 || randomShootType == 4){
						AIshootToLeft = true;
						yield return new WaitForSeconds (1.5f);
						AIshootToLeft = false;
						yield return new WaitForSeconds (1);
				}

				if(randomShootType == 2 || randomShootType == 5){
						AIshootToRight = true;
						yield return new WaitForSeconds (1.5f);
						AIshootToRight = false;
						yield return new WaitForSeconds (1);
				}

}
/// <summary>
/// Spawns a stone for a human turn; the player moves it with touch drags in Update until it crosses
/// z = -14. It makes the same resets as NewStoneAI and also mutes the distance scanner.
/// </summary>
void NewStone () {
		
	if(activeStone)Destroy(activeStone);

	SmileLCD.renderer.enabled = false;
	distanceText.renderer.enabled = true;
	roundsText.text = roundsLeft.ToString();
	// The "x" shows until the stone is near enough for a number.
	distanceText.text = "x";
	distanceToTarget = 999;
	roundFinished = false;
	overLine = false;
	activeStatus = true;
	
	Vector3 pos = new Vector3 (0, -0.43f, -17.45f);
	Quaternion rot = Quaternion.Euler(0, 40, 0);
	activeStone = Instantiate(standardStone, pos, rot) as GameObject;

	activeStone.rigidbody.centerOfMass = new Vector3 (0,-0.1f,0);	
	GLOBAL.calcStatusAircract = true;

	distanceScannerSound.audio.volume = 0;

}

/// <summary>
/// Reverts the menu button to its first state after 2 seconds, so the confirm tap must come within
/// that window.
/// </summary>
IEnumerator cancelMenuButton() {

	yield return new WaitForSeconds (2);
	StartMenuButton.texture = startMenu;

}


/// <summary>
/// Runs each frame: handles touches, tracks the stone's distance, detects the end of a throw,
/// scrolls the backdrop, moves the camera and runs the turbulence cycle.
/// </summary>
void Update () {
		
		for (int a=0;a<Input.touchCount;a++) {

			if(Input.GetTouch(a).phase == TouchPhase.Moved) {
				Vector2 delta = Input.GetTouch(a).deltaPosition;

				// A drag pushes only a human team's stone and only before it crosses z = -14.
				// Forward force is delta.y times throwForce while sideways force is delta.x
				// divided by it, e.g. throwForce 2 and a drag of (10, 20) pixels give 5 sideways
				// and 40 forward.
				if(activeStone && GLOBAL.activeTeamAircraft != "AI" && activeStatus == true){
					activeStone.rigidbody.AddForce(0,0, delta.y * GLOBAL.throwForce);
					activeStone.rigidbody.AddForce(delta.x/GLOBAL.throwForce,0,0);
				}

				// On the winner screen, once the menu button shows, horizontal drags spin the
				// suitcase.
				if(winnerSuitcase.active == true && StartMenuButton.enabled == true){
					suitcase.rigidbody.AddTorque(0, -delta.x,0);
				}

			}
		

			if (Input.GetTouch(a).phase == TouchPhase.Began) {

				// The first touch on the winner screen opens the suitcase once and shows the menu
				// button.
				if(winnerSuitcase.active == true && suitcaseOpened == false){ 
					suitcase.animation.Play();
					suitcaseOpened = true;
					StartMenuButton.enabled = true;
				}

			}	

			
			if(Input.GetTouch(a).phase == TouchPhase.Ended) {
			
			
				Vector2 touchPosMouse = Input.GetTouch(a).position;
				
				// Tapping the poster swaps it for the suitcase.
				if(winnerPosterGUI.HitTest(touchPosMouse, mainCamera.camera) && winnerPosterGUI.enabled == true){
					winnerPosterGUI.enabled = false;
					winnerPoster.SetActiveRecursively(false);
					winnerSuitcase.SetActiveRecursively(true);	
							
				}	

					// Two-tap confirm: the first tap swaps to startConfirm and starts the 2-second
					// revert, and a second tap while it shows loads Airbase. The confirm check
					// runs before the swap, so one tap cannot do both.
					if (StartMenuButton.HitTest(touchPosMouse, mainCamera.camera) && StartMenuButton.enabled == true) {
						if(StartMenuButton.texture == startConfirm)Application.LoadLevel("Airbase");
						if(StartMenuButton.texture == startMenu){
							StartMenuButton.texture = startConfirm;
							StartCoroutine(cancelMenuButton());
						}
					}
				
			}		
	}

if(activeStone){
		// Past z = -14 the throw is released: input stops and the distance is measured each frame.
		if(activeStone.transform.position.z > -14){		
			activeStatus = false;
		
			distanceToTarget = Vector3.Distance(activeStone.transform.position, topScoreMarker.transform.position);

				// Under 10 units the readout shows one decimal; under 7 the scanner plays, rising
				// in pitch and volume as the stone nears, e.g. at 0 units pitch 1.15 and volume
				// 1.5, at 5 units pitch 0.575 and volume about 0.56.
				if(distanceToTarget < 10){
					
					distanceText.text = distanceToTarget.ToString("0.0");

					if(distanceToTarget < 7){

							if(!distanceScannerSound.audio.isPlaying)distanceScannerSound.audio.Play();
							distanceScannerSound.audio.pitch = 1.15f / ((distanceToTarget / 5) + 1);       					
							distanceScannerSound.audio.volume = 1.5f / ((distanceToTarget / 3) + 1);
					}


 				}else if(!(distanceToTarget >= 999) && !(distanceToTarget <= 10.0f)){				

					// From just over 10 up to 999 the readout shows whole units and the scanner
					// stops.
					distanceText.text = distanceToTarget.ToString("0");
	
					distanceScannerSound.audio.Stop();
				}

		
		}
}

// A throw ends when the stone rests past z = -14 or drops below y = -8; && binds tighter than ||,
// so these are the two alternatives. The check repeats every frame, so the calcStatusAircract flag
// keeps calcScore from starting more than once.
if(activeStone && activeStone.rigidbody.IsSleeping() && activeStone.transform.position.z > -14 || activeStone && activeStone.transform.position.y < -8){

			roundFinished = true;

		if(activeStone.rigidbody.IsSleeping()){
			activeStone.tag = "InactiveStone";
	
			if(GLOBAL.calcStatusAircract == true){
				GLOBAL.calcStatusAircract = false;
				StartCoroutine(calcScore("ok"));	
			}
		}

			if(activeStone){
				// A fallen stone still gets scored with its last measured distance; one that falls
				// before reaching z = -14 still has 999 and scores 0.
				if(activeStone.transform.position.y < -8 && GLOBAL.calcStatusAircract == true){
					GLOBAL.calcStatusAircract = false;
					StartCoroutine(calcScore("ok"));	
				}
			}


}

// Scrolls the aerial backdrop leftwards at scrollSpeed, e.g. after 10 seconds at 0.5 the offset is
// -5.
float offset = Time.time * scrollSpeed;
aerialView.renderer.material.mainTextureOffset = new Vector2 (-offset, 0);




		
		  // A Lerp by (deltaTime / 2) * smooth eases the camera; at 60 fps and smooth 3 it closes
		  // about 2.5% of the gap per frame. The winner screen and a stone past z = -2.5 both park
		  // it at z = -4.5, and otherwise it trails the stone by cameraStoneDistance.
		  if(winnerSuitcase.active == true){ 

  				mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position,new Vector3(0,0,-4.5f), (Time.deltaTime/2)*smooth);

		 }else{

		  		if(activeStone){	
			  		if (activeStone.transform.position.z < -2.5f) {
			  			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position,new Vector3(0,0,activeStone.transform.position.z-cameraStoneDistance), (Time.deltaTime/2)*smooth);
			  		} else if(activeStone){
			  			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position,new Vector3(0,0,-4.5f), (Time.deltaTime/2)*smooth);
			  		}
			  	}	
		 }

if (turbulense == true){
	// Decay starts 230 frames after onset and lowers extraStrength by 0.01 per frame until it is
	// 0.05 or less, e.g. 0.5 takes about 45 frames; the sound is stopped on each of those frames.
	if(extraStrength > 0.05f && lastCount + 230 < Time.frameCount){

			extraStrength-= 0.01f;
			turbulenceOver = true;
			turbulence.audio.Stop();

	}

	// Onset needs an exact frame match, which frameCount reaches since it rises by one per frame;
	// the burst then picks the next gap of 1500 to 3500 frames counted from this frame.
	if(lastCount + R1 == Time.frameCount){

			float randomPower = Random.Range(0.3f,0.7f);
			turbulenceOver = false;
			fastenSeatBelts.audio.Play();
			turbulence.audio.Play();
			extraStrength = randomPower;
			R1 = Random.Range(1500,3500);
			lastCount = Time.frameCount;

	}

		// Moves the gaffer toward a fresh random point inside a sphere of radius
		// turbulenseStrength + extraStrength each frame, so the jitter grows during bursts.
		gaffer.transform.position = Vector3.Lerp(gaffer.transform.position, Random.insideUnitSphere * (turbulenseStrength + extraStrength), Time.deltaTime/4*smooth);	
}		

// During a burst, a stone short of z = 2 gets a random vertical force from -5.5 to 9.5 each frame,
// upward on average.
if(activeStone && turbulenceOver == false){
	if(!(activeStone.transform.position.z >= 2)){
			activeStone.rigidbody.AddForce(0, Random.Range(-5.5f,9.5f),0);
	}

}
}

/// <summary>
/// Scores the finished stone for the active team, passes the turn, and either starts the next stone
/// or ends the game.
/// </summary>
IEnumerator calcScore (string param) {

		distanceScannerSound.audio.Stop();

		// Returns at once after the last round or once a winner is shown.
		if(roundsLeft <= 0 || winner == true){
			yield break;
		}

		float distanceResult;

		// Points are 10 minus the distance, floored at 0, e.g. 2.3 gives 7.7; distances from 10 to
		// 12 give a negative value that the clamp sets to 0, and 12 or more give 0 directly.
		if(distanceToTarget < 12){
		
			distanceResult = 10 - distanceToTarget;

			if(distanceResult < 0){distanceResult = 0;}
	
		}else distanceResult = 0;

		// Within 3.5 units the smiley replaces the readout and applause follows after a random 0.5
		// to 1 second, delaying the turn change by up to 2 seconds.
		if(distanceToTarget < 3.5f){
			distanceText.renderer.enabled = false;
			SmileLCD.renderer.enabled = true;
			yield return new WaitForSeconds (Random.Range(0.5f,1f));
			applause.audio.Play();
			yield return new WaitForSeconds (1);			
		}
			
		if(GLOBAL.activeTeamAircraft == "T1"){ 
			// The float points are added before the int cast, so the fraction is dropped for each
			// stone, e.g. a total of 12 plus 7.7 becomes 19.
			team1TotalScore = (int)(team1TotalScore + distanceResult);
			GuiBonusT1.text = team1TotalScore.ToString("0");
			SetIconAlpha(teamOneIconGUI, 0.25f);
			teamOneIconGUI.texture = teamOneIcon[T1Logo];
		}
		if(GLOBAL.activeTeamAircraft == "T2"){ 
			team2TotalScore = (int)(team2TotalScore + distanceResult);
			GuiBonusT2.text = team2TotalScore.ToString("0");
			SetIconAlpha(teamTwoIconGUI, 0.25f);
			teamTwoIconGUI.texture = teamTwoIcon[T2Logo];
		}
		if(GLOBAL.activeTeamAircraft == "T3"){ 
			team3TotalScore = (int)(team3TotalScore + distanceResult);
			GuiBonusT3.text = team3TotalScore.ToString("0");
			SetIconAlpha(teamThreeIconGUI, 0.25f);
			teamThreeIconGUI.texture = teamThreeIcon[T3Logo];
		}
		if(GLOBAL.activeTeamAircraft == "T4"){ 
			team4TotalScore = (int)(team4TotalScore + distanceResult);
			GuiBonusT4.text = team4TotalScore.ToString("0");
			SetIconAlpha(teamFourIconGUI, 0.25f);
			teamFourIconGUI.texture = teamFourIcon[T4Logo];
		}
		if(GLOBAL.activeTeamAircraft == "AI"){ 
			teamAITotalScore = (int)(teamAITotalScore + distanceResult);
			GuiBonusAI.text = teamAITotalScore.ToString("0");
			SetIconAlpha(teamAIIcon, 0.25f);
		}		
			

		// The turn passes to the next team in order; wrapping back to the first team completes a
		// round and costs one from roundsLeft, except in training. With three teams lastTeam goes
		// 0, 1, 2, 0, and the drop happens on the third throw.
		if(lastTeam < (GLOBAL.duellTeams.length -1))lastTeam += 1;else {
			lastTeam = 0;
			if(GLOBAL.trainingModus == false)roundsLeft -= 1;
			roundsText.text = roundsLeft.ToString();
		}

		// Highlights the new active team's icon at full alpha.
		GLOBAL.activeTeamAircraft = (string)GLOBAL.duellTeams[lastTeam];


	if(GLOBAL.activeTeamAircraft == "T1"){
	SetIconAlpha(teamOneIconGUI, 1f);
	teamOneIconGUI.texture = teamOneIcon[T1Logo];
}	
if(GLOBAL.activeTeamAircraft == "T2"){
	SetIconAlpha(teamTwoIconGUI, 1f);
	teamTwoIconGUI.texture = teamTwoIcon[T2Logo];
}
if(GLOBAL.activeTeamAircraft == "T3"){
	SetIconAlpha(teamThreeIconGUI, 1f);
	teamThreeIconGUI.texture = teamThreeIcon[T3Logo];
}
if(GLOBAL.activeTeamAircraft == "T4"){
	SetIconAlpha(teamFourIconGUI, 1f);
	teamFourIconGUI.texture = teamFourIcon[T4Logo];
}	
if(GLOBAL.activeTeamAircraft == "AI"){
	SetIconAlpha(teamAIIcon, 1f);
}


// Starts the next throw the same way Start does; otherwise, outside training, ranks the teams.
if(roundsLeft > 0){if(GLOBAL.activeTeamAircraft == "AI")StartCoroutine(NewStoneAI());else NewStone();}

else{ if(GLOBAL.trainingModus == false){

// Parallel name and score lists used for ranking.
UnityScript.Lang.Array TeamNamesArray = new UnityScript.Lang.Array();
UnityScript.Lang.Array ScoreArray = new UnityScript.Lang.Array();
UnityScript.Lang.Array SortedTeamsArray = new UnityScript.Lang.Array();

TeamNamesArray.Clear();
ScoreArray.Clear();

		// Builds two parallel lists, team names and their scores, in turn order. The AI is always
		// pushed last, so only the last slot also checks for AI.
		if(teamCount==2){ 
		TeamNamesArray.Push(GLOBAL.duellTeams[0]);if((string)GLOBAL.duellTeams[0] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[0] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[0] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[0] == "T4")ScoreArray.Push(team4TotalScore);	
		TeamNamesArray.Push(GLOBAL.duellTeams[1]);if((string)GLOBAL.duellTeams[1] == "AI")ScoreArray.Push(teamAITotalScore);if((string)GLOBAL.duellTeams[1] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[1] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[1] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[1] == "T4")ScoreArray.Push(team4TotalScore);	
		}
		if(teamCount==3){ 
		TeamNamesArray.Push(GLOBAL.duellTeams[0]);if((string)GLOBAL.duellTeams[0] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[0] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[0] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[0] == "T4")ScoreArray.Push(team4TotalScore);	
		TeamNamesArray.Push(GLOBAL.duellTeams[1]);if((string)GLOBAL.duellTeams[1] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[1] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[1] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[1] == "T4")ScoreArray.Push(team4TotalScore);	
		TeamNamesArray.Push(GLOBAL.duellTeams[2]);if((string)GLOBAL.duellTeams[2] == "AI")ScoreArray.Push(teamAITotalScore);if((string)GLOBAL.duellTeams[2] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[2] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[2] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[2] == "T4")ScoreArray.Push(team4TotalScore);	
		}
		if(teamCount==4){ 
		TeamNamesArray.Push(GLOBAL.duellTeams[0]);if((string)GLOBAL.duellTeams[0] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[0] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[0] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[0] == "T4")ScoreArray.Push(team4TotalScore);	
		TeamNamesArray.Push(GLOBAL.duellTeams[1]);if((string)GLOBAL.duellTeams[1] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[1] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[1] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[1] == "T4")ScoreArray.Push(team4TotalScore);	
		TeamNamesArray.Push(GLOBAL.duellTeams[2]);if((string)GLOBAL.duellTeams[2] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[2] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[2] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[2] == "T4")ScoreArray.Push(team4TotalScore);	
		TeamNamesArray.Push(GLOBAL.duellTeams[3]);if((string)GLOBAL.duellTeams[3] == "AI")ScoreArray.Push(teamAITotalScore);if((string)GLOBAL.duellTeams[3] == "T1")ScoreArray.Push(team1TotalScore);if((string)GLOBAL.duellTeams[3] == "T2")ScoreArray.Push(team2TotalScore);	if((string)GLOBAL.duellTeams[3] == "T3")ScoreArray.Push(team3TotalScore);	if((string)GLOBAL.duellTeams[3] == "T4")ScoreArray.Push(team4TotalScore);	
		}

float[] ScoreArrayU = ScoreArray.ToBuiltin(typeof(float)) as float[];
string[] TeamNamesU = TeamNamesArray.ToBuiltin(typeof(string)) as string[];
// Sorts the scores ascending and moves each name with its score, so the last entry holds the top
// score and its team.
System.Array.Sort(ScoreArrayU, TeamNamesU);

UnityScript.Lang.Array ScoreResult = new UnityScript.Lang.Array(ScoreArrayU);
UnityScript.Lang.Array TeamNamesResult = new UnityScript.Lang.Array(TeamNamesU);


	SortedTeamsArray.Clear();

	int h;
	// Compares every entry before the last with the top score, and each one equal to it is a tie;
	// e.g. sorted scores 12, 15, 15 add the name in position 1 and set duellNew.
	for (h = 0; h < ScoreResult.length-1; h++) {

			if((float)ScoreResult[h] == (float)ScoreResult[ScoreResult.length-1]){
		
					SortedTeamsArray.Push(TeamNamesResult[h]);
					duellNew = true;

			}

	}
	if(duellNew == true){

		SetIconAlpha(teamOneIconGUI, 0.03f);
		SetIconAlpha(teamTwoIconGUI, 0.03f);
		SetIconAlpha(teamThreeIconGUI, 0.03f);
		SetIconAlpha(teamFourIconGUI, 0.03f);
		SetIconAlpha(teamAIIcon, 0.03f);

		// Adds the top team itself, so the list holds all tied teams.
		SortedTeamsArray.Push(TeamNamesResult[TeamNamesResult.length-1]);

				// Resets the team flags so that only the tied teams are flagged when the scene
				// reloads.
				GLOBAL.duellTeams.Clear();
				GLOBAL.teamOne = false;
				GLOBAL.teamTwo = false;
				GLOBAL.teamThree = false;
				GLOBAL.teamFour = false;
				GLOBAL.teamAI = false;

				foreach (string tiedTeam in SortedTeamsArray) {
					if(tiedTeam == "T1"){GLOBAL.teamOne = true;}
					if(tiedTeam == "T2"){GLOBAL.teamTwo = true;}
					if(tiedTeam == "T3"){GLOBAL.teamThree = true;}
					if(tiedTeam == "T4"){GLOBAL.teamFour = true;}
					if(tiedTeam == "AI"){GLOBAL.teamAI = true;}
				} 

		// Marks the reload as a duel and loads the Aircraft scene with only the tied teams' flags
		// set.
		GLOBAL.duell = true;

				Application.LoadLevel ("Aircraft");
	
	}else{

// With no tie the last sorted entry wins; setting winner makes later calcScore calls return at
// once.
winner = true;
object winnerTotalScore = ScoreResult[ScoreResult.length-1];
string winnerTeam = (string)TeamNamesResult[ScoreResult.length-1];

// Dims all five icons to 0.25 with their logos, then raises the winner's icon to full.
SetIconAlpha(teamOneIconGUI, 0.25f);
teamOneIconGUI.texture = teamOneIcon[T1Logo];
SetIconAlpha(teamTwoIconGUI, 0.25f);
teamTwoIconGUI.texture = teamTwoIcon[T2Logo];
SetIconAlpha(teamThreeIconGUI, 0.25f);
teamThreeIconGUI.texture = teamThreeIcon[T3Logo];
SetIconAlpha(teamFourIconGUI, 0.25f);
teamFourIconGUI.texture = teamFourIcon[T4Logo];
SetIconAlpha(teamAIIcon, 0.25f);	


WinnerTeamTotalScore.text = winnerTotalScore.ToString();

				// Winner art comes from that team's stone array at its logo index, plus its colour
				// texture.
				if(winnerTeam == "T1"){
					WinnerTeamTex.texture = newStoneAce[T1Logo];
					WinnerTeamColorTex.texture = newStoneAceColor;
					SetIconAlpha(teamOneIconGUI, 1f);
					teamOneIconGUI.texture = teamOneIcon[T1Logo];
				}			
				if(winnerTeam == "T2"){
					WinnerTeamTex.texture = newStoneCharlie[T2Logo];
					WinnerTeamColorTex.texture = newStoneCharlieColor;
					SetIconAlpha(teamTwoIconGUI, 1f);
					teamTwoIconGUI.texture = teamTwoIcon[T2Logo];
				}						
				if(winnerTeam == "T3"){
					WinnerTeamTex.texture = newStoneDuff[T3Logo];
					WinnerTeamColorTex.texture = newStoneDuffColor;
					SetIconAlpha(teamThreeIconGUI, 1f);
					teamThreeIconGUI.texture = teamThreeIcon[T3Logo];
				}						
				if(winnerTeam == "T4"){
					WinnerTeamTex.texture = newStoneBaker[T4Logo];
					WinnerTeamColorTex.texture = newStoneBakerColor;
					SetIconAlpha(teamFourIconGUI, 1f);
					teamFourIconGUI.texture = teamFourIcon[T4Logo];
				}			
				if(winnerTeam == "AI"){
					WinnerTeamTex.texture = newWinnerAI;
					WinnerTeamColorTex.texture = newWinnerAIColor;
					SetIconAlpha(teamAIIcon, 1f);
				}

		
				// Shows the poster; a tap on it in Update swaps in the suitcase, and opening the
				// suitcase shows the menu button.
				winnerPoster.SetActiveRecursively(true);
				winnerPosterGUI.enabled = true;
				applause.audio.Play();

				}


		}
}

}

/// <summary>
/// Applies the AI shot force each physics step while the stone is behind z = -14; only NewStoneAI
/// sets the flags, so human stones get no force here.
/// </summary>
void FixedUpdate () {

if(activeStone){

float speedModif;

	if(activeStone.transform.position.z < -14){
		speedModif = 1.0f;
		// The forward push is 2 + randomNumber, 3.3 to 6.5; left and right shots add a sideways
		// push of 0.3 + randomNumber2, 0.3 to 2.3, in their direction. speedModif is 1, so it
		// leaves the values unchanged.
		if(AIshoot == true)activeStone.rigidbody.AddForce (0,0, (2+randomNumber) * speedModif);
		if(AIshootToLeft == true)activeStone.rigidbody.AddForce ((-0.3f - randomNumber2) * speedModif,0 , (2+randomNumber) * speedModif);
		if(AIshootToRight == true)activeStone.rigidbody.AddForce ((0.3f + randomNumber2) * speedModif,0 , (2+randomNumber) * speedModif);
	}

}
	
}
}
