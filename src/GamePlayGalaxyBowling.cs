/*
 * Runs one bowling match in the galaxy scene: it builds the team order from the global team flags
 * and spawns a stone for each throw. It moves the stone by touch drag, or by timed force flags
 * when the AI team is throwing. Once the stone settles past the throw zone or falls off, it scores
 * the throw by distance to the target marker and hands the turn to the next team. When the rounds
 * run out it either shows the sole winner or reloads the level as a tie-break duel. It also drives
 * the camera follow, the scrolling backdrop and random turbulence.
 */
using UnityEngine;

using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GamePlayGalaxyBowling : MonoBehaviour {

	public GameObject fastenSeatBelts;
	public GameObject turbulence;
	public GameObject applause;

	/// <summary>
	/// Score labels for each team; only those of playing teams are enabled in Start.
	/// </summary>
	public GUIText GuiBonusT1;
	public GUIText GuiBonusT2;
	public GUIText GuiBonusT3;
	public GUIText GuiBonusT4;
	public GUIText GuiBonusAI;
	/// <summary>
	/// Running totals, kept as ints, so each throw's fractional bonus is cut off when added.
	/// </summary>
	public int team1TotalScore = 0;
	public int team2TotalScore = 0;
	public int team3TotalScore = 0;
	public int team4TotalScore = 0;
	public int teamAITotalScore = 0;
	/// <summary>
	/// Plain and colour textures for the winner poster, one pair per human team.
	/// </summary>
	public Texture2D newStoneAce;
	public Texture2D newStoneAceColor;
	public Texture2D newStoneCharlie;
	public Texture2D newStoneCharlieColor;
	public Texture2D newStoneDuff;
	public Texture2D newStoneDuffColor;
	public Texture2D newStoneBaker;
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
	public GUITexture StartMenuButton;
	public Texture2D startMenu;
	public Texture2D startConfirm;
	/// <summary>
	/// Set once a sole winner is shown; from then on calcScore does nothing.
	/// </summary>
	private bool winner = false;
	/// <summary>
	/// Makes the first touch on the winner suitcase play its animation only once.
	/// </summary>
	private bool suitcaseOpened = false;
	/// <summary>
	/// Set when the top score is tied, which switches the end of the match to a rematch.
	/// </summary>
	private bool duellNew = false;
	
	public GameObject SmileLCD;
	public GameObject topScoreMarker;
	public TextMesh distanceText;
	public TextMesh roundsText;
	/// <summary>
	/// Distance from the current stone to topScoreMarker; 999 means not measured yet for this
	/// stone.
	/// </summary>
	private float distanceToTarget;
	/// <summary>
	/// Full rounds still to play; it drops by one each time every team has thrown once.
	/// </summary>
	private int roundsLeft = 10;
	
	public GUITexture teamOneIcon;
	public GUITexture teamTwoIcon;
	public GUITexture teamThreeIcon;
	public GUITexture teamFourIcon;
	public GUITexture teamAIIcon;
	public Texture2D teamOneIconOFF;
	public Texture2D teamOneIconON;
	public Texture2D teamTwoIconOFF;
	public Texture2D teamTwoIconON;
	public Texture2D teamThreeIconOFF;
	public Texture2D teamThreeIconON;
	public Texture2D teamFourIconOFF;
	public Texture2D teamFourIconON;
	public Color teamOneColor;
	public Color teamTwoColor;
	public Color teamThreeColor;
	public Color teamFourColor;
	public Color teamAIColor;
	
	public int teamCount;
	public bool roundFinished = false;
	public bool overLine = false;
	/// <summary>
	/// Player drag only moves the stone while this is true; it goes false once the stone passes z =
	/// -14.
	/// </summary>
	private bool activeStatus = true;
	
	private GameObject activeStone;
	/// <summary>
	/// Index into GLOBAL.duellTeams of the team whose turn it is.
	/// </summary>
	private int lastTeam = 0;

	/// <summary>
	/// Frames between one turbulence burst and the next; the first gap is 100 and later gaps are
	/// drawn from 1500 to 3499.
	/// </summary>
	int R1 = 100;
	
	/// <summary>
	/// Shot flags set by NewStoneAI and read by FixedUpdate, which turns them into forces on the
	/// stone.
	/// </summary>
	bool AIshoot = false;
	bool AIshootToLeft = false;
	bool AIshootToRight = false;
	int randomShootType = 0;
	float randomNumber = 0;
	float randomNumber2 = 0;
	
	public float scrollSpeed = 0.5F;
	public GameObject aerialView;
	public float smooth = 3.0f;
	public GameObject mainCamera;
	public GameObject GALAXY;
	public GameObject standardStone;
	public GameObject gaffer;
	public bool turbulense = false;
	public float turbulenseStrength = 2f;
	public float extraStrength;
	/// <summary>
	/// Frame count that the turbulence timers count from.
	/// </summary>
	int lastCount = 1000;
	/// <summary>
	/// False while a turbulence burst is shaking the stone; the burst ends 230 frames after it
	/// starts.
	/// </summary>
	private bool turbulenceOver = true;
	string deviceGeneration = "";
	
	/// <summary>
	/// Color is a value type, so the colour is copied, its alpha changed and the copy assigned
	/// back; setting icon.color.a directly would not compile.
	/// </summary>
	private void SetIconAlpha(GUITexture icon, float alpha) {
		Color iconColor = icon.color;
		iconColor.a = alpha;
		icon.color = iconColor;
	}
	
	/////////////////////////////////
	// Use this for initialization //
	/////////////////////////////////
	public IEnumerator Start () {
		// Teams 1 and 2 play only when the scene starts with no team chosen.
		if (!GLOBAL.teamOne && !GLOBAL.teamTwo && !GLOBAL.teamThree && !GLOBAL.teamFour && !GLOBAL.teamAI) {
			// Start is a coroutine, so Unity can run its one-second wait below before the first
			// stone spawns.
			GLOBAL.teamOne = true;
			GLOBAL.teamTwo = true;
		}
		
		// The device generation name picks the camera field of view: 70 on iPhone4 and
		// iPodTouch4Gen, unchanged on older devices. On iPad1Gen it turns off portrait
		// autorotation.
		deviceGeneration = iPhoneSettings.generation.ToString();
		if (deviceGeneration == "iPodTouch1Gen" || 
			deviceGeneration == "iPodTouch2Gen" ||
			deviceGeneration == "iPhone" ||
			deviceGeneration == "iPhone3G"
			) {
				
			} else if (deviceGeneration == "iPhone3GS" ||
				deviceGeneration == "iPodTouch3Gen"
				) {
				} else if (deviceGeneration == "iPhone4" ||
					deviceGeneration == "iPodTouch4Gen"
					) {
						mainCamera.camera.fieldOfView = 70;
					} else if (deviceGeneration == "iPad1Gen") {
						//kein retina iPad
						iPhoneKeyboard.autorotateToPortrait = (false);
						iPhoneKeyboard.autorotateToPortraitUpsideDown = (false);
					}
		
		// Sets the turbulence base 1200 frames ahead, so the first burst (lastCount + R1) comes
		// 1300 frames after the scene starts.
		lastCount = Time.frameCount + 1200;
		suitcaseOpened = false;
		
		// Copies the inspector team colours into GLOBAL for other scripts to read.
		GLOBAL.teamOneColor = teamOneColor;
		GLOBAL.teamTwoColor = teamTwoColor;
		GLOBAL.teamThreeColor = teamThreeColor;
		GLOBAL.teamFourColor = teamFourColor;
		GLOBAL.teamAIColor = teamAIColor;
		
		
		yield return new WaitForSeconds(1);
		
		// Icon alpha has three levels here: 0.03 for a team not playing, 0.25 with the OFF texture
		// for a team that is waiting, and 1 with the ON texture for the team on turn.
		SetIconAlpha(teamOneIcon, 0.03f);
		SetIconAlpha(teamTwoIcon, 0.03f);
		SetIconAlpha(teamThreeIcon, 0.03f);
		SetIconAlpha(teamFourIcon, 0.03f);
		SetIconAlpha(teamAIIcon, 0.03f);
		
		// A duel (tie-break) always lasts 10 rounds and leaves the start-menu button hidden; a
		// normal match takes its round count from GLOBAL.stonesPerEnd.
		if (GLOBAL.duell == true) {
			roundsLeft = 10;
			
			// Teams are pushed in the fixed order T1, T2, T3, T4, AI, so turn order follows that
			// order and AI, if present, is always the last entry.
			GLOBAL.duellTeams = new Array();
			GLOBAL.duellTeams.Clear();
			if (GLOBAL.teamOne == true) {
				GLOBAL.duellTeams.Push ("T1");
				GuiBonusT1.enabled = true;
			}
			if (GLOBAL.teamTwo == true) {
				GLOBAL.duellTeams.Push ("T2");
				GuiBonusT2.enabled = true;
			}
			if (GLOBAL.teamThree == true) {
				GLOBAL.duellTeams.Push ("T3");
				GuiBonusT3.enabled = true;
			}
			if (GLOBAL.teamFour == true) {
				GLOBAL.duellTeams.Push ("T4");
				GuiBonusT4.enabled = true;
			}
			if (GLOBAL.teamAI == true) {
				GLOBAL.duellTeams.Push ("AI");
				GuiBonusAI.enabled = true;
			}
			teamCount = GLOBAL.duellTeams.length;
			
		} else {
			roundsLeft = GLOBAL.stonesPerEnd;
			
			GLOBAL.duellTeams = new Array();
			GLOBAL.duellTeams.Clear();
			if (GLOBAL.teamOne == true) {
				GLOBAL.duellTeams.Push ("T1");
				GuiBonusT1.enabled = true;
			}
			if (GLOBAL.teamTwo == true) {
				GLOBAL.duellTeams.Push ("T2");
				GuiBonusT2.enabled = true;
			}
			if (GLOBAL.teamThree == true) {
				GLOBAL.duellTeams.Push ("T3");
				GuiBonusT3.enabled = true;
			}
			if (GLOBAL.teamFour == true) {
				GLOBAL.duellTeams.Push ("T4");
				GuiBonusT4.enabled = true;
			}
			if (GLOBAL.teamAI == true) {
				GLOBAL.duellTeams.Push ("AI");
				GuiBonusAI.enabled = true;
			}
			teamCount = GLOBAL.duellTeams.length;
			
			// Only a normal match shows the menu button from the start.
			StartMenuButton.enabled = true;
		}
		
		
		// Dims every playing team's icon to the waiting level before the first team is lit.
		foreach (string teamA in GLOBAL.duellTeams) {
			
			if (teamA == "T1") {
				SetIconAlpha(teamOneIcon, 0.25f);
				teamOneIcon.texture = teamOneIconOFF;
			}
			if (teamA == "T2") {
				SetIconAlpha(teamTwoIcon, 0.25f);
				teamTwoIcon.texture = teamTwoIconOFF;
			}
			if (teamA == "T3") {
				SetIconAlpha(teamThreeIcon, 0.25f);
				teamThreeIcon.texture = teamThreeIconOFF;
			}
			if (teamA == "T4") {
				SetIconAlpha(teamFourIcon, 0.25f);
				teamFourIcon.texture = teamFourIconOFF;
			}
			if (teamA == "AI") {
				SetIconAlpha(teamAIIcon, 0.25f);
			}
			
		}
		
		// The first entry of the list opens the match; this indexing assumes at least one team is
		// set, which the default above ensures when none was chosen.
		GLOBAL.activeTeamAircraft = (string)GLOBAL.duellTeams[0];
		if (GLOBAL.activeTeamAircraft == "T1") {
			SetIconAlpha(teamOneIcon, 1f);
			teamOneIcon.texture = teamOneIconON;
		}
		if (GLOBAL.activeTeamAircraft == "T2") {
			SetIconAlpha(teamTwoIcon, 1f);
			teamTwoIcon.texture = teamTwoIconON;
		}
		if (GLOBAL.activeTeamAircraft == "T3") {
			SetIconAlpha(teamThreeIcon, 1f);
			teamThreeIcon.texture = teamThreeIconON;
		}
		if (GLOBAL.activeTeamAircraft == "T4") {
			SetIconAlpha(teamFourIcon, 1f);
			teamFourIcon.texture = teamFourIconON;
		}
		if (GLOBAL.activeTeamAircraft == "AI") {
			SetIconAlpha(teamAIIcon, 1f);
		}
		
		// AI turns need the coroutine for their timed shot; human turns only need the stone.
		if (GLOBAL.activeTeamAircraft == "AI") StartCoroutine(NewStoneAI()); else NewStone();
		
		
		// Starts the backdrop animation only after the teams and first stone are set up.
		GALAXY.animation.Play();
		
	}
	
	
	/// <summary>
	/// Same reset and spawn as NewStone, then plays one scripted shot: after 1.5 s it picks a shot
	/// type and holds the matching flag for 1.5 s while FixedUpdate pushes the stone.
	/// </summary>
	public IEnumerator NewStoneAI() {
		
		// The previous stone is removed before the next one is made.
		if (activeStone) Destroy (activeStone);
		
		SmileLCD.renderer.enabled = false;
		distanceText.renderer.enabled = true;
		roundsText.text = roundsLeft.ToString();
		distanceText.text = "x";
		distanceToTarget = 999;
		roundFinished = false;
		overLine = false;
		activeStatus = true;
		
		// Every stone starts at the same point behind the z = -14 line, turned 40 degrees about
		// the vertical axis.
		var pos = new Vector3(0, -0.43f, -17.45f);
		var rot = Quaternion.Euler(0, 40, 0);
		activeStone = Instantiate(standardStone, pos, rot) as GameObject;

		// Lowers the centre of mass by 0.1 below the object origin.
		activeStone.rigidbody.centerOfMass = new Vector3(0, -0.1f, 0);
		
		// Arms scoring for this stone; Update clears it when it starts calcScore, so each stone is
		// scored once.
		GLOBAL.calcStatusAircract = true;
		
		yield return new WaitForSeconds(1.5f);
		// Integer Random.Range excludes its maximum, so the type is 0 to 4: 0 and 3 shoot
		// straight, 1 and 4 to the left, 2 to the right.
		randomShootType = Random.Range(0,5);
		randomNumber = Random.Range(1.3f,4.5f);
		randomNumber2 = Random.Range(0,2f);
		if (randomShootType == 0 || randomShootType == 3) {
			AIshoot = true;
			yield return new WaitForSeconds(1.5f);
			AIshoot = false;
			yield return new WaitForSeconds(1);
		}
		if (randomShootType == 1 || randomShootType == 4) {
			AIshootToLeft = true;
			yield return new WaitForSeconds(1.5f);
			AIshootToLeft = false;
			yield return new WaitForSeconds(1);
		}
		if (randomShootType == 2 || randomShootType == 5) {
			AIshootToRight = true;
			yield return new WaitForSeconds(1.5f);
			AIshootToRight = false;
			yield return new WaitForSeconds(1f);
		}
		
	}
	
	
	
	/// <summary>
	/// Resets the LCD, the distance text and the per-stone flags, then spawns a new stone for a
	/// human throw.
	/// </summary>
	public void NewStone(){
		
		if (activeStone) Destroy (activeStone);
		
		SmileLCD.renderer.enabled = false;
		distanceText.renderer.enabled = true;
		roundsText.text = roundsLeft.ToString();
		distanceText.text = "x";
		distanceToTarget = 999;
		roundFinished = false;
		overLine = false;
		activeStatus = true;
		
		var pos = new Vector3(0, -0.43f, -17.45f);
		var rot = Quaternion.Euler(0, 40, 0);
		activeStone = Instantiate(standardStone, pos, rot) as GameObject;

		activeStone.rigidbody.centerOfMass = new Vector3(0, -0.1f, 0);
		
		GLOBAL.calcStatusAircract = true;
		
	}
	
	/// <summary>
	/// Reverts the menu button from its confirm texture to the menu texture after 2 seconds, so a
	/// confirm tap must come within that time.
	/// </summary>
	public IEnumerator cancelMenuButton() {
		yield return new WaitForSeconds(2);
		StartMenuButton.texture = startMenu;
	}
	
	
	/// <summary>
	/// Handles touch input, detects the end of each throw, and moves the camera, backdrop and
	/// turbulence every frame.
	/// </summary>
	public void Update() {
		
		for (var i = 0; i < Input.touchCount; ++i) {
			if (Input.GetTouch(i).phase == TouchPhase.Moved) {
				var delta = Input.GetTouch(i).deltaPosition;
				// Dragging up pushes the stone forward by delta.y times throwForce; sideways drag
				// is divided by throwForce, so larger throw forces make steering weaker.
				if (activeStone && GLOBAL.activeTeamAircraft != "AI" && activeStatus == true) {
					activeStone.rigidbody.AddForce(0, 0, delta.y * GLOBAL.throwForce);
					activeStone.rigidbody.AddForce(delta.x / GLOBAL.throwForce, 0, 0);
				}
				// Once the suitcase is shown and the menu button is on, horizontal drag spins the
				// suitcase.
				if (winnerSuitcase.active == true && StartMenuButton.enabled == true) suitcase.rigidbody.AddTorque(0, delta.x * -1, 0);
			}
			if (Input.GetTouch(i).phase == TouchPhase.Began) {
				// The first touch while the suitcase is shown opens it and enables the menu
				// button.
				if (winnerSuitcase.active == true && suitcaseOpened == false) {
					suitcase.animation.Play();
					suitcaseOpened = true;
					StartMenuButton.enabled = true;
				}
			}
			if (Input.GetTouch(i).phase == TouchPhase.Ended) {
				var touchEnded = Input.GetTouch (i);
				Vector2 touchPosition = touchEnded.position;
				
				// Tapping the winner poster replaces it with the suitcase.
				if (winnerPosterGUI.HitTest( touchPosition, mainCamera.camera )  && winnerPosterGUI.enabled == true) {
					winnerPosterGUI.enabled = false;
					winnerPoster.SetActiveRecursively(false);
					winnerSuitcase.SetActiveRecursively(true);
				}
				if (StartMenuButton.HitTest( touchPosition, mainCamera.camera ) && StartMenuButton.enabled == true) {
					// The confirm check must come before the menu check: in the other order, one
					// tap would set the confirm texture and then load Airbase at once.
					if (StartMenuButton.texture == startConfirm) {
						Application.LoadLevel ("Airbase");
					}
					if (StartMenuButton.texture == startMenu) {
						StartMenuButton.texture = startConfirm;
						StartCoroutine(cancelMenuButton());
					}
				}
				
			}
		}
		
		
		
		
		// Once the stone passes z = -14 the throw is out of the player's hands; from then the
		// distance is measured each frame.
		if (activeStone) if (activeStone.transform.position.z > -14) {
			activeStatus = false;
			distanceToTarget = Vector3.Distance(activeStone.transform.position, topScoreMarker.transform.position);
			
			// Distances under 10 show one decimal (3.46 gives "3.5"); between 10 and 999 they are
			// rounded to whole numbers (23.7 gives "24").
			if (distanceToTarget >= 10) {
				if (distanceToTarget >= 999 || distanceToTarget <= 10) {
					
				} else {
					distanceText.text = distanceToTarget.ToString("0");
				}
			} else {
				distanceText.text = distanceToTarget.ToString("0.0");
			}
			
		}
		
		// A throw ends when the stone comes to rest past the throw line or drops below y = -8 off
		// the lane.
		if (activeStone && activeStone.rigidbody.IsSleeping() && activeStone.transform.position.z > -14 || activeStone && activeStone.transform.position.y < -8) {
			roundFinished = true;
			if (activeStone.rigidbody.IsSleeping()) {
				activeStone.tag = "InactiveStone";
				// calcStatusAircract makes sure calcScore starts only once per stone, even though
				// this check passes every frame until the next stone spawns.
				if (GLOBAL.calcStatusAircract == true) {
					GLOBAL.calcStatusAircract = false;
					StartCoroutine(calcScore("ok"));
				}
			}
			// A fallen stone may never sleep, so this path scores it too; its distance stays at
			// the last measured value.
			if (activeStone) if (activeStone.transform.position.y < -8 && GLOBAL.calcStatusAircract == true) {
				
				GLOBAL.calcStatusAircract = false;
				StartCoroutine(calcScore("ok"));
			}
		}
		
		// Scrolls the aerial backdrop texture sideways at a constant rate over time.
		var offset = Time.time * scrollSpeed;
		
		aerialView.renderer.material.mainTextureOffset = new Vector2 (-offset, 0);
		
		// Each Lerp moves the camera a fraction deltaTime / 2 * smooth of the way; with smooth = 3
		// at 60 fps that is 2.5% per frame. It follows 4 units behind the stone until the stone
		// passes z = -2.5, then settles at z = -4.5.
		if (winnerSuitcase.active == true) mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, new Vector3(0, 0, -4.5f), Time.deltaTime / 2 * smooth);
		else {
			if (activeStone) if (activeStone.transform.position.z < -2.5f) {
				mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, new Vector3(0, 0, activeStone.transform.position.z-4), Time.deltaTime / 2 * smooth);
			} else if (activeStone) mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, new Vector3(0, 0, -4.5f), Time.deltaTime / 2 * smooth);
		}
		
		// Turbulence runs only when the flag is on: a burst fires on a set frame, then fades.
		if (turbulense == true) {
			
			// From 230 frames after a burst, the extra strength drops 0.01 per frame down to 0.05,
			// and the burst counts as over.
			if (extraStrength > 0.05f && lastCount+230 < Time.frameCount) {
				extraStrength -= 0.01f;
				turbulenceOver = true;
				turbulence.audio.Stop();
			}
			
			// Exact frame equality works because Update runs once per frame and frameCount rises
			// by one each time; a new gap R1 is drawn for the next burst.
			if (lastCount+R1 == Time.frameCount) {
				turbulenceOver = false;
				fastenSeatBelts.audio.Play();
				turbulence.audio.Play();
				var X1 = Random.Range(0.3f,0.7f);
				extraStrength = X1;
				
				R1 = Random.Range(1500,3500);
				lastCount = Time.frameCount;
			}
			
			// The gaffer object drifts toward a random point within a sphere whose radius is the
			// base strength plus the current burst strength.
			gaffer.transform.position = Vector3.Lerp(gaffer.transform.position, Random.insideUnitSphere * (turbulenseStrength+extraStrength), Time.deltaTime / 4 * smooth);
		}
		
		// During a burst, a stone still before z = 2 gets a random vertical kick from -5.5 to 9.5
		// each frame.
		if (activeStone && turbulenceOver == false) if (activeStone.transform.position.z < 2) activeStone.rigidbody.AddForce( 0, Random.Range(-5.5f,9.5f), 0);
		
		
	}
	
	/// <summary>
	/// Scores the finished throw, passes the turn on, and at the end of the last round either shows
	/// the winner or starts a tie-break duel.
	/// </summary>
	public IEnumerator calcScore(string param) {
		
		if (roundsLeft > 0 && winner == false) {
			
			float distanceBonus;
			// The bonus is 10 minus the distance, floored at 0: a distance of 3.4 gives 6.6, and
			// 12 or more gives 0.
			if (distanceToTarget < 12) {
				distanceBonus = (10 - distanceToTarget);
				if (distanceBonus < 0) distanceBonus = 0;
			} else {
				distanceBonus = 0;
			}
			
			
			// A throw closer than 3.5 swaps the distance readout for the smiley and plays applause
			// after a short random delay.
			if (distanceToTarget < 3.5f) {
				//LCD Smily
				distanceText.renderer.enabled = false;
				SmileLCD.renderer.enabled = true;
				
				yield return new WaitForSeconds(Random.Range(0.5f, 1f));
				applause.audio.Play();
				yield return new WaitForSeconds(1);
			}
			
			if (GLOBAL.activeTeamAircraft == "T1") {
				// The sum is cast to int, so the fraction is lost: 12 + 6.6 becomes 18.
				team1TotalScore = (int)(team1TotalScore + distanceBonus);
				GuiBonusT1.text = team1TotalScore.ToString("0");
				SetIconAlpha(teamOneIcon, 0.25f);
				teamOneIcon.texture = teamOneIconOFF;
			
			}
			if (GLOBAL.activeTeamAircraft == "T2") {
				team2TotalScore = (int)(team2TotalScore + distanceBonus);
				GuiBonusT2.text = team2TotalScore.ToString("0");
				SetIconAlpha(teamTwoIcon, 0.25f);
				teamTwoIcon.texture = teamTwoIconOFF;
			
			}
			if (GLOBAL.activeTeamAircraft == "T3") {
				team3TotalScore = (int)(team3TotalScore + distanceBonus);
				GuiBonusT3.text = team3TotalScore.ToString("0");
				SetIconAlpha(teamThreeIcon, 0.25f);
				teamThreeIcon.texture = teamThreeIconOFF;
			
			}
			if (GLOBAL.activeTeamAircraft == "T4") {
				team4TotalScore = (int)(team4TotalScore + distanceBonus);
				GuiBonusT4.text = team4TotalScore.ToString("0");
				SetIconAlpha(teamFourIcon, 0.25f);
				teamFourIcon.texture = teamFourIconOFF;
			
			}
			if (GLOBAL.activeTeamAircraft == "AI") {
				teamAITotalScore = (int)(teamAITotalScore + distanceBonus);
				GuiBonusAI.text = teamAITotalScore.ToString("0");
				SetIconAlpha(teamAIIcon, 0.25f);
			
			}
			
			// With three teams the index runs 0, 1, 2 and then wraps to 0, and only the wrap takes
			// one round off roundsLeft.
			if (lastTeam < GLOBAL.duellTeams.length-1) lastTeam += 1; else {
				lastTeam = 0; 
				roundsLeft -= 1;
				roundsText.text = roundsLeft.ToString();
				
			}
			
			
			// Lights the icon of the team now on turn.
			GLOBAL.activeTeamAircraft = (string)GLOBAL.duellTeams[lastTeam];
		
			if (GLOBAL.activeTeamAircraft == "T1") {
				SetIconAlpha(teamOneIcon, 1f);
				teamOneIcon.texture = teamOneIconON;
			
			}
			if (GLOBAL.activeTeamAircraft == "T2") {
				SetIconAlpha(teamTwoIcon, 1f);
				teamTwoIcon.texture = teamTwoIconON;
			
			}
			if (GLOBAL.activeTeamAircraft == "T3") {
				SetIconAlpha(teamThreeIcon, 1f);
				teamThreeIcon.texture = teamThreeIconON;
			
			}
			if (GLOBAL.activeTeamAircraft == "T4") {
				SetIconAlpha(teamFourIcon, 1f);
				teamFourIcon.texture = teamFourIconON;
			
			}
			if (GLOBAL.activeTeamAircraft == "AI") {
				SetIconAlpha(teamAIIcon, 1f);
			
			}
			
			
			// If rounds remain the next team throws; otherwise the final ranking is built.
			if (roundsLeft > 0) if (GLOBAL.activeTeamAircraft == "AI") StartCoroutine(NewStoneAI()); else NewStone();
				else {
					
					var sortScores = new Array();
					var sortTeams = new Array();
					var winners = new Array();
					
					sortScores.Clear();
					sortTeams.Clear();
					// sortTeams and sortScores are parallel lists in turn order. AI can only be
					// the last entry, so only the last index checks for it.
					if (teamCount == 2) {
						sortTeams.Push(GLOBAL.duellTeams[0]);
						if ((string)GLOBAL.duellTeams[0] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T4") sortScores.Push(team4TotalScore);
						
						sortTeams.Push(GLOBAL.duellTeams[1]);
						if ((string)GLOBAL.duellTeams[1] == "AI") sortScores.Push(teamAITotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T4") sortScores.Push(team4TotalScore);
						
						
					}
					if (teamCount == 3) {
						sortTeams.Push(GLOBAL.duellTeams[0]);
						if ((string)GLOBAL.duellTeams[0] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T4") sortScores.Push(team4TotalScore);
						
						sortTeams.Push(GLOBAL.duellTeams[1]);
						if ((string)GLOBAL.duellTeams[1] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T4") sortScores.Push(team4TotalScore);
						
						sortTeams.Push(GLOBAL.duellTeams[2]);
						if ((string)GLOBAL.duellTeams[2] == "AI") sortScores.Push(teamAITotalScore);
						if ((string)GLOBAL.duellTeams[2] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[2] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[2] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[2] == "T4") sortScores.Push(team4TotalScore);
						
						
					}
					if (teamCount == 4) {
						sortTeams.Push(GLOBAL.duellTeams[0]);
						if ((string)GLOBAL.duellTeams[0] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[0] == "T4") sortScores.Push(team4TotalScore);
						
						sortTeams.Push(GLOBAL.duellTeams[1]);
						if ((string)GLOBAL.duellTeams[1] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[1] == "T4") sortScores.Push(team4TotalScore);
						
						sortTeams.Push(GLOBAL.duellTeams[2]);
						if ((string)GLOBAL.duellTeams[2] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[2] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[2] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[2] == "T4") sortScores.Push(team4TotalScore);
						
						sortTeams.Push(GLOBAL.duellTeams[3]);
						if ((string)GLOBAL.duellTeams[3] == "AI") sortScores.Push(teamAITotalScore);
						if ((string)GLOBAL.duellTeams[3] == "T1") sortScores.Push(team1TotalScore);
						if ((string)GLOBAL.duellTeams[3] == "T2") sortScores.Push(team2TotalScore);
						if ((string)GLOBAL.duellTeams[3] == "T3") sortScores.Push(team3TotalScore);
						if ((string)GLOBAL.duellTeams[3] == "T4") sortScores.Push(team4TotalScore);
						
						
					}
					
					float[] scoresArray = (float[])sortScores.ToBuiltin(typeof(float));
					string[] teamsArray = (string[])sortTeams.ToBuiltin(typeof(string));
					
					// Sorts the scores in ascending order and moves the team names with them, so
					// the top score and its team end up last.
					System.Array.Sort( scoresArray, teamsArray);
					
					var sortedScores = new Array ( scoresArray );
					var sortedTeams = new Array ( teamsArray );
					
					
					winners.Clear();
					
					// Every team before the last whose score equals the top score is a tied
					// winner. Example: T1 14, T2 9, AI 14 sorts to 9, 14, 14, which adds the 14 at
					// index 1 and sets duellNew.
					for (var i = 0; i < sortedScores.length-1; i++) {
						if (sortedScores[i].Equals(sortedScores[sortedScores.length-1])) {
							winners.Push(sortedTeams[i]);
							duellNew = true;
						}
					}

					if (duellNew == true) {
						
						SetIconAlpha(teamOneIcon, 0.03f);
						SetIconAlpha(teamTwoIcon, 0.03f);
						SetIconAlpha(teamThreeIcon, 0.03f);
						SetIconAlpha(teamFourIcon, 0.03f);
						SetIconAlpha(teamAIIcon, 0.03f);
						// The last sorted team is also top, so it joins the tied teams.
						winners.Push(sortedTeams[sortedTeams.length-1]);
						GLOBAL.duellTeams.Clear();
						GLOBAL.teamOne = false;
						GLOBAL.teamTwo = false;
						GLOBAL.teamThree = false;
						GLOBAL.teamFour = false;
						GLOBAL.teamAI = false;
						
						foreach (string teamA in winners) {
							if (teamA == "T1") GLOBAL.teamOne = true;
							if (teamA == "T2") GLOBAL.teamTwo = true;
							if (teamA == "T3") GLOBAL.teamThree = true;
							if (teamA == "T4") GLOBAL.teamFour = true;
							if (teamA == "AI") GLOBAL.teamAI = true;
						}
						
						// Keeps only the tied teams' flags set and reloads the Aircraft level in
						// duel mode; Start reads those flags to build the team list.
						GLOBAL.duell = true;
						Application.LoadLevel ("Aircraft");
					} else {
						// No tie: the last sorted team is the sole winner, and this flag stops any
						// further scoring.
						winner = true;
						
						var winnerScore = sortedScores[sortedScores.length-1];
						string winnerTeam = (string)sortedTeams[sortedTeams.length-1];
						
						SetIconAlpha(teamOneIcon, 0.25f);
						teamOneIcon.texture = teamOneIconOFF;
						SetIconAlpha(teamTwoIcon, 0.25f);
						teamTwoIcon.texture = teamTwoIconOFF;
						SetIconAlpha(teamThreeIcon, 0.25f);
						teamThreeIcon.texture = teamThreeIconOFF;
						SetIconAlpha(teamFourIcon, 0.25f);
						teamFourIcon.texture = teamFourIconOFF;
						SetIconAlpha(teamAIIcon, 0.25f);
						
						// The winner's score, its poster textures and its lit icon are shown
						// together.
						WinnerTeamTotalScore.text = winnerScore.ToString();
						if (winnerTeam == "T1") {
							WinnerTeamTex.texture = newStoneAce;
							WinnerTeamColorTex.texture = newStoneAceColor;
							SetIconAlpha(teamOneIcon, 1f);
							teamOneIcon.texture = teamOneIconON;
						}
						if (winnerTeam == "T2") {
							WinnerTeamTex.texture = newStoneCharlie;
							WinnerTeamColorTex.texture = newStoneCharlieColor;
							SetIconAlpha(teamTwoIcon, 1f);
							teamTwoIcon.texture = teamTwoIconON;
						}
						if (winnerTeam == "T3") {
							WinnerTeamTex.texture = newStoneDuff;
							WinnerTeamColorTex.texture = newStoneDuffColor;
							SetIconAlpha(teamThreeIcon, 1f);
							teamThreeIcon.texture = teamThreeIconON;
						}
						if (winnerTeam == "T4") {
							WinnerTeamTex.texture = newStoneBaker;
							WinnerTeamColorTex.texture = newStoneBakerColor;
							SetIconAlpha(teamFourIcon, 1f);
							teamFourIcon.texture = teamFourIconON;
						}
						if (winnerTeam == "AI") {
							WinnerTeamTex.texture = newWinnerAI;
							WinnerTeamColorTex.texture = newWinnerAIColor;
							SetIconAlpha(teamAIIcon, 1f);
						}
						// The poster is shown first; tapping it in Update swaps it for the
						// suitcase.
						winnerPoster.SetActiveRecursively(true);
						winnerPosterGUI.enabled = true;
						applause.audio.Play();
					}
				}
			
		}
	}
	
	
	/// <summary>
	/// Applies the AI shot forces in the physics step, but only while the stone is still behind z =
	/// -14.
	/// </summary>
	public void FixedUpdate() {
		
		if (activeStone) {
			if (activeStone.transform.position.z < -14) {
				float forceMultiplyier;
				forceMultiplyier = 1f;
				// The forward force is 2 plus a value from 1.3 to 4.5. Left and right shots add a
				// sideways force from 0.3 to 2.3 in their direction.
				if (AIshoot == true) activeStone.rigidbody.AddForce(0, 0, (2+randomNumber) * forceMultiplyier);
				if (AIshootToLeft == true) activeStone.rigidbody.AddForce((-0.3f-randomNumber2) * forceMultiplyier, 0, (2+randomNumber) * forceMultiplyier);
				if (AIshootToRight == true) activeStone.rigidbody.AddForce((0.3f+randomNumber2) * forceMultiplyier, 0, (2+randomNumber) * forceMultiplyier);
			}
		}
		
		
	}
	
}
