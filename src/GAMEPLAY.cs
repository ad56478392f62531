/*
 * Runs a curling match on a touch screen. Update reads finished taps against the menus: match
 * length, stone choice, bonus equipment, gadget stones, help, tutorial, score and end buttons. It
 * then drives the stone in play through throwing, curling, brushing and tilt steering, and moves
 * the camera that follows it. Once the stone stops, faults or is a finished wall stone, calcScore
 * scores it and showPlayerScore adds glossary points; a score poster tap hands over the turn, and
 * after stonesPerEnd times teamCount turns countEndScore fills the end's scoreboard column.
 * EndSummary then starts the next end or closes the game. The methods share the static GLOBAL
 * fields with the stone scripts and the AI player, and NewStone must re-arm the per-stone flags
 * below before each throw.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public partial class GAMEPLAY : MonoBehaviour
{
	//sheet, cameras and stones
	public GameObject mainCamera;
	/// <summary>
	/// Hit tests for the brush button and the download button use this camera with the raw,
	/// unshifted touch position.
	/// </summary>
	public Camera overviewCamera;
	/// <summary>
	/// Distances to this object's position give the distance text, the points for a stone and the
	/// stones that count at the end of an end.
	/// </summary>
	public GameObject HouseCenter;
	/// <summary>
	/// Projected to the screen each frame the hog marker shows, to place the marker over this line.
	/// </summary>
	public Transform HOGLINE;
	public GameObject iceReflection;
	public GameObject ScoreBoard;
	public ScoreBoardMarker roundMarker;
	public GameObject JUMP;
	/// <summary>
	/// Both guards play their up animation when safe rail guards are bought, and their down
	/// animation on the next score poster tap.
	/// </summary>
	public GameObject RailGuardLeft;
	public GameObject RailGuardRight;
	/// <summary>
	/// Drawn beside the stone while the brush button is dragged, and parked at x 0, z 15 when a
	/// shot is scored; its texture switches between brushON and brushOFF.
	/// </summary>
	public GameObject brush;
	public GameObject sparks;
	/// <summary>
	/// calcScore moves it to the stone's x and enables it for 0.3 seconds, then reads
	/// GLOBAL.hitObjectNameTag to detect a come around.
	/// </summary>
	public GameObject ComeAroundChecker;
	/// <summary>
	/// NewStone picks one of these by the stone type string; any type without its own prefab here
	/// falls back to standardStone.
	/// </summary>
	public GameObject standardStone;
	public GameObject burningStone;
	public GameObject explosiveStone;
	public GameObject elevatingStone;
	public GameObject loveStone;
	public GameObject wallStone;
	public GameObject cloneStone;
	// A non-zero rate is needed for the overview camera to ease towards the stone.
	public float smooth = 3.0f;
	// Written by AIPlayerHangar for its throws.
	public float curlRotation;

	//posters and menus
	public GameObject HelpPoster;
	/// <summary>
	/// While this poster is active, taps on confirm1 to confirm8 choose how many of the eight
	/// scoreboard columns are played.
	/// </summary>
	public GameObject selectRoundsPoster;
	public GameObject selectNewStonePoster;
	public GameObject BonusEquipmentPoster;
	public GameObject gadgetStoneSelector;
	public GameObject scorePoster;
	public GameObject duellPoster;
	public GameObject winnerPoster;
	/// <summary>
	/// A tap on the winner poster shows this in its place; while the game is finished a horizontal
	/// drag spins suitcase, and the first later tap opens it.
	/// </summary>
	public GameObject winnerSuitcase;
	public GameObject suitcase;
	public GameObject goldLight;
	public GameObject ShowAchievementsNotification;
	public GameObject downloadFullButton;
	public GameObject tutorialButton;
	public GameObject tutorialPromtBox;
	/// <summary>
	/// Looping marker placed on the hog line's screen position while the stone is near the start
	/// and slow; once the stone passes z 3.3 it shows hogFault.
	/// </summary>
	public GameObject hogMarker;
	/// <summary>
	/// A tap on the meter moves it between two x positions, and Update sets the height of its fill
	/// child from the stone's forward speed.
	/// </summary>
	public GameObject forceMeter;
	public GameObject forceMeterFill;
	/// <summary>
	/// Its alpha climbs towards 0.25 while damageStatus holds and falls back to 0 afterwards, one
	/// step per frame in Update.
	/// </summary>
	public GameObject blood;
	public GameObject teamOneScoreGlow;
	public GameObject teamTwoScoreGlow;
	public GameObject teamThreeScoreGlow;
	public GameObject teamFourScoreGlow;
	public GameObject teamAIScoreGlow;

	//buttons and images
	public GUITexture StoneFunctionButton;
	/// <summary>
	/// Alpha 0 means nothing was bought this turn, so the button may open the equipment poster. A
	/// purchase sets alpha 0.5 and shows the item's texture, which blocks a second purchase until
	/// the score poster tap resets the alpha to 0.
	/// </summary>
	public GUITexture BonusButton;
	public GUITexture StartMenuButton;
	public GUITexture helpButton;
	public GUITexture brushButton;
	public GUITexture showAchievementsButton;
	public GUITexture scoreEndButton;
	public GUITexture scorePosterButton;
	public GUITexture winnerPosterGUI;
	public GUITexture winnerPosterReply;
	public GUITexture HELP;
	public GUITexture GLOSSARY;
	public GUITexture HEAVY;
	/// <summary>
	/// Hidden once the stone leaves the slow start zone, that is passes z 20.07 or reaches forward
	/// speed 2.
	/// </summary>
	public GUITexture hammerReminder;
	public GUITexture warningStripeOne;
	public GUITexture warningStripeTwo;
	public GUITexture tutorialImageHolder;
	/// <summary>
	/// confirmK plays the last K columns. The first tap marks a button with alpha 0.5, clears the
	/// other seven and shows the stone count and time; a second tap on the marked one confirms the
	/// choice.
	/// </summary>
	public GUITexture confirm1;
	public GUITexture confirm2;
	public GUITexture confirm3;
	public GUITexture confirm4;
	public GUITexture confirm5;
	public GUITexture confirm6;
	public GUITexture confirm7;
	public GUITexture confirm8;
	/// <summary>
	/// Stone menu buttons. Gadget1 to Gadget8 give in turn explosive, love, elevating, wall, clone,
	/// burning, spycam and mini stones; Gadget9 goes back to the stone menu.
	/// </summary>
	public GUITexture selectNewStoneStandard;
	public GUITexture selectNewStoneSpecial;
	public GUITexture selectNewStoneGadget1;
	public GUITexture selectNewStoneGadget2;
	public GUITexture selectNewStoneGadget3;
	public GUITexture selectNewStoneGadget4;
	public GUITexture selectNewStoneGadget5;
	public GUITexture selectNewStoneGadget6;
	public GUITexture selectNewStoneGadget7;
	public GUITexture selectNewStoneGadget8;
	public GUITexture selectNewStoneGadget9;
	/// <summary>
	/// Equipment items: alpha 0.5 marks one the team can pay for and 0.1 one it cannot; a tap buys
	/// only at 0.5.
	/// </summary>
	public GUITexture selectSafeRailGuards;
	public GUITexture selectExtraSizeWeight;
	public GUITexture selectExtraCurl;
	public GUITexture selectLockHatch;
	public GUITexture teamOneIcon;
	public GUITexture teamTwoIcon;
	public GUITexture teamThreeIcon;
	public GUITexture teamFourIcon;
	public GUITexture teamAIIcon;
	public GUITexture ScoreBoardSpot1;
	public GUITexture ScoreBoardSpot2;
	public GUITexture ScoreBoardSpot3;
	public GUITexture ScoreBoardSpot4;
	/// <summary>
	/// After an end only one of these is enabled: the spot of the team the turn code skipped, which
	/// throws last in the next end.
	/// </summary>
	public GUITexture HammerSpot1;
	public GUITexture HammerSpot2;
	public GUITexture HammerSpot3;
	public GUITexture HammerSpot4;

	//texts
	public GUIText BonusEquipmentPoints;
	public GUIText BonusGadgetPoints;
	public GUIText GuiBonusT1;
	public GUIText GuiBonusT2;
	public GUIText GuiBonusT3;
	public GUIText GuiBonusT4;
	public GUIText GuiBonusAI;
	public GUIText GuiNameT1;
	public GUIText GuiNameT2;
	public GUIText GuiNameT3;
	public GUIText GuiNameT4;
	public GUIText distanceGuiText;
	public GUIText selectStoneCount;
	public GUIText selectRoundsTime;
	public GUIText tiltText;
	public GUIText tutorialPromtText;
	public GUIText ScorePosterDistance;
	public GUIText ScorePosterGlossary;
	// One cell per end, eight ends on the scoreboard.
	public GUIText[] spot1;
	public GUIText[] spot2;
	public GUIText[] spot3;
	public GUIText[] spot4;
	public GUIText spot1total;
	public GUIText spot2total;
	public GUIText spot3total;
	public GUIText spot4total;
	public Font distanceFont;
	public Font distanceFontSmall;
	public Material distanceMaterial;
	public Material distanceMaterialSmall;

	//textures, sounds and colours
	public Texture2D bonusActiveRailGuard;
	public Texture2D bonusActiveExtraSizeWeight;
	public Texture2D bonusActiveExtraCurl;
	public Texture2D bonusActiveLockHatch;
	public Texture2D brushON;
	public Texture2D brushOFF;
	public Texture2D helpButtonON;
	public Texture2D helpButtonOFF;
	/// <summary>
	/// Put on the hog marker once the stone is past z 3.3.
	/// </summary>
	public Texture2D hogFault;
	public Texture2D SwipeCurl;
	public Texture2D TiltTurn;
	public Texture2D tutorialButtonON;
	public Texture2D tutorialButtonOFF;
	public Texture2D teamOneSpot;
	public Texture2D teamTwoSpot;
	public Texture2D teamThreeSpot;
	public Texture2D teamFourSpot;
	public Texture2D teamAISpot;
	public Texture2D biterTex;
	public Texture2D buttonTex;
	public Texture2D takeoutTex;
	public Texture2D takeoutDoubleTex;
	public Texture2D takeoutTrippleTex;
	public Texture2D comeAroundTex;
	// Indexed by the team's stored logo number.
	public Texture2D[] PlayerOneIcon;
	public Texture2D[] PlayerTwoIcon;
	public Texture2D[] PlayerThreeIcon;
	public Texture2D[] PlayerFourIcon;
	public Texture2D[] newStoneAce;
	public Texture2D[] newStoneCharlie;
	public Texture2D[] newStoneDuff;
	public Texture2D[] newStoneBaker;
	// One image per tutorial phase.
	public Texture2D[] tutorialImage;
	public AudioClip bonusMusicOne;
	public AudioClip bonusMusicTwo;
	public AudioClip bonusMusicThree;
	public AudioClip bonusMusicFour;
	public AudioClip bonusMusicFive;
	public AudioClip bonusMusicSix;
	public Color teamOneColor;
	public Color teamTwoColor;
	public Color teamThreeColor;
	public Color teamFourColor;
	public Color teamAIColor;
	public Color touchMarkerCool;
	public Color touchMarkerWarm;

	//device and camera state
	private string deviceModel = "";
	/// <summary>
	/// Chooses the 256-pixel touch shift, the camera distance and pitch, the power bar and the
	/// glossary offset in calcScore.
	/// </summary>
	private string deviceGeneration = "";
	/// <summary>
	/// "left" pushes a floating stone by the negated tilt force and "right" by the tilt force; any
	/// other value gives no push.
	/// </summary>
	private string iPadOriantation = "";
	/// <summary>
	/// Camera for the gadget button test of the first touch; Update sets it to the main camera for
	/// the device generations whose touches are shifted.
	/// </summary>
	private Camera activeCamera;
	// A float, so that the division by Screen.width in Start keeps its fraction.
	private float mainCameraWidthPixels;
	private float mainCameraWidthPercent;
	private float overViewCameraPersent;
	/// <summary>
	/// Pitch of the main camera in degrees, chosen per device and by whether the stone is still
	/// held or released.
	/// </summary>
	private float mainCamRotationAngle;
	/// <summary>
	/// When true, the camera rides close behind the released stone instead of easing to the
	/// overview position; tapping the winner poster sets it by device generation.
	/// </summary>
	private bool camPosPreset2;

	//teams, turns and score
	private UnityScript.Lang.Array arrTeams;
	private int teamCount;
	/// <summary>
	/// Index in arrTeams of the team now throwing; the score poster tap moves it on and wraps it to
	/// 0.
	/// </summary>
	private int lastActiveTeam;
	private int roundCount;
	private int trainingStoneCount;
	/// <summary>
	/// Running scoreboard totals per row; EndSummary compares the first teamCount of them to find
	/// the winner.
	/// </summary>
	private int spot1totalScore;
	private int spot2totalScore;
	private int spot3totalScore;
	private int spot4totalScore;
	/// <summary>
	/// Standard stones taken this end by teams T1 to T4. A team may take stonesPerEnd of them, or
	/// stonesPerEnd - 1 in arcade mode; EndSummary resets the counts.
	/// </summary>
	private int UsedStonesAce;
	private int UsedStonesCharlie;
	private int UsedStonesDuff;
	private int UsedStonesBaker;
	/// <summary>
	/// Set when the team takes a gadget stone, which keeps the gadget selector shut for it until
	/// EndSummary clears the flags for the next end.
	/// </summary>
	private bool usedSpecialStoneAce;
	private bool usedSpecialStoneCharlie;
	private bool usedSpecialStoneDuff;
	private bool usedSpecialStoneBaker;
	/// <summary>
	/// Limits the suitcase opening to a single play after the game is finished.
	/// </summary>
	private bool suitcaseOpen;
	private bool damageStatus;

	//stone in play, set again for every stone by NewStone
	private bool stoneInPlay;
	/// <summary>
	/// True while the stone is still held before z 3.3, so drags push it; cleared when it passes
	/// that point.
	/// </summary>
	private bool activeStatus = true;
	/// <summary>
	/// Lets calcScore score the stone in play once; NewStone sets it again for the next stone.
	/// </summary>
	private bool calcStatus = true;
	/// <summary>
	/// Cleared when nothing is left moving, either because no object is tagged TakeOutAttempt or
	/// because of the 700-frame timeout; calcScore("ok") waits for it.
	/// </summary>
	private bool motionStatus = true;
	/// <summary>
	/// Lets the hog marker animation start once, and is re-armed when the stone is past z 3.3 and
	/// out of the slow zone.
	/// </summary>
	private bool animStatus = true;
	/// <summary>
	/// Lets the help hint animation start once per stone.
	/// </summary>
	private bool animStatusHelp = true;
	/// <summary>
	/// Set when the stone passes z 4.3; curl input, curl torque and sideways drift only act after
	/// that.
	/// </summary>
	private bool curlStatus;
	/// <summary>
	/// Set when a two-finger touch ends after curl is armed; later drags then hold curlRotation at
	/// lastCurlRotation instead of adding to it.
	/// </summary>
	private bool curlInputEnd;
	/// <summary>
	/// When true, a sideways drag still steers the released stone while its forward speed is above
	/// 1, and the curl code is skipped.
	/// </summary>
	private bool radioControl;
	private float lastCurlRotation;
	private float zVelocity;
	private float angularVelo;
	/// <summary>
	/// Forward force added to the stone each frame the brush button is dragged; a resting or lifted
	/// finger clears it.
	/// </summary>
	private float brushingEffect;
	/// <summary>
	/// Only x is used: the accelerometer's y times 30.
	/// </summary>
	private Vector3 tilt;

	public virtual void Update ()
	{
		// Only this menu block is skipped while paused; the damage overlay and the stone, camera
		// and brushing code below still run each frame.
		if (!GLOBAL.gamePaused)
		{
			// Turning the notification off and then on again restarts it, and the achievements
			// button is shown.
			if (GLOBAL.showAchievmentNotification == true)
			{
				GLOBAL.showAchievmentNotification = false;
				ShowAchievementsNotification.SetActiveRecursively(false);
				ShowAchievementsNotification.SetActiveRecursively(true);
				showAchievementsButton.guiTexture.enabled = true;
			}
			// The torque about y is the negated horizontal drag, so a 10-pixel drag to the right
			// adds -10; this needs only the finished game, not a visible suitcase.
			if (GLOBAL.gameFinished == true && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				suitcase.rigidbody.AddTorque(0f, (0f - Input.GetTouch(0).deltaPosition.x), 0f);
			}
			// After the game is won and the winner poster GUI is gone, the first tap opens the
			// suitcase once, plays the gold light and shows the help poster.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if (GLOBAL.gameFinished == true && !winnerPosterGUI.enabled && !suitcaseOpen)
				{
					suitcase.animation.Play();
					goldLight.animation.Play();
					suitcaseOpen = true;
					HelpPoster.SetActiveRecursively(true);
					helpButton.texture = helpButtonON;
				}
			}
			// Every menu button reacts when the first finger lifts, not when it lands.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Touch touch = Input.GetTouch(0);
				// A missing second touch becomes a default Touch at position 0,0; it is only used
				// for the gadget button test.
				Touch touch2 = (Input.touchCount > 1 ? Input.GetTouch(1) : default(Touch));
				Vector2 position;
				Vector2 position2;
				// For these three device generations the touch is moved 256 pixels to the left
				// before the main camera hit tests, and activeCamera is set. A lift at x 700 is
				// tested at 444; the download button below still tests the unshifted position.
				if (deviceGeneration == "iPad1Gen" || deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen")
				{
					position = new Vector2(touch.position.x - 256f, touch.position.y);
					position2 = new Vector2(touch2.position.x - 256f, touch2.position.y);
					activeCamera = mainCamera.camera;
				}
				else
				{
					position = touch.position;
					position2 = touch2.position;
				}
				// Only while GLOBAL.AdMobEnabled is set does a tap on the download button open the
				// address below.
				if (GLOBAL.AdMobEnabled == true && downloadFullButton.guiTexture.HitTest(touch.position, overviewCamera))
				{
					Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APP_STORE_ID&mt=8");
				}
				// After the game is won, a tap on the winner poster puts the camera at a fixed
				// position and angle and swaps the poster for the suitcase; the reply button only
				// reloads the scene once the suitcase is showing.
				if (GLOBAL.gameFinished == true)
				{
					if (winnerPosterGUI.HitTest(position, mainCamera.camera))
					{
						// These device generations get camPosPreset2, the close following camera;
						// all others get the easing one.
						if (deviceGeneration == "iPodTouch1Gen" || deviceGeneration == "iPodTouch2Gen" || deviceGeneration == "iPhone" || deviceGeneration == "iPhone3G" || deviceGeneration == "iPhone3GS" || deviceGeneration == "iPodTouch3Gen")
						{
							camPosPreset2 = true;
						}
						else
						{
							camPosPreset2 = false;
						}
						mainCamera.transform.position = new Vector3(0f, 2.5f, -18f);
						mainCamera.transform.rotation = Quaternion.Euler(20f, 0f, 0f);
						winnerPosterGUI.enabled = false;
						winnerPoster.SetActiveRecursively(false);
						winnerSuitcase.SetActiveRecursively(true);
					}
					if (winnerPosterReply.HitTest(position, mainCamera.camera))
					{
						if (winnerSuitcase.active == true)
						{
							StartCoroutine_Auto(replayGame());
						}
					}
				}
				// On a tied result the duel poster is shown, and tapping it reloads the scene
				// through replayGame.
				if (duellPoster.guiTexture.HitTest(position, mainCamera.camera) && GLOBAL.duell == true && duellPoster.active == true)
				{
					StartCoroutine_Auto(replayGame());
				}
				if (selectRoundsPoster.active == true)
				{
					// confirm8 plays all eight columns, so it adds no ends and leaves the round
					// marker alone. With stonesPerEnd 4 and two teams the preview shows 64 stones
					// and a time of 32.
					if (confirm8.HitTest(position, mainCamera.camera))
					{
						if (confirm8.color.a == 0.5f)
						{
							confirm8.color = WithAlpha(confirm8.color, 0f);
							selectRoundsPoster.SetActiveRecursively(false);
							NewStoneSelector();
						}
						else
						{
							// Preview only: stones for the chosen ends, and half that number as
							// the time, rounded to a whole number by the "#" format.
							selectStoneCount.text = (GLOBAL.stonesPerEnd * teamCount * 8).ToString();
							selectRoundsTime.text = ((double)(GLOBAL.stonesPerEnd * teamCount * 8) * 0.5).ToString("#");
							confirm8.color = WithAlpha(confirm8.color, 0.5f);
							confirm7.color = WithAlpha(confirm7.color, 0f);
							confirm6.color = WithAlpha(confirm6.color, 0f);
							confirm5.color = WithAlpha(confirm5.color, 0f);
							confirm4.color = WithAlpha(confirm4.color, 0f);
							confirm3.color = WithAlpha(confirm3.color, 0f);
							confirm2.color = WithAlpha(confirm2.color, 0f);
							confirm1.color = WithAlpha(confirm1.color, 0f);
						}
					}
					// Fewer ends skip leading columns. GLOBAL.ends counts the columns already
					// done, so confirm7 moves it on by one and the marker to two, and the loop
					// below fills column 0 with "-".
					if (confirm7.HitTest(position, mainCamera.camera))
					{
						if (confirm7.color.a == 0.5f)
						{
							confirm7.color = WithAlpha(confirm7.color, 0f);
							GLOBAL.ends++;
							ChangeRoundMarker("two", 2f);
							selectRoundsPoster.SetActiveRecursively(false);
							NewStoneSelector();
							// Blanked cells are enabled only for rows in use: spot3 for three or
							// four teams, spot4 for four.
							for (int i = 0; i < 1; i++)
							{
								spot1[i].text = "-";
								spot2[i].text = "-";
								spot3[i].text = "-";
								spot4[i].text = "-";
								spot1[i].enabled = true;
								spot2[i].enabled = true;
								if (teamCount == 3)
								{
									spot3[i].enabled = true;
								}
								if (teamCount == 4)
								{
									spot3[i].enabled = true;
									spot4[i].enabled = true;
								}
							}
						}
						else
						{
							selectStoneCount.text = (GLOBAL.stonesPerEnd * teamCount * 7).ToString();
							selectRoundsTime.text = ((double)(GLOBAL.stonesPerEnd * teamCount * 7) * 0.5).ToString("#");
							confirm8.color = WithAlpha(confirm8.color, 0f);
							confirm7.color = WithAlpha(confirm7.color, 0.5f);
							confirm6.color = WithAlpha(confirm6.color, 0f);
							confirm5.color = WithAlpha(confirm5.color, 0f);
							confirm4.color = WithAlpha(confirm4.color, 0f);
							confirm3.color = WithAlpha(confirm3.color, 0f);
							confirm2.color = WithAlpha(confirm2.color, 0f);
							confirm1.color = WithAlpha(confirm1.color, 0f);
						}
					}
					if (confirm6.HitTest(position, mainCamera.camera))
					{
						if (confirm6.color.a == 0.5f)
						{
							confirm6.color = WithAlpha(confirm6.color, 0f);
							GLOBAL.ends += 2;
							ChangeRoundMarker("three", 3f);
							selectRoundsPoster.SetActiveRecursively(false);
							NewStoneSelector();
							for (int i = 0; i < 2; i++)
							{
								spot1[i].text = "-";
								spot2[i].text = "-";
								spot3[i].text = "-";
								spot4[i].text = "-";
								spot1[i].enabled = true;
								spot2[i].enabled = true;
								if (teamCount == 3)
								{
									spot3[i].enabled = true;
								}
								if (teamCount == 4)
								{
									spot3[i].enabled = true;
									spot4[i].enabled = true;
								}
							}
						}
						else
						{
							selectStoneCount.text = (GLOBAL.stonesPerEnd * teamCount * 6).ToString();
							selectRoundsTime.text = ((double)(GLOBAL.stonesPerEnd * teamCount * 6) * 0.5).ToString("#");
							confirm8.color = WithAlpha(confirm8.color, 0f);
							confirm7.color = WithAlpha(confirm7.color, 0f);
							confirm6.color = WithAlpha(confirm6.color, 0.5f);
							confirm5.color = WithAlpha(confirm5.color, 0f);
							confirm4.color = WithAlpha(confirm4.color, 0f);
							confirm3.color = WithAlpha(confirm3.color, 0f);
							confirm2.color = WithAlpha(confirm2.color, 0f);
							confirm1.color = WithAlpha(confirm1.color, 0f);
						}
					}
					if (confirm5.HitTest(position, mainCamera.camera))
					{
						if (confirm5.color.a == 0.5f)
						{
							confirm5.color = WithAlpha(confirm5.color, 0f);
							GLOBAL.ends += 3;
							ChangeRoundMarker("four", 4f);
							selectRoundsPoster.SetActiveRecursively(false);
							NewStoneSelector();
							for (int i = 0; i < 3; i++)
							{
								spot1[i].text = "-";
								spot2[i].text = "-";
								spot3[i].text = "-";
								spot4[i].text = "-";
								spot1[i].enabled = true;
								spot2[i].enabled = true;
								if (teamCount == 3)
								{
									spot3[i].enabled = true;
								}
								if (teamCount == 4)
								{
									spot3[i].enabled = true;
									spot4[i].enabled = true;
								}
							}
						}
						else
						{
							selectStoneCount.text = (GLOBAL.stonesPerEnd * teamCount * 5).ToString();
							selectRoundsTime.text = ((double)(GLOBAL.stonesPerEnd * teamCount * 5) * 0.5).ToString("#");
							confirm8.color = WithAlpha(confirm8.color, 0f);
							confirm7.color = WithAlpha(confirm7.color, 0f);
							confirm6.color = WithAlpha(confirm6.color, 0f);
							confirm5.color = WithAlpha(confirm5.color, 0.5f);
							confirm4.color = WithAlpha(confirm4.color, 0f);
							confirm3.color = WithAlpha(confirm3.color, 0f);
							confirm2.color = WithAlpha(confirm2.color, 0f);
							confirm1.color = WithAlpha(confirm1.color, 0f);
						}
					}
					if (confirm4.HitTest(position, mainCamera.camera))
					{
						if (confirm4.color.a == 0.5f)
						{
							confirm4.color = WithAlpha(confirm4.color, 0f);
							GLOBAL.ends += 4;
							ChangeRoundMarker("five", 5f);
							selectRoundsPoster.SetActiveRecursively(false);
							NewStoneSelector();
							for (int i = 0; i < 4; i++)
							{
								spot1[i].text = "-";
								spot2[i].text = "-";
								spot3[i].text = "-";
								spot4[i].text = "-";
								spot1[i].enabled = true;
								spot2[i].enabled = true;
								if (teamCount == 3)
								{
									spot3[i].enabled = true;
								}
								if (teamCount == 4)
								{
									spot3[i].enabled = true;
									spot4[i].enabled = true;
								}
							}
						}
						else
						{
							selectStoneCount.text = (GLOBAL.stonesPerEnd * teamCount * 4).ToString();
							selectRoundsTime.text = ((double)(GLOBAL.stonesPerEnd * teamCount * 4) * 0.5).ToString("#");
							confirm8.color = WithAlpha(confirm8.color, 0f);
							confirm7.color = WithAlpha(confirm7.color, 0f);
							confirm6.color = WithAlpha(confirm6.color, 0f);
							confirm5.color = WithAlpha(confirm5.color, 0f);
							confirm4.color = WithAlpha(confirm4.color, 0.5f);
							confirm3.color = WithAlpha(confirm3.color, 0f);
							confirm2.color = WithAlpha(confirm2.color, 0f);
							confirm1.color = WithAlpha(confirm1.color, 0f);
						}
					}
					if (confirm3.HitTest(position, mainCamera.camera))
					{
						if (confirm3.color.a == 0.5f)
						{
							confirm3.color = WithAlpha(confirm3.color, 0f);
							GLOBAL.ends += 5;
							ChangeRoundMarker("six", 6f);
							selectRoundsPoster.SetActiveRecursively(false);
							NewStoneSelector();
							for (int i = 0; i < 5; i++)
							{
								spot1[i].text = "-";
								spot2[i].text = "-";
								spot3[i].text = "-";
								spot4[i].text = "-";
								spot1[i].enabled = true;
								spot2[i].enabled = true;
								if (teamCount == 3)
								{
									spot3[i].enabled = true;
								}
								if (teamCount == 4)
								{
									spot3[i].enabled = true;
									spot4[i].enabled = true;
								}
							}
						}
						else
						{
							selectStoneCount.text = (GLOBAL.stonesPerEnd * teamCount * 3).ToString();
							selectRoundsTime.text = ((double)(GLOBAL.stonesPerEnd * teamCount * 3) * 0.5).ToString("#");
							confirm8.color = WithAlpha(confirm8.color, 0f);
							confirm7.color = WithAlpha(confirm7.color, 0f);
							confirm6.color = WithAlpha(confirm6.color, 0f);
							confirm5.color = WithAlpha(confirm5.color, 0f);
							confirm4.color = WithAlpha(confirm4.color, 0f);
							confirm3.color = WithAlpha(confirm3.color, 0.5f);
							confirm2.color = WithAlpha(confirm2.color, 0f);
							confirm1.color = WithAlpha(confirm1.color, 0f);
						}
					}
					if (confirm2.HitTest(position, mainCamera.camera))
					{
						if (confirm2.color.a == 0.5f)
						{
							confirm2.color = WithAlpha(confirm2.color, 0f);
							GLOBAL.ends += 6;
							ChangeRoundMarker("seven", 7f);
							selectRoundsPoster.SetActiveRecursively(false);
							NewStoneSelector();
							for (int i = 0; i < 6; i++)
							{
								spot1[i].text = "-";
								spot2[i].text = "-";
								spot3[i].text = "-";
								spot4[i].text = "-";
								spot1[i].enabled = true;
								spot2[i].enabled = true;
								if (teamCount == 3)
								{
									spot3[i].enabled = true;
								}
								if (teamCount == 4)
								{
									spot3[i].enabled = true;
									spot4[i].enabled = true;
								}
							}
						}
						else
						{
							selectStoneCount.text = (GLOBAL.stonesPerEnd * teamCount * 2).ToString();
							selectRoundsTime.text = ((double)(GLOBAL.stonesPerEnd * teamCount * 2) * 0.5).ToString("#");
							confirm8.color = WithAlpha(confirm8.color, 0f);
							confirm7.color = WithAlpha(confirm7.color, 0f);
							confirm6.color = WithAlpha(confirm6.color, 0f);
							confirm5.color = WithAlpha(confirm5.color, 0f);
							confirm4.color = WithAlpha(confirm4.color, 0f);
							confirm3.color = WithAlpha(confirm3.color, 0f);
							confirm2.color = WithAlpha(confirm2.color, 0.5f);
							confirm1.color = WithAlpha(confirm1.color, 0f);
						}
					}
					// confirm1 leaves only the last column: ends moves on by seven, columns 0 to 6
					// get "-", and the preview shows stonesPerEnd times teamCount stones.
					if (confirm1.HitTest(position, mainCamera.camera))
					{
						if (confirm1.color.a == 0.5f)
						{
							confirm1.color = WithAlpha(confirm1.color, 0f);
							GLOBAL.ends += 7;
							ChangeRoundMarker("eight", 8f);
							selectRoundsPoster.SetActiveRecursively(false);
							NewStoneSelector();
							for (int i = 0; i < 7; i++)
							{
								spot1[i].text = "-";
								spot2[i].text = "-";
								spot3[i].text = "-";
								spot4[i].text = "-";
								spot1[i].enabled = true;
								spot2[i].enabled = true;
								if (teamCount == 3)
								{
									spot3[i].enabled = true;
								}
								if (teamCount == 4)
								{
									spot3[i].enabled = true;
									spot4[i].enabled = true;
								}
							}
						}
						else
						{
							selectStoneCount.text = (GLOBAL.stonesPerEnd * teamCount * 1).ToString();
							selectRoundsTime.text = ((double)(GLOBAL.stonesPerEnd * teamCount * 1) * 0.5).ToString("#");
							confirm8.color = WithAlpha(confirm8.color, 0f);
							confirm7.color = WithAlpha(confirm7.color, 0f);
							confirm6.color = WithAlpha(confirm6.color, 0f);
							confirm5.color = WithAlpha(confirm5.color, 0f);
							confirm4.color = WithAlpha(confirm4.color, 0f);
							confirm3.color = WithAlpha(confirm3.color, 0f);
							confirm2.color = WithAlpha(confirm2.color, 0f);
							confirm1.color = WithAlpha(confirm1.color, 0.5f);
						}
					}
				}
				// The gadget button counts for the first touch tested against activeCamera or for
				// the second touch against the main camera, so it can be hit while another finger
				// is down. It acts only for human teams; the AI goes through
				// ActivateStoneFunctionAI.
				if ((StoneFunctionButton.HitTest(position, activeCamera) && StoneFunctionButton.enabled == true) || (StoneFunctionButton.HitTest(position2, mainCamera.camera) && StoneFunctionButton.enabled == true))
				{
					if (GLOBAL.activeStone != null && GLOBAL.activeStone.tag == "ActiveStone" && GLOBAL.activeTeam != "AI")
					{
						// Each gadget fires only in its phase: the explosive stone before it is
						// released, the others after release, and the elevating one only while it
						// floats. Disabling the button makes each gadget fire once.
						if (GLOBAL.activeStoneType == "explosive" && !GLOBAL.overLine)
						{
							ExplosiveStone explosiveStone = (ExplosiveStone)GLOBAL.activeStone.GetComponent(typeof(ExplosiveStone));
							explosiveStone.StartCoroutine_Auto(explosiveStone.ExplodeStone());
							StoneFunctionButton.enabled = false;
						}
						if (GLOBAL.activeStoneType == "elevating" && GLOBAL.overLine == true && GLOBAL.elevation == true)
						{
							LevitateStone levitateStone = (LevitateStone)GLOBAL.activeStone.GetComponent(typeof(LevitateStone));
							levitateStone.LandStone();
							StoneFunctionButton.enabled = false;
						}
						if (GLOBAL.activeStoneType == "love" && GLOBAL.overLine == true)
						{
							LoveStone loveStone = (LoveStone)GLOBAL.activeStone.GetComponent(typeof(LoveStone));
							loveStone.StartCoroutine_Auto(loveStone.SendLoveStone());
							StoneFunctionButton.enabled = false;
						}
						if (GLOBAL.activeStoneType == "wall" && GLOBAL.overLine == true)
						{
							WallStone wallStone = (WallStone)GLOBAL.activeStone.GetComponent(typeof(WallStone));
							wallStone.BuildWallStone();
							StoneFunctionButton.enabled = false;
						}
						if (GLOBAL.activeStoneType == "clone" && GLOBAL.overLine == true)
						{
							ci cloneStone = (ci)GLOBAL.activeStone.GetComponent(typeof(ci));
							cloneStone.CloneStone();
							StoneFunctionButton.enabled = false;
						}
					}
				}
				// A standard stone is taken only while the stone menu shows and the rounds poster
				// is gone. In arcade mode one of the team's stonesPerEnd is kept for a gadget:
				// with 4, the fourth standard stone is refused, since 4 - 1 - 3 is 0; outside
				// arcade mode it is allowed.
				if (selectNewStoneStandard.HitTest(position, mainCamera.camera) && selectNewStonePoster.guiTexture.enabled == true && selectNewStonePoster.active == true && !selectRoundsPoster.active)
				{
					if (GLOBAL.arcadeModus == true)
					{
						if (GLOBAL.activeTeam == "T1" && GLOBAL.stonesPerEnd - 1 - UsedStonesAce > 0)
						{
							NewStone("standard");
							UsedStonesAce++;
							selectNewStonePoster.guiTexture.enabled = false;
							selectNewStonePoster.SetActiveRecursively(false);
						}
						if (GLOBAL.activeTeam == "T2" && GLOBAL.stonesPerEnd - 1 - UsedStonesCharlie > 0)
						{
							NewStone("standard");
							UsedStonesCharlie++;
							selectNewStonePoster.guiTexture.enabled = false;
							selectNewStonePoster.SetActiveRecursively(false);
						}
						if (GLOBAL.activeTeam == "T3" && GLOBAL.stonesPerEnd - 1 - UsedStonesDuff > 0)
						{
							NewStone("standard");
							UsedStonesDuff++;
							selectNewStonePoster.guiTexture.enabled = false;
							selectNewStonePoster.SetActiveRecursively(false);
						}
						if (GLOBAL.activeTeam == "T4" && GLOBAL.stonesPerEnd - 1 - UsedStonesBaker > 0)
						{
							NewStone("standard");
							UsedStonesBaker++;
							selectNewStonePoster.guiTexture.enabled = false;
							selectNewStonePoster.SetActiveRecursively(false);
						}
					}
					else
					{
						if (GLOBAL.activeTeam == "T1" && GLOBAL.stonesPerEnd - UsedStonesAce > 0)
						{
							NewStone("standard");
							UsedStonesAce++;
							selectNewStonePoster.guiTexture.enabled = false;
							selectNewStonePoster.SetActiveRecursively(false);
						}
						if (GLOBAL.activeTeam == "T2" && GLOBAL.stonesPerEnd - UsedStonesCharlie > 0)
						{
							NewStone("standard");
							UsedStonesCharlie++;
							selectNewStonePoster.guiTexture.enabled = false;
							selectNewStonePoster.SetActiveRecursively(false);
						}
						if (GLOBAL.activeTeam == "T3" && GLOBAL.stonesPerEnd - UsedStonesDuff > 0)
						{
							NewStone("standard");
							UsedStonesDuff++;
							selectNewStonePoster.guiTexture.enabled = false;
							selectNewStonePoster.SetActiveRecursively(false);
						}
						if (GLOBAL.activeTeam == "T4" && GLOBAL.stonesPerEnd - UsedStonesBaker > 0)
						{
							NewStone("standard");
							UsedStonesBaker++;
							selectNewStonePoster.guiTexture.enabled = false;
							selectNewStonePoster.SetActiveRecursively(false);
						}
					}
					// The equipment poster closes on any tap of the standard button, even when the
					// stone was refused.
					BonusEquipmentPoster.SetActiveRecursively(false);
				}
				// A tap on any equipment item closes the poster and shows the stone menu again,
				// but only an item at alpha 0.5 is bought. The return leaves Update for this
				// frame, so no other button, stone or camera code runs on this touch.
				if (BonusEquipmentPoster.active == true)
				{
					if (selectSafeRailGuards.HitTest(position, mainCamera.camera))
					{
						if (selectSafeRailGuards.guiTexture.color.a == 0.5f && BonusEquipmentPoster.active == true)
						{
							// Rail guards cost 5 points, taken from the active team and shown both
							// on the poster and in the team's bonus text.
							BonusButton.texture = bonusActiveRailGuard;
							BonusButton.color = WithAlpha(BonusButton.color, 0.5f);
							if (GLOBAL.activeTeam == "T1")
							{
								GLOBAL.scoreBonusT1 -= 5;
								GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();
							}
							if (GLOBAL.activeTeam == "T2")
							{
								GLOBAL.scoreBonusT2 -= 5;
								GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();
							}
							if (GLOBAL.activeTeam == "T3")
							{
								GLOBAL.scoreBonusT3 -= 5;
								GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();
							}
							if (GLOBAL.activeTeam == "T4")
							{
								GLOBAL.scoreBonusT4 -= 5;
								GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();
							}
							// The guards stay up for this turn; the score poster tap plays their
							// down animations and clears the flag.
							GLOBAL.safeRailGuards = true;
							RailGuardLeft.animation.Play("RailGuardUp2");
							RailGuardRight.animation.Play("RailGuardUp");
							RailGuardLeft.audio.Play();
							BonusEquipmentPoster.SetActiveRecursively(false);
							selectNewStonePoster.guiTexture.enabled = true;
							return;
						}
						else
						{
							BonusEquipmentPoster.SetActiveRecursively(false);
							selectNewStonePoster.guiTexture.enabled = true;
							return;
						}
					}
					if (selectExtraSizeWeight.HitTest(position, mainCamera.camera))
					{
						// Extra size and weight costs 30; NewStone reads the flag and makes the
						// stone 1.5 times larger and twice as heavy.
						if (selectExtraSizeWeight.guiTexture.color.a == 0.5f && BonusEquipmentPoster.active == true)
						{
							BonusButton.texture = bonusActiveExtraSizeWeight;
							BonusButton.color = WithAlpha(BonusButton.color, 0.5f);
							if (GLOBAL.activeTeam == "T1")
							{
								GLOBAL.scoreBonusT1 -= 30;
								GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();
							}
							if (GLOBAL.activeTeam == "T2")
							{
								GLOBAL.scoreBonusT2 -= 30;
								GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();
							}
							if (GLOBAL.activeTeam == "T3")
							{
								GLOBAL.scoreBonusT3 -= 30;
								GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();
							}
							if (GLOBAL.activeTeam == "T4")
							{
								GLOBAL.scoreBonusT4 -= 30;
								GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();
							}
							GLOBAL.extraSizeWeight = true;
							BonusEquipmentPoster.SetActiveRecursively(false);
							selectNewStonePoster.guiTexture.enabled = true;
							return;
						}
						else
						{
							BonusEquipmentPoster.SetActiveRecursively(false);
							selectNewStonePoster.guiTexture.enabled = true;
							return;
						}
					}
					if (selectExtraCurl.HitTest(position, mainCamera.camera))
					{
						// Extra curl costs 15; the curl code then divides the sideways drift by
						// the speed alone instead of by 2.5 times the speed.
						if (selectExtraCurl.guiTexture.color.a == 0.5f && BonusEquipmentPoster.active == true)
						{
							BonusButton.texture = bonusActiveExtraCurl;
							BonusButton.color = WithAlpha(BonusButton.color, 0.5f);
							if (GLOBAL.activeTeam == "T1")
							{
								GLOBAL.scoreBonusT1 -= 15;
								GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();
							}
							if (GLOBAL.activeTeam == "T2")
							{
								GLOBAL.scoreBonusT2 -= 15;
								GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();
							}
							if (GLOBAL.activeTeam == "T3")
							{
								GLOBAL.scoreBonusT3 -= 15;
								GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();
							}
							if (GLOBAL.activeTeam == "T4")
							{
								GLOBAL.scoreBonusT4 -= 15;
								GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();
							}
							GLOBAL.extraCurlEffect = true;
							BonusEquipmentPoster.SetActiveRecursively(false);
							selectNewStonePoster.guiTexture.enabled = true;
							return;
						}
						else
						{
							BonusEquipmentPoster.SetActiveRecursively(false);
							selectNewStonePoster.guiTexture.enabled = true;
							return;
						}
					}
					if (selectLockHatch.HitTest(position, mainCamera.camera))
					{
						// The lock hatch costs 10 and sets GLOBAL.lockFloorHatch, which the next
						// score poster tap clears.
						if (selectLockHatch.guiTexture.color.a == 0.5f && BonusEquipmentPoster.active == true)
						{
							BonusButton.texture = bonusActiveLockHatch;
							BonusButton.color = WithAlpha(BonusButton.color, 0.5f);
							if (GLOBAL.activeTeam == "T1")
							{
								GLOBAL.scoreBonusT1 -= 10;
								GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();
							}
							if (GLOBAL.activeTeam == "T2")
							{
								GLOBAL.scoreBonusT2 -= 10;
								GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();
							}
							if (GLOBAL.activeTeam == "T3")
							{
								GLOBAL.scoreBonusT3 -= 10;
								GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();
							}
							if (GLOBAL.activeTeam == "T4")
							{
								GLOBAL.scoreBonusT4 -= 10;
								GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
								BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();
							}
							GLOBAL.lockFloorHatch = true;
							BonusEquipmentPoster.SetActiveRecursively(false);
							selectNewStonePoster.guiTexture.enabled = true;
							return;
						}
						else
						{
							BonusEquipmentPoster.SetActiveRecursively(false);
							selectNewStonePoster.guiTexture.enabled = true;
							return;
						}
					}
				}
				// The bonus button opens or closes the equipment poster only in arcade mode, only
				// if nothing was bought this turn (alpha 0), and only with the stone menu up and
				// no rounds or gadget menu open.
				if (GLOBAL.arcadeModus == true && BonusButton.HitTest(position, mainCamera.camera) && BonusButton.color.a == 0f && selectNewStonePoster.guiTexture.enabled == true && selectNewStonePoster.active == true && !selectRoundsPoster.active && !gadgetStoneSelector.active)
				{
					if (BonusEquipmentPoster.active == true)
					{
						BonusEquipmentPoster.SetActiveRecursively(false);
					}
					else
					{
						BonusEquipmentPoster.SetActiveRecursively(true);
						// Affordability is read from the shown points. With 12, rail guards (5)
						// and the lock hatch (10) go to 0.5, while extra curl (15) and size and
						// weight (30) go to 0.1.
						if (UnityBuiltins.parseFloat(BonusEquipmentPoints.text) < 5)
						{
							selectSafeRailGuards.guiTexture.color = WithAlpha(selectSafeRailGuards.guiTexture.color, 0.1f);
						}
						else
						{
							selectSafeRailGuards.guiTexture.color = WithAlpha(selectSafeRailGuards.guiTexture.color, 0.5f);
						}
						if (UnityBuiltins.parseFloat(BonusEquipmentPoints.text) < 30)
						{
							selectExtraSizeWeight.guiTexture.color = WithAlpha(selectExtraSizeWeight.guiTexture.color, 0.1f);
						}
						else
						{
							selectExtraSizeWeight.guiTexture.color = WithAlpha(selectExtraSizeWeight.guiTexture.color, 0.5f);
						}
						if (UnityBuiltins.parseFloat(BonusEquipmentPoints.text) < 15)
						{
							selectExtraCurl.guiTexture.color = WithAlpha(selectExtraCurl.guiTexture.color, 0.1f);
						}
						else
						{
							selectExtraCurl.guiTexture.color = WithAlpha(selectExtraCurl.guiTexture.color, 0.5f);
						}
						if (UnityBuiltins.parseFloat(BonusEquipmentPoints.text) < 10)
						{
							selectLockHatch.guiTexture.color = WithAlpha(selectLockHatch.guiTexture.color, 0.1f);
						}
						else
						{
							selectLockHatch.guiTexture.color = WithAlpha(selectLockHatch.guiTexture.color, 0.5f);
						}
						selectSafeRailGuards.guiTexture.enabled = true;
						selectLockHatch.guiTexture.enabled = true;
						selectExtraCurl.guiTexture.enabled = true;
						selectExtraSizeWeight.guiTexture.enabled = true;
						// The stone menu texture is hidden while the poster is open, except on the
						// three device generations whose touches are shifted.
						if (deviceGeneration != "iPad1Gen" && deviceGeneration != "iPhone4" && deviceGeneration != "iPodTouch4Gen")
						{
							selectNewStonePoster.guiTexture.enabled = false;
						}
					}
				}
				// Gadget choices count only while this selector is the one menu open in arcade
				// mode and no stone is in play. Explosive (20), wall (50) and clone (30) need
				// alpha 0.5, set when the special button finds enough points; they are paid here,
				// the rest are free, and each choice marks the team's gadget as used.
				if (gadgetStoneSelector.active == true && !selectNewStonePoster.active && !selectRoundsPoster.active && !BonusEquipmentPoster.active && GLOBAL.arcadeModus == true && !stoneInPlay)
				{
					if (selectNewStoneGadget1.HitTest(position, mainCamera.camera) && selectNewStoneGadget1.color.a == 0.5f && !stoneInPlay)
					{
						NewStone("explosive");
						gadgetStoneSelector.SetActiveRecursively(false);
						if (GLOBAL.activeTeam == "T1")
						{
							GLOBAL.scoreBonusT1 -= 20;
							GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
						}
						if (GLOBAL.activeTeam == "T2")
						{
							GLOBAL.scoreBonusT2 -= 20;
							GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
						}
						if (GLOBAL.activeTeam == "T3")
						{
							GLOBAL.scoreBonusT3 -= 20;
							GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
						}
						if (GLOBAL.activeTeam == "T4")
						{
							GLOBAL.scoreBonusT4 -= 20;
							GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
						}
						SetGadgetStoneStatus();
					}
					if (selectNewStoneGadget2.HitTest(position, mainCamera.camera) && !stoneInPlay)
					{
						NewStone("love");
						gadgetStoneSelector.SetActiveRecursively(false);
						SetGadgetStoneStatus();
					}
					if (selectNewStoneGadget3.HitTest(position, mainCamera.camera) && !stoneInPlay)
					{
						NewStone("elevating");
						gadgetStoneSelector.SetActiveRecursively(false);
						SetGadgetStoneStatus();
					}
					if (selectNewStoneGadget4.HitTest(position, mainCamera.camera) && selectNewStoneGadget4.color.a == 0.5f && !stoneInPlay)
					{
						NewStone("wall");
						gadgetStoneSelector.SetActiveRecursively(false);
						if (GLOBAL.activeTeam == "T1")
						{
							GLOBAL.scoreBonusT1 -= 50;
							GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
						}
						if (GLOBAL.activeTeam == "T2")
						{
							GLOBAL.scoreBonusT2 -= 50;
							GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
						}
						if (GLOBAL.activeTeam == "T3")
						{
							GLOBAL.scoreBonusT3 -= 50;
							GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
						}
						if (GLOBAL.activeTeam == "T4")
						{
							GLOBAL.scoreBonusT4 -= 50;
							GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
						}
						SetGadgetStoneStatus();
					}
					if (selectNewStoneGadget5.HitTest(position, mainCamera.camera) && selectNewStoneGadget5.color.a == 0.5f && !stoneInPlay)
					{
						NewStone("clone");
						gadgetStoneSelector.SetActiveRecursively(false);
						if (GLOBAL.activeTeam == "T1")
						{
							GLOBAL.scoreBonusT1 -= 30;
							GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
							BonusGadgetPoints.text = GLOBAL.scoreBonusT1.ToString();
						}
						if (GLOBAL.activeTeam == "T2")
						{
							GLOBAL.scoreBonusT2 -= 30;
							GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
							BonusGadgetPoints.text = GLOBAL.scoreBonusT2.ToString();
						}
						if (GLOBAL.activeTeam == "T3")
						{
							GLOBAL.scoreBonusT3 -= 30;
							GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
							BonusGadgetPoints.text = GLOBAL.scoreBonusT3.ToString();
						}
						if (GLOBAL.activeTeam == "T4")
						{
							GLOBAL.scoreBonusT4 -= 30;
							GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
							BonusGadgetPoints.text = GLOBAL.scoreBonusT4.ToString();
						}
						SetGadgetStoneStatus();
					}
					if (selectNewStoneGadget6.HitTest(position, mainCamera.camera) && !stoneInPlay)
					{
						NewStone("burning");
						gadgetStoneSelector.SetActiveRecursively(false);
						SetGadgetStoneStatus();
					}
					if (selectNewStoneGadget7.HitTest(position, mainCamera.camera) && !stoneInPlay)
					{
						NewStone("spycam");
						gadgetStoneSelector.SetActiveRecursively(false);
						SetGadgetStoneStatus();
					}
					if (selectNewStoneGadget8.HitTest(position, mainCamera.camera) && !stoneInPlay)
					{
						NewStone("mini");
						gadgetStoneSelector.SetActiveRecursively(false);
						SetGadgetStoneStatus();
					}
					// The last button goes back to the stone menu without taking a stone.
					if (selectNewStoneGadget9.HitTest(position, mainCamera.camera) && !stoneInPlay)
					{
						gadgetStoneSelector.SetActiveRecursively(false);
						selectNewStonePoster.guiTexture.enabled = true;
						selectNewStonePoster.SetActiveRecursively(true);
					}
				}
				// The special button first dims the three priced gadgets to 0.25. A team that
				// already used its gadget this end is stopped here, so the selector does not open.
				// Otherwise each priced gadget it can pay for goes to 0.5 and the selector
				// replaces the stone menu; T2 with 35 points gets explosive and clone but not
				// wall.
				if (selectNewStoneSpecial.HitTest(position, mainCamera.camera) && selectNewStonePoster.guiTexture.enabled == true && selectNewStonePoster.active == true && GLOBAL.arcadeModus == true)
				{
					if (BonusEquipmentPoster.active == true)
					{
						BonusEquipmentPoster.SetActiveRecursively(false);
					}
					selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.25f);
					selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.25f);
					selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.25f);
					if (GLOBAL.activeTeam == "T1" && usedSpecialStoneAce)
					{
						return;
					}
					if (GLOBAL.activeTeam == "T2" && usedSpecialStoneCharlie)
					{
						return;
					}
					if (GLOBAL.activeTeam == "T3" && usedSpecialStoneDuff)
					{
						return;
					}
					if (GLOBAL.activeTeam == "T4" && usedSpecialStoneBaker)
					{
						return;
					}
					if (GLOBAL.activeTeam == "T1")
					{
						if (GLOBAL.scoreBonusT1 >= 20)
						{
							selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.5f);
						}
						if (GLOBAL.scoreBonusT1 >= 30)
						{
							selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.5f);
						}
						if (GLOBAL.scoreBonusT1 >= 50)
						{
							selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.5f);
						}
					}
					if (GLOBAL.activeTeam == "T2")
					{
						if (GLOBAL.scoreBonusT2 >= 20)
						{
							selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.5f);
						}
						if (GLOBAL.scoreBonusT2 >= 30)
						{
							selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.5f);
						}
						if (GLOBAL.scoreBonusT2 >= 50)
						{
							selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.5f);
						}
					}
					if (GLOBAL.activeTeam == "T3")
					{
						if (GLOBAL.scoreBonusT3 >= 20)
						{
							selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.5f);
						}
						if (GLOBAL.scoreBonusT3 >= 30)
						{
							selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.5f);
						}
						if (GLOBAL.scoreBonusT3 >= 50)
						{
							selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.5f);
						}
					}
					if (GLOBAL.activeTeam == "T4")
					{
						if (GLOBAL.scoreBonusT4 >= 20)
						{
							selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.5f);
						}
						if (GLOBAL.scoreBonusT4 >= 30)
						{
							selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.5f);
						}
						if (GLOBAL.scoreBonusT4 >= 50)
						{
							selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.5f);
						}
					}
					selectNewStonePoster.guiTexture.enabled = false;
					selectNewStonePoster.SetActiveRecursively(false);
					BonusEquipmentPoster.SetActiveRecursively(false);
					gadgetStoneSelector.SetActiveRecursively(true);
				}
				if (helpButton.HitTest(position, mainCamera.camera) && !HelpPoster.active)
				{
					HelpPoster.SetActiveRecursively(true);
					helpButton.texture = helpButtonON;
				}
				// The meter swaps between two x positions, with its HEAVY label 0.018 to the right
				// in both. The test is an exact compare with the stored 0.073, so any other x
				// sends the meter to 0.073.
				if (forceMeter.guiTexture.HitTest(position, mainCamera.camera))
				{
					if (forceMeter.transform.localPosition.x == 0.073f)
					{
						forceMeter.transform.localPosition = WithX(forceMeter.transform.localPosition, 0.974f);
						HEAVY.transform.localPosition = WithX(HEAVY.transform.localPosition, 0.992f);
					}
					else
					{
						forceMeter.transform.localPosition = WithX(forceMeter.transform.localPosition, 0.073f);
						HEAVY.transform.localPosition = WithX(HEAVY.transform.localPosition, 0.091f);
					}
				}
				// The tutorial setting is kept in PlayerPrefs as 1 or 0, and the tutorial checks
				// in Update and NewStone read it. Switching it on shows the prompt for the current
				// phase; switching it off after phase 4 restarts the tutorial at phase 0.
				if (tutorialButton.guiTexture.HitTest(position, mainCamera.camera) && tutorialButton.active == true && GLOBAL.trainingModus == true)
				{
					if (tutorialButton.guiTexture.texture == tutorialButtonOFF)
					{
						tutorialButton.guiTexture.texture = tutorialButtonON;
						PlayerPrefs.SetFloat("Tutorial", 1f);
						if (GLOBAL.tutorialPhase == 0)
						{
							tutorialImageHolder.enabled = true;
							tutorialPromtBox.SetActiveRecursively(true);
							tutorialPromtText.text = "This tutorial will guide you\nthrough the basic gameplay\nof Curlington.\n\nSelect a Standard Stone in the\nmenu below to get started...";
							tutorialImageHolder.texture = tutorialImage[0];
						}
						if (GLOBAL.tutorialPhase == 1)
						{
							tutorialImageHolder.enabled = true;
							tutorialPromtBox.SetActiveRecursively(true);
							tutorialPromtText.text = "GREAT!\nNow drag the stone slowly\naround behinde the line in\nfront of you and feel how the\nstone behaves.";
							tutorialImageHolder.texture = tutorialImage[1];
						}
						if (GLOBAL.tutorialPhase == 2)
						{
							tutorialImageHolder.enabled = true;
							tutorialPromtBox.SetActiveRecursively(true);
							tutorialPromtBox.transform.localPosition = WithX(tutorialPromtBox.transform.localPosition, 0.85f);
							tutorialPromtText.text = "Good! Get a new stone if its lost.\n\nNow drag forward in a loong slide.\nThe stone will be released when\nyou pass the blue line.";
							tutorialImageHolder.texture = tutorialImage[2];
						}
						if (GLOBAL.tutorialPhase == 3)
						{
							tutorialImageHolder.enabled = true;
							tutorialPromtBox.SetActiveRecursively(true);
							tutorialPromtText.text = "immediately after release use a\ntwo finger slide to add rotation\nto the stone.\n\nTry several stones and\nperform a rotation.";
							tutorialImageHolder.texture = tutorialImage[3];
						}
					}
					else
					{
						tutorialButton.guiTexture.texture = tutorialButtonOFF;
						PlayerPrefs.SetFloat("Tutorial", 0f);
						tutorialPromtBox.SetActiveRecursively(false);
						if (GLOBAL.tutorialPhase == 4)
						{
							GLOBAL.tutorialPhase = 0;
						}
					}
				}
				// Passes the count of finished columns; EndSummary then starts the next end or
				// closes the game.
				if (scoreEndButton.HitTest(position, mainCamera.camera) && scoreEndButton.enabled == true)
				{
					EndSummary(GLOBAL.ends);
				}
				// A tap on the score poster ends the turn. Equipment bought for it is dropped and
				// the rail guards are lowered. The old team's icon dims to 0.2, and the next team
				// in arrTeams, wrapping to index 0, becomes active.
				if (scorePosterButton.HitTest(position, mainCamera.camera) && scorePosterButton.enabled == true)
				{
					if (GLOBAL.safeRailGuards == true)
					{
						RailGuardLeft.animation.Play("RailGuardDown2");
						RailGuardRight.animation.Play("RailGuardDown");
						GLOBAL.safeRailGuards = false;
					}
					BonusButton.color = WithAlpha(BonusButton.color, 0f);
					selectSafeRailGuards.guiTexture.color = WithAlpha(selectSafeRailGuards.guiTexture.color, 0.5f);
					GLOBAL.lockFloorHatch = false;
					GLOBAL.extraCurlEffect = false;
					GLOBAL.extraSizeWeight = false;
					GLOBAL.safeRailGuards = false;
					GLOSSARY.enabled = false;
					if (GLOBAL.activeTeam == "T1")
					{
						teamOneIcon.color = WithAlpha(teamOneIcon.color, 0.2f);
					}
					if (GLOBAL.activeTeam == "T2")
					{
						teamTwoIcon.color = WithAlpha(teamTwoIcon.color, 0.2f);
					}
					if (GLOBAL.activeTeam == "T3")
					{
						teamThreeIcon.color = WithAlpha(teamThreeIcon.color, 0.2f);
					}
					if (GLOBAL.activeTeam == "T4")
					{
						teamFourIcon.color = WithAlpha(teamFourIcon.color, 0.2f);
					}
					if (GLOBAL.activeTeam == "AI")
					{
						teamAIIcon.color = WithAlpha(teamAIIcon.color, 0.2f);
					}
					roundCount++;
					if (lastActiveTeam < teamCount - 1)
					{
						GLOBAL.activeTeam = (string)arrTeams[lastActiveTeam + 1];
						lastActiveTeam++;
					}
					else
					{
						GLOBAL.activeTeam = (string)arrTeams[0];
						lastActiveTeam = 0;
					}
					scorePosterButton.enabled = false;
					scorePoster.SetActiveRecursively(false);
					// An end lasts stonesPerEnd times teamCount turns; with two teams of 4 stones,
					// the eighth tap closes it.
					GLOBAL.turns++;
					if (GLOBAL.turns == GLOBAL.stonesPerEnd * teamCount)
					{
						GLOBAL.turns = 0;
						GLOBAL.ends++;
						// At the end of an end the turn moves on one more team, and the skipped
						// team gets the hammer marker. Because the turns are a multiple of
						// teamCount, that team throws last in the next end. With arrTeams T1, T2
						// and T2 throwing last, the first step gave T1, so T2 starts and
						// HammerSpot1 marks T1.
						if (lastActiveTeam < teamCount - 1)
						{
							GLOBAL.activeTeam = (string)arrTeams[lastActiveTeam + 1];
							if (teamCount == 4)
							{
								if (lastActiveTeam == 0)
								{
									HammerSpot1.enabled = true;
									HammerSpot2.enabled = false;
									HammerSpot3.enabled = false;
									HammerSpot4.enabled = false;
								}
								if (lastActiveTeam == 1)
								{
									HammerSpot1.enabled = false;
									HammerSpot2.enabled = true;
									HammerSpot3.enabled = false;
									HammerSpot4.enabled = false;
								}
								if (lastActiveTeam == 2)
								{
									HammerSpot1.enabled = false;
									HammerSpot2.enabled = false;
									HammerSpot3.enabled = true;
									HammerSpot4.enabled = false;
								}
								if (lastActiveTeam == 3)
								{
									HammerSpot1.enabled = false;
									HammerSpot2.enabled = false;
									HammerSpot3.enabled = false;
									HammerSpot4.enabled = true;
								}
							}
							if (teamCount == 3)
							{
								if (lastActiveTeam == 0)
								{
									HammerSpot1.enabled = true;
									HammerSpot2.enabled = false;
									HammerSpot3.enabled = false;
								}
								if (lastActiveTeam == 1)
								{
									HammerSpot1.enabled = false;
									HammerSpot2.enabled = true;
									HammerSpot3.enabled = false;
								}
								if (lastActiveTeam == 2)
								{
									HammerSpot1.enabled = false;
									HammerSpot2.enabled = false;
									HammerSpot3.enabled = true;
								}
							}
							if (teamCount == 2)
							{
								if (lastActiveTeam == 0)
								{
									HammerSpot1.enabled = true;
									HammerSpot2.enabled = false;
								}
								if (lastActiveTeam == 1)
								{
									HammerSpot1.enabled = false;
									HammerSpot2.enabled = true;
								}
							}
							lastActiveTeam++;
						}
						else
						{
							// Wrapping case: the last team in arrTeams is the one skipped, so its
							// spot, number teamCount, gets the marker and arrTeams[0] starts.
							GLOBAL.activeTeam = (string)arrTeams[0];
							if (teamCount == 2)
							{
								HammerSpot1.enabled = false;
								HammerSpot2.enabled = true;
								HammerSpot3.enabled = false;
								HammerSpot4.enabled = false;
							}
							if (teamCount == 3)
							{
								HammerSpot1.enabled = false;
								HammerSpot2.enabled = false;
								HammerSpot3.enabled = true;
								HammerSpot4.enabled = false;
							}
							if (teamCount == 4)
							{
								HammerSpot1.enabled = false;
								HammerSpot2.enabled = false;
								HammerSpot3.enabled = false;
								HammerSpot4.enabled = true;
							}
							lastActiveTeam = 0;
						}
						// ends was just counted up, so countEndScore writes into column ends - 1,
						// the end just played.
						StartCoroutine_Auto(countEndScore(GLOBAL.ends));
					}
					else
					{
						// Within an end the next team gets its stone straight away, from the AI
						// player or from the stone menu.
						GLOBAL.roundFinished = true;
						if (GLOBAL.activeTeam == "AI")
						{
							NewStoneAI();
						}
						else
						{
							NewStoneSelector();
						}
					}
					// The new active team's icon returns to full alpha.
					if (GLOBAL.activeTeam == "T1")
					{
						teamOneIcon.color = WithAlpha(teamOneIcon.color, 1f);
					}
					if (GLOBAL.activeTeam == "T2")
					{
						teamTwoIcon.color = WithAlpha(teamTwoIcon.color, 1f);
					}
					if (GLOBAL.activeTeam == "T3")
					{
						teamThreeIcon.color = WithAlpha(teamThreeIcon.color, 1f);
					}
					if (GLOBAL.activeTeam == "T4")
					{
						teamFourIcon.color = WithAlpha(teamFourIcon.color, 1f);
					}
					if (GLOBAL.activeTeam == "AI")
					{
						teamAIIcon.color = WithAlpha(teamAIIcon.color, 1f);
					}
				}
			}
		}
		// The damage request is consumed at once, so each request starts the overlay once.
		if (GLOBAL.playerDamage == true)
		{
			StartCoroutine_Auto(showPlayerDamage());
			GLOBAL.playerDamage = false;
		}
		// The stone code runs while a thrown stone is in play, or while the active stone is tagged
		// wallStoneDone.
		if (GLOBAL.activeStone != null && GLOBAL.activeStone.tag == "ActiveStone" || GLOBAL.activeStone != null && GLOBAL.activeStone.tag == "wallStoneDone")
		{
			float stoneDistance = Vector3.Distance(HouseCenter.transform.position, GLOBAL.activeStone.transform.position);
			// Above 9.9 the distance shows no decimals: 12.34 reads 12, and 3.46 reads 3.5.
			if (stoneDistance > 9.9f)
			{
				distanceGuiText.text = stoneDistance.ToString("0");
			}
			else
			{
				distanceGuiText.text = stoneDistance.ToString("0.0");
			}
			// Near the start and slow, the hog marker loops. Once the stone reaches z 20.07 or
			// forward speed 2, the marker is hidden along with the hammer reminder; past z 3.3 it
			// shows the fault texture, and when hidden it is re-armed for a later slow stretch.
			if (!(GLOBAL.activeStone.transform.position.z >= 20.07f) && !(GLOBAL.activeStone.rigidbody.velocity.z >= 2f))
			{
				if (!hogMarker.animation.isPlaying && animStatus == true)
				{
					hogMarker.guiTexture.enabled = true;
					hogMarker.animation.wrapMode = WrapMode.Loop;
					hogMarker.animation.Play();
					animStatus = false;
				}
				if (GLOBAL.activeStone.transform.position.z > 3.3f)
				{
					hogMarker.guiTexture.texture = hogFault;
				}
			}
			else
			{
				hammerReminder.enabled = false;
				hogMarker.guiTexture.enabled = false;
				if (GLOBAL.activeStone.transform.position.z > 3.3f)
				{
					hogMarker.guiTexture.texture = hogFault;
					animStatus = true;
				}
			}
			// pixelInset is a struct, so each field is copied out, changed and written back: x is
			// the hog line's screen x less 320, and y is its screen y.
			if (hogMarker.guiTexture.enabled == true)
			{
				Vector3 hogLineOnScreen = mainCamera.camera.WorldToScreenPoint(HOGLINE.position);
				Rect markerInset = hogMarker.guiTexture.pixelInset;
				markerInset.x = hogLineOnScreen.x - 320f;
				hogMarker.guiTexture.pixelInset = markerInset;
				markerInset = hogMarker.guiTexture.pixelInset;
				markerInset.y = hogLineOnScreen.y;
				hogMarker.guiTexture.pixelInset = markerInset;
			}
			// The power bar is filled only for the three shifted device generations. Its colour
			// runs from cool to warm over forward speeds 0 to 10, and its height is 55 pixels per
			// unit of speed, capped at 450 with the HEAVY warning; speed 5 gives 275, speed 9
			// gives 450.
			if (deviceGeneration == "iPad1Gen" || deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen")
			{
				forceMeterFill.guiTexture.color = Color.Lerp(touchMarkerCool, touchMarkerWarm, GLOBAL.activeStone.rigidbody.velocity.z / 10f);
				float fillHeight = 0f;
				if (!(GLOBAL.activeStone.rigidbody.velocity.z <= 0f))
				{
					if (!(GLOBAL.activeStone.rigidbody.velocity.z * 55f >= 450f))
					{
						fillHeight = GLOBAL.activeStone.rigidbody.velocity.z * 55f;
						HEAVY.enabled = false;
						HEAVY.animation.Stop();
					}
					else if (!(GLOBAL.activeStone.rigidbody.velocity.z * 55f <= 450f))
					{
						fillHeight = 450f;
						HEAVY.enabled = true;
						HEAVY.animation.Play();
					}
				}
				forceMeterFill.guiTexture.pixelInset = new Rect(-25f, -240f, 18f, fillHeight);
			}
			// After release and short of z 20.07, a stone back behind z 3.3 is a fault unless it
			// floats. calcScore may be started on every such frame, but its calcStatus check lets
			// only the first run score. An explosive stone beyond that point loses its button.
			if (!(GLOBAL.activeStone.transform.position.z >= 20.07f) && GLOBAL.overLine == true && !GLOBAL.elevation)
			{
				if (GLOBAL.activeStone.transform.position.z < 3.3f)
				{
					StartCoroutine_Auto(calcScore("fault"));
				}
				else if (GLOBAL.activeStoneType == "explosive")
				{
					StoneFunctionButton.enabled = false;
				}
			}
			// The hint shows the tilt image while a released stone floats, and otherwise the swipe
			// image while curl is allowed between z 5 and 20; animStatusHelp plays it once per
			// stone.
			if (GLOBAL.elevation == true && GLOBAL.overLine == true)
			{
				HELP.texture = TiltTurn;
				if (animStatusHelp == true)
				{
					HELP.enabled = true;
					HELP.animation.Play();
					animStatusHelp = false;
				}
			}
			else
			{
				if (curlStatus == true && !(GLOBAL.activeStone.transform.position.z <= 5f) && !(GLOBAL.activeStone.transform.position.z >= 20f))
				{
					HELP.texture = SwipeCurl;
					if (animStatusHelp == true)
					{
						HELP.enabled = true;
						HELP.animation.Play();
						animStatusHelp = false;
					}
				}
				else
				{
					HELP.enabled = false;
				}
			}
			// Curl torque of curlRotation is added while the stone runs faster than 2 and twice
			// its spin is still below the size of curlRotation. For a negative value, angularVelo
			// - angularVelo * 2 equals -angularVelo, which is the same test mirrored.
			if (curlStatus == true && !radioControl)
			{
				zVelocity = GLOBAL.activeStone.rigidbody.velocity.z;
				angularVelo = GLOBAL.activeStone.rigidbody.angularVelocity.magnitude * 2f;
				if (curlRotation < 0f && zVelocity > 2f && angularVelo - angularVelo * 2f > curlRotation)
				{
					GLOBAL.activeStone.rigidbody.AddRelativeTorque(0f, curlRotation, 0f);
				}
				if (curlRotation > 0f && zVelocity > 2f && angularVelo < curlRotation)
				{
					GLOBAL.activeStone.rigidbody.AddRelativeTorque(0f, curlRotation, 0f);
				}
				// Sideways drift grows as the stone slows: curlRotation 1.5 at speed 5 adds 0.12
				// per frame, or 0.3 with extra curl. At speeds of 2 or less, or 10 and above, no
				// drift is added.
				if (zVelocity < 10f && zVelocity > 2f && curlRotation != 0f)
				{
					if (GLOBAL.extraCurlEffect == true)
					{
						GLOBAL.activeStone.rigidbody.AddForce(curlRotation / (zVelocity * 1f), 0f, 0f);
					}
					if (!GLOBAL.extraCurlEffect)
					{
						GLOBAL.activeStone.rigidbody.AddForce(curlRotation / (zVelocity * 2.5f), 0f, 0f);
					}
				}
			}
			float stoneZ = GLOBAL.activeStone.transform.position.z;
			// Curl is armed once the stone passes z 4.3, and only the settle code below clears it.
			if (stoneZ > 4.3f)
			{
				curlStatus = true;
			}
			// While the stone is held behind z 3.3, or after the game ends, the camera sits right
			// behind it at the device's distance and pitch and at height 2.5. lastFrameCount is
			// stamped on every such frame, so the 700-frame timeout below counts from release.
			if (stoneZ < 3.3f || GLOBAL.gameFinished == true)
			{
				float camDistance;
				if (deviceGeneration == "iPad1Gen")
				{
					camDistance = 3.6f;
					mainCamRotationAngle = 20;
				}
				else if (deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen")
				{
					camDistance = 5.6f;
					mainCamRotationAngle = 12;
				}
				else
				{
					camDistance = 7.6f;
					mainCamRotationAngle = 6;
				}
				Vector3 camPosition = mainCamera.transform.position;
				camPosition.z = GLOBAL.activeStone.transform.position.z - camDistance;
				mainCamera.transform.position = camPosition;
				camPosition = mainCamera.transform.position;
				camPosition.x = GLOBAL.activeStone.transform.position.x;
				mainCamera.transform.position = camPosition;
				camPosition = mainCamera.transform.position;
				camPosition.y = 2.5f;
				mainCamera.transform.position = camPosition;
				if (mainCamera.transform.rotation != Quaternion.Euler(mainCamRotationAngle, 0f, 0f))
				{
					mainCamera.transform.rotation = Quaternion.Euler(mainCamRotationAngle, 0f, 0f);
				}
				GLOBAL.lastFrameCount = Time.frameCount;
			}
			else
			{
				// Released stone with camPosPreset2 or a spycam stone: the camera rides behind it,
				// 1 above the stone for the spycam and 2.27 above otherwise. Without either, it
				// eases towards the stone's x at y 4 and z 4, closing deltaTime / 2 * smooth of
				// the gap per frame, which is 0.025 at 60 frames and smooth 3.
				if (camPosPreset2 == true || GLOBAL.spycam == true)
				{
					float camDistance;
					if (deviceGeneration == "iPad1Gen")
					{
						camDistance = 3.6f;
						mainCamRotationAngle = 20;
					}
					else if (deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen")
					{
						camDistance = 5.6f;
						mainCamRotationAngle = 12;
					}
					else
					{
						camDistance = 7.6f;
						mainCamRotationAngle = 6;
					}
					Vector3 camPosition = mainCamera.transform.position;
					camPosition.z = GLOBAL.activeStone.transform.position.z - camDistance;
					mainCamera.transform.position = camPosition;
					camPosition = mainCamera.transform.position;
					camPosition.x = GLOBAL.activeStone.transform.position.x;
					mainCamera.transform.position = camPosition;
					if (GLOBAL.spycam == true)
					{
						camPosition = mainCamera.transform.position;
						camPosition.y = GLOBAL.activeStone.transform.position.y + 1f;
						mainCamera.transform.position = camPosition;
					}
					else
					{
						camPosition = mainCamera.transform.position;
						camPosition.y = GLOBAL.activeStone.transform.position.y + 2.27f;
						mainCamera.transform.position = camPosition;
					}
					if (mainCamera.transform.rotation != Quaternion.Euler(mainCamRotationAngle, 0f, 0f))
					{
						mainCamera.transform.rotation = Quaternion.Euler(mainCamRotationAngle, 0f, 0f);
					}
				}
				else
				{
					if (deviceGeneration == "iPad1Gen")
					{
						mainCamRotationAngle = 20;
					}
					else if (deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen")
					{
						mainCamRotationAngle = 14;
					}
					else
					{
						mainCamRotationAngle = 10;
					}
					if (mainCamera.transform.rotation != Quaternion.Euler(mainCamRotationAngle, 0f, 0f))
					{
						mainCamera.transform.rotation = Quaternion.Euler(mainCamRotationAngle, 0f, 0f);
					}
					mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, new Vector3(GLOBAL.activeStone.transform.position.x, 4f, 4f), Time.deltaTime / 2f * smooth);
				}
				// From here on drags no longer push the stone, and the stone counts as released
				// over the line.
				activeStatus = false;
				GLOBAL.overLine = true;
				if (PlayerPrefs.GetFloat("Tutorial") == 1f && GLOBAL.tutorialPhase == 2 && GLOBAL.trainingModus == true)
				{
					StartCoroutine_Auto(TutorialControl("overline"));
				}
				// 700 frames after release, about 12 seconds at 60 frames, the stone is put to
				// sleep, the gadget button is disabled and nothing counts as moving any more.
				if (Time.frameCount > GLOBAL.lastFrameCount + 700)
				{
					GLOBAL.activeStone.rigidbody.Sleep();
					motionStatus = false;
					StoneFunctionButton.enabled = false;
				}
				// The stone is done when it is a finished wall stone, or when its body sleeps and
				// no explosion is running. Scoring then waits until no object is tagged
				// TakeOutAttempt, or for the timeout, and starts calcScore("ok") once.
				if (GLOBAL.activeStone.tag == "wallStoneDone" || GLOBAL.activeStone.rigidbody.IsSleeping() && !GLOBAL.explosion)
				{
					activeStatus = false;
					curlStatus = false;
					GameObject[] takeOutAttempts = GameObject.FindGameObjectsWithTag("TakeOutAttempt");
					if (takeOutAttempts.Length == 0)
					{
						GLOBAL.activeTakeOutStone = null;
						motionStatus = false;
					}
					if (!motionStatus && calcStatus == true)
					{
						GLOBAL.inactiveStoneMotion = false;
						GLOBAL.activeTakeOutStone = null;
						StartCoroutine_Auto(calcScore("ok"));
						calcStatus = false;
					}
				}
			}
			// A floating stone is steered by tilt: the accelerometer's y times 30, clamped to plus
			// or minus 10, pushes it sideways by orientation. A y of 0.2 gives a force of 6.
			if (GLOBAL.elevation == true && GLOBAL.overLine == true)
			{
				tilt.x = Input.acceleration.y * 30f;
				float tiltForce = Mathf.Clamp(tilt.x, -10f, 10f);
				if (iPadOriantation == "left")
				{
					GLOBAL.activeStone.rigidbody.AddForce(0f - tiltForce, 0f, 0f);
				}
				if (iPadOriantation == "right")
				{
					GLOBAL.activeStone.rigidbody.AddForce(tiltForce, 0f, 0f);
				}
			}
			// A resting finger stops the brush force for this frame.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				brushingEffect = 0f;
			}
			// A drag on the brush button brushes; any other drag by a human team throws, steers or
			// curls the stone.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				GLOBAL.initTouchRound = true;
				Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
				Touch touch = Input.GetTouch(0);
				if (brushButton.guiTexture.HitTest(touch.position, overviewCamera))
				{
					if (GLOBAL.activeTakeOutStone != null && Input.touchCount > 1)
					{
						// The brush is drawn 0.9 to the right of the take-out stone when two
						// fingers are down and such a stone exists, and otherwise beside the
						// active stone; it sways by the drag's x over 50.
						brush.transform.position = WithX(brush.transform.position, GLOBAL.activeTakeOutStone.transform.position.x + deltaPos.x / 50f + 0.9f);
						brush.transform.position = WithZ(brush.transform.position, GLOBAL.activeTakeOutStone.transform.position.z + 0f);
					}
					else if (GLOBAL.activeStone != null)
					{
						brush.transform.position = WithX(brush.transform.position, GLOBAL.activeStone.transform.position.x + deltaPos.x / 50f + 0.9f);
						brush.transform.position = WithZ(brush.transform.position, GLOBAL.activeStone.transform.position.z + 0f);
					}
					// A left drag builds the effect by |x| / 250 per frame, while a right drag
					// sets it to x / 130. An x of -10 adds 0.04 per frame, and an x of 13 gives
					// 0.1.
					if (deltaPos.x < 0f && GLOBAL.activeTeam != "AI")
					{
						brushingEffect -= deltaPos.x / 250f;
					}
					if (deltaPos.x > 0f && GLOBAL.activeTeam != "AI")
					{
						brushingEffect = deltaPos.x / 130f;
					}
					// A straight downward drag (|x| below 0.1) acts as a brake, because deltaPos.y is
					// negative there. It only works while the stone still moves forward faster
					// than 1.
					if (deltaPos.y < 0f && deltaPos.x > -0.1f && deltaPos.x < 0.1f && GLOBAL.activeTeam != "AI" && !(GLOBAL.activeStone.rigidbody.velocity.z <= 1f))
					{
						print("braking: " + deltaPos.y + " Nullzone: " + deltaPos.x);
						brushingEffect += deltaPos.y / 30f;
					}
					// An AI stone can only be brushed once it is beyond z 31.5.
					if (deltaPos.x < 0f && GLOBAL.activeTeam == "AI" && !(GLOBAL.activeStone.transform.position.z <= 31.5f))
					{
						brushingEffect -= deltaPos.x / 250f;
					}
					if (deltaPos.x > 0f && GLOBAL.activeTeam == "AI" && !(GLOBAL.activeStone.transform.position.z <= 31.5f))
					{
						brushingEffect -= deltaPos.x / 130f;
					}
					// The brush sound rises with the effect: 0.1 gives pitch 0.65.
					brushButton.audio.pitch = 0.5f + brushingEffect * 1.5f;
					// The force goes to a take-out stone in play if there is one, and otherwise to
					// the active stone.
					if (GLOBAL.activeTakeOutStone != null)
					{
						GLOBAL.activeTakeOutStone.rigidbody.AddForce(0f, 0f, brushingEffect * 1f);
					}
					else if (GLOBAL.activeStone != null)
					{
						GLOBAL.activeStone.rigidbody.AddForce(0f, 0f, brushingEffect * 1f);
					}
				}
				else if (GLOBAL.activeStone != null && GLOBAL.activeTeam != "AI")
				{
					// While the stone is held, the drag pushes it forward by y times (throwForce +
					// 0.5) times the finger count, and sideways by x. With y 20 and throwForce 1,
					// one finger gives 30 and two give 60.
					if (activeStatus == true)
					{
						brushingEffect = 0f;
						GLOBAL.activeStone.rigidbody.AddForce(0f, 0f, deltaPos.y * (GLOBAL.throwForce + 0.5f) * (float)Input.touchCount);
						GLOBAL.activeStone.rigidbody.AddForce(deltaPos.x, 0f, 0f);
					}
					else if (radioControl == true && !(GLOBAL.activeStone.rigidbody.velocity.z <= 1f))
					{
						GLOBAL.activeStone.rigidbody.AddForce(deltaPos.x, 0f, 0f);
					}
					// Curl input counts only between z 5 and 20.07: each two-finger drag frame
					// adds x / 120, so 24 pixels add 0.2. After a two-finger lift,
					// lastCurlRotation is held instead; outside that band curlRotation is reset to
					// 0.
					if (curlStatus == true && !radioControl)
					{
						if (!(GLOBAL.activeStone.transform.position.z <= 5f) && !(GLOBAL.activeStone.transform.position.z >= 20.07f))
						{
							if (curlInputEnd == true)
							{
								curlRotation = lastCurlRotation;
							}
							else if (Input.touchCount > 1 && !(GLOBAL.activeStone.transform.position.z >= 20f))
							{
								curlRotation += deltaPos.x / 120f;
								if (GLOBAL.tutorialPhase >= 3 && GLOBAL.trainingModus == true && curlRotation != 0f)
								{
									StartCoroutine_Auto(TutorialControl("curl"));
								}
							}
						}
						else
						{
							curlRotation = 0f;
						}
					}
				}
			}
			// Touching the brush button starts the looping brush sound and the brushing texture;
			// for an AI stone only beyond z 31.5.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Touch touch = Input.GetTouch(0);
				Vector2 position = touch.position;
				if (brushButton.guiTexture.HitTest(position, overviewCamera) && GLOBAL.activeTeam != "AI")
				{
					brushButton.audio.loop = true;
					brushButton.audio.Play();
					brush.renderer.material.mainTexture = brushON;
				}
				if (brushButton.guiTexture.HitTest(position, overviewCamera) && GLOBAL.activeTeam == "AI" && !(GLOBAL.activeStone.transform.position.z <= 31.5f))
				{
					brushButton.audio.loop = true;
					brushButton.audio.Play();
					brush.renderer.material.mainTexture = brushON;
				}
			}
			// When the first finger lifts while another is still down, the curl is stored and,
			// once curl is armed, locked.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if (Input.touchCount > 1)
				{
					lastCurlRotation = curlRotation;
					if (curlStatus == true)
					{
						curlInputEnd = true;
					}
				}
				// Any lift of the first finger ends brushing and pauses its sound.
				brushingEffect = 0f;
				brushButton.audio.loop = false;
				brushButton.audio.Pause();
				brush.renderer.material.mainTexture = brushOFF;
				// A drag that ends with the stone still held behind the line is the tutorial's
				// step of dragging the stone around.
				if (PlayerPrefs.GetFloat("Tutorial") == 1f && GLOBAL.tutorialPhase == 1 && GLOBAL.trainingModus == true && activeStatus == true && GLOBAL.initTouchRound == true)
				{
					StartCoroutine_Auto(TutorialControl("drag"));
				}
			}
		}
		// The overlay fades in by 0.01 per frame up to about 0.25, 25 frames from clear, and fades
		// out by 0.005 per frame, 50 frames back to clear.
		if (damageStatus == true && blood.guiTexture.color.a < 0.25f)
		{
			Color bloodColor = blood.guiTexture.color;
			bloodColor.a = blood.guiTexture.color.a + 0.01f;
			blood.guiTexture.color = bloodColor;
		}
		if (!damageStatus && blood.guiTexture.color.a > 0f)
		{
			Color bloodColor = blood.guiTexture.color;
			bloodColor.a = blood.guiTexture.color.a - 0.005f;
			blood.guiTexture.color = bloodColor;
		}
	}

	/// <summary>
	/// Scores the active stone once it has stopped or gone out. "fault", or a stone short of the hog
	/// line (z 20.07) that hit no opponent, loses a bonus point and is removed; otherwise it earns
	/// distance points and glossary words, then showPlayerScore runs. A stone is scored once: one
	/// that breaks on the back board reports its fault from StandardStone and again from the
	/// CrackedStone that replaces it, so every later start for the same stone ends at once.
	/// </summary>
	public virtual IEnumerator calcScore (string param)
	{
		if (!calcStatus)
		{
			yield break;
		}
		// Cleared before the first yield, so any start in a later frame stops at the check above
		// while this run waits.
		calcStatus = false;
		bool doNotDestroy = false;
		// The HEAVY warning and the brush sound stop, and the touch round is cleared for the next
		// throw.
		HEAVY.enabled = false;
		HEAVY.animation.Stop();
		brushButton.audio.loop = false;
		brushButton.audio.Pause();
		GLOBAL.initTouchRound = false;
		// && binds before ||, so this is a fault, or a stone short of z 20.07 that hit no
		// opponent; doNotDestroy marks it for removal below.
		if (param == "fault" || GLOBAL.activeStone.transform.position.z < 20.07f && !GLOBAL.didHitOpponentStone)
		{
			doNotDestroy = true;
			if (GLOBAL.activeTeam == "T1")
			{
				// The bonus does not drop below 0. The team's fault count rises once per stone
				// through faultActivated, which NewStone clears; the AI loses only a bonus point.
				if (GLOBAL.scoreBonusT1 > 0)
				{
					GLOBAL.scoreBonusT1--;
				}
				if (!GLOBAL.faultActivated)
				{
					GLOBAL.faultsT1++;
				}
			}
			if (GLOBAL.activeTeam == "T2")
			{
				if (GLOBAL.scoreBonusT2 > 0)
				{
					GLOBAL.scoreBonusT2--;
				}
				if (!GLOBAL.faultActivated)
				{
					GLOBAL.faultsT2++;
				}
			}
			if (GLOBAL.activeTeam == "T3")
			{
				if (GLOBAL.scoreBonusT3 > 0)
				{
					GLOBAL.scoreBonusT3--;
				}
				if (!GLOBAL.faultActivated)
				{
					GLOBAL.faultsT3++;
				}
			}
			if (GLOBAL.activeTeam == "T4")
			{
				if (GLOBAL.scoreBonusT4 > 0)
				{
					GLOBAL.scoreBonusT4--;
				}
				if (!GLOBAL.faultActivated)
				{
					GLOBAL.faultsT4++;
				}
			}
			if (GLOBAL.activeTeam == "AI" && GLOBAL.scoreBonusAI > 0)
			{
				GLOBAL.scoreBonusAI--;
			}
			GLOBAL.faultActivated = true;
		}
		else
		{
			// Cleared so the opponent hit does not carry over to the next stone.
			GLOBAL.didHitOpponentStone = false;
			// Points fall as the stone lies further from the centre: 6 at 1.0, 3 at 4.0, nothing
			// beyond 4.769, the outer edge of the house.
			float stoneDistance = Vector3.Distance(HouseCenter.transform.position, GLOBAL.activeStone.transform.position);
			float scoreEarned = 0f;
			if (stoneDistance < 4.769f)
			{
				scoreEarned = 7f - stoneDistance;
			}
			// Close to the centre one of the six bonus tunes plays.
			if (stoneDistance < 2f)
			{
				// The int overload of Range excludes 6, so each of the six clips can be chosen.
				int bonusSound = Random.Range(0, 6);
				if (bonusSound == 0)
				{
					audio.clip = bonusMusicOne;
				}
				if (bonusSound == 1)
				{
					audio.clip = bonusMusicTwo;
				}
				if (bonusSound == 2)
				{
					audio.clip = bonusMusicThree;
				}
				if (bonusSound == 3)
				{
					audio.clip = bonusMusicFour;
				}
				if (bonusSound == 4)
				{
					audio.clip = bonusMusicFive;
				}
				if (bonusSound == 5)
				{
					audio.clip = bonusMusicSix;
				}
				audio.Play();
				GLOSSARY.audio.Play();
			}
			// The glossary word is placed over the stone on screen; the small screens use a
			// narrower glossary texture, so it is offset by 40 pixels instead of 320.
			Vector3 positionStone = mainCamera.camera.WorldToScreenPoint(GLOBAL.activeStone.transform.position);
			Rect glossaryInset = GLOSSARY.pixelInset;
			if (deviceGeneration == "iPodTouch1Gen" || deviceGeneration == "iPodTouch2Gen" || deviceGeneration == "iPhone" || deviceGeneration == "iPhone3G" || deviceGeneration == "iPhone3GS" || deviceGeneration == "iPodTouch3Gen")
			{
				glossaryInset.x = positionStone.x - 40f;
			}
			else
			{
				glossaryInset.x = positionStone.x - 320f;
			}
			glossaryInset.y = positionStone.y + 10f;
			GLOSSARY.pixelInset = glossaryInset;
			// The biter ring lies between 4 and 4.769, the button within 1.08.
			if (stoneDistance < 4.769f && stoneDistance > 4f)
			{
				GLOBAL.glossaryBiter = true;
				GLOSSARY.texture = biterTex;
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
				GLOSSARY.audio.Play();
			}
			if (stoneDistance < 1.08f)
			{
				if (GLOBAL.glossaryBiter)
				{
					yield return new WaitForSeconds(1f);
				}
				GLOBAL.glossaryButton = true;
				GLOSSARY.texture = buttonTex;
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
				GLOSSARY.audio.Play();
			}
			// Each take-out word waits a second after a biter or button word so the words show in
			// turn. Disabling before the texture swap restarts the glossary display.
			if (GLOBAL.glossaryTakeOut >= 1 && GLOBAL.glossaryTakeOut <= 3)
			{
				if (GLOBAL.glossaryBiter || GLOBAL.glossaryButton)
				{
					yield return new WaitForSeconds(1f);
				}
				GLOSSARY.enabled = false;
				// A double take-out also plays the glossary sound, and a triple also plays this
				// object's current clip.
				if (GLOBAL.glossaryTakeOut == 1)
				{
					GLOSSARY.texture = takeoutTex;
				}
				if (GLOBAL.glossaryTakeOut == 2)
				{
					GLOSSARY.texture = takeoutDoubleTex;
					GLOSSARY.audio.Play();
				}
				if (GLOBAL.glossaryTakeOut == 3)
				{
					GLOSSARY.texture = takeoutTrippleTex;
					audio.Play();
					GLOSSARY.audio.Play();
				}
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
			}
			// Come around: the checker is moved to the stone's x and enabled briefly; a hit on an
			// "InactiveStone" in front of it sets hitObjectNameTag.
			Vector3 checkerPosition = ComeAroundChecker.transform.position;
			checkerPosition.x = GLOBAL.activeStone.transform.position.x;
			ComeAroundChecker.transform.position = checkerPosition;
			yield return new WaitForSeconds(0.2f);
			// When another word is showing, the come around test waits 0.8 seconds more, so its
			// word comes last.
			if (GLOBAL.glossaryTakeOut == 1 || GLOBAL.glossaryTakeOut == 2 || GLOBAL.glossaryTakeOut == 3 || GLOBAL.glossaryBiter || GLOBAL.glossaryButton)
			{
				yield return new WaitForSeconds(0.8f);
			}
			ComeAroundChecker.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.3f);
			// GLOBAL.hitObjectNameTag is read after the checker's 0.3 seconds of contact.
			if (GLOBAL.hitObjectNameTag == "InactiveStone")
			{
				GLOBAL.glossaryComeAround = true;
				GLOSSARY.enabled = false;
				GLOSSARY.texture = comeAroundTex;
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
			}
			ComeAroundChecker.SetActiveRecursively(false);
			// The active team gets the points, the fraction dropped: 5.8 on a bonus of 2 gives 7.
			if (GLOBAL.activeTeam == "T1")
			{
				GLOBAL.scoreBonusT1 = (int)(GLOBAL.scoreBonusT1 + scoreEarned);
			}
			if (GLOBAL.activeTeam == "T2")
			{
				GLOBAL.scoreBonusT2 = (int)(GLOBAL.scoreBonusT2 + scoreEarned);
			}
			if (GLOBAL.activeTeam == "T3")
			{
				GLOBAL.scoreBonusT3 = (int)(GLOBAL.scoreBonusT3 + scoreEarned);
			}
			if (GLOBAL.activeTeam == "T4")
			{
				GLOBAL.scoreBonusT4 = (int)(GLOBAL.scoreBonusT4 + scoreEarned);
			}
			if (GLOBAL.activeTeam == "AI")
			{
				GLOBAL.scoreBonusAI = (int)(GLOBAL.scoreBonusAI + scoreEarned);
			}
			// The poster shows whole points only: 5.8 reads 5.
			ScorePosterDistance.text = ((int)scoreEarned).ToString();
			// A scored stone is shown in its low model.
			if (stoneDistance < 34f && GLOBAL.activeStone)
			{
				GLOBAL.activeStone.BroadcastMessage("SetLow", 0);
			}
		}
		// Retagged so later stones and the come around checker treat it as played; a fault stone
		// stays two seconds, a short stone half a second, before it is removed.
		if (GLOBAL.activeStone)
		{
			GLOBAL.activeStone.tag = "InactiveStone";
			// Only fault and short stones are removed; a stone that scored stays as an
			// InactiveStone for countEndScore.
			if (doNotDestroy)
			{
				if (param == "fault")
				{
					yield return new WaitForSeconds(2f);
				}
				else
				{
					yield return new WaitForSeconds(0.5f);
				}
				Destroy(GLOBAL.activeStone);
			}
		}
		// The power bar is emptied before the score is shown.
		forceMeterFill.guiTexture.pixelInset = new Rect(-25f, -240f, 18f, 0f);
		StartCoroutine_Auto(showPlayerScore());
	}

	/// <summary>
	/// Shows the score poster and its button, adds the glossary points for the shot, updates the
	/// team statistics and achievements, clears the glossary flags and lets the team's score glow
	/// for a second.
	/// </summary>
	public virtual IEnumerator showPlayerScore ()
	{
		// The hint and the gadget button are hidden, and the brush is parked at x 0, z 15 while
		// the poster shows.
		HELP.enabled = false;
		StoneFunctionButton.enabled = false;
		Vector3 brushPosition = brush.transform.position;
		brushPosition.x = 0f;
		brushPosition.z = 15f;
		brush.transform.position = brushPosition;
		// The poster button leads to the next turn in Update.
		scorePosterButton.enabled = true;
		scorePoster.SetActiveRecursively(true);
		// A PlayerPrefs value of 1 marks an achievement already reported, so it is sent once.
		int glossaryScore = 0;
		// Glossary points: come around 2, biter 1, draw, draw raise and heavy 1 each, take-out 1
		// to 3, and button 5. A button with a double take-out gives 7.
		if (GLOBAL.glossaryComeAround)
		{
			glossaryScore += 2;
			if (GLOBAL.gameCenterEnabled && PlayerPrefs.GetFloat("CurlBehind") != 1f)
			{
				reportAchievements reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
				reportAchievementsVar.MyReportAchievement("CurlBehind", 100f);
			}
		}
		if (GLOBAL.glossaryBiter)
		{
			glossaryScore += 1;
			if (GLOBAL.activeTeam == "T1")
			{
				GLOBAL.bitersT1++;
			}
			if (GLOBAL.activeTeam == "T2")
			{
				GLOBAL.bitersT2++;
			}
			if (GLOBAL.activeTeam == "T3")
			{
				GLOBAL.bitersT3++;
			}
			if (GLOBAL.activeTeam == "T4")
			{
				GLOBAL.bitersT4++;
			}
		}
		if (GLOBAL.glossaryDraw)
		{
			glossaryScore += 1;
		}
		if (GLOBAL.glossaryDrawRaise)
		{
			glossaryScore += 1;
		}
		if (GLOBAL.glossaryHeavy)
		{
			glossaryScore += 1;
		}
		// A take-out scores one point per stone taken out: single, double or triple.
		if (GLOBAL.glossaryTakeOut >= 1 && GLOBAL.glossaryTakeOut <= 3)
		{
			glossaryScore += GLOBAL.glossaryTakeOut;
			if (GLOBAL.activeTeam == "T1")
			{
				GLOBAL.takeoutsT1 += GLOBAL.glossaryTakeOut;
			}
			if (GLOBAL.activeTeam == "T2")
			{
				GLOBAL.takeoutsT2 += GLOBAL.glossaryTakeOut;
			}
			if (GLOBAL.activeTeam == "T3")
			{
				GLOBAL.takeoutsT3 += GLOBAL.glossaryTakeOut;
			}
			if (GLOBAL.activeTeam == "T4")
			{
				GLOBAL.takeoutsT4 += GLOBAL.glossaryTakeOut;
			}
			if (GLOBAL.glossaryTakeOut == 2 && GLOBAL.gameCenterEnabled && PlayerPrefs.GetFloat("TheDouble") != 1f)
			{
				reportAchievements reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
				reportAchievementsVar.MyReportAchievement("TheDouble", 100f);
			}
			if (GLOBAL.glossaryTakeOut == 3 && GLOBAL.gameCenterEnabled && PlayerPrefs.GetFloat("TheTriple") != 1f)
			{
				reportAchievements reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
				reportAchievementsVar.MyReportAchievement("TheTriple", 100f);
			}
		}
		if (GLOBAL.glossaryButton)
		{
			glossaryScore += 5;
			// Lifetime count kept across games, reported as progress towards 100Buttons.
			float totalButtonLandings = PlayerPrefs.GetFloat("totalButtonLandings") + 1f;
			PlayerPrefs.SetFloat("totalButtonLandings", totalButtonLandings);
			if (GLOBAL.activeTeam == "T1")
			{
				GLOBAL.buttonsT1++;
			}
			if (GLOBAL.activeTeam == "T2")
			{
				GLOBAL.buttonsT2++;
			}
			if (GLOBAL.activeTeam == "T3")
			{
				GLOBAL.buttonsT3++;
			}
			if (GLOBAL.activeTeam == "T4")
			{
				GLOBAL.buttonsT4++;
			}
			if (GLOBAL.gameCenterEnabled)
			{
				// Counts the buttons of all four teams in this game, not only the active one.
				if (PlayerPrefs.GetFloat("OnTheButton10") != 1f && GLOBAL.buttonsT1 + GLOBAL.buttonsT2 + GLOBAL.buttonsT3 + GLOBAL.buttonsT4 >= 10)
				{
					reportAchievements reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
					reportAchievementsVar.MyReportAchievement("OnTheButton10", 100f);
				}
				if (PlayerPrefs.GetFloat("100Buttons") != 1f)
				{
					reportAchievements reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
					reportAchievementsVar.MyReportAchievement("100Buttons", totalButtonLandings);
				}
			}
		}
		// Flags are cleared here so the next stone starts with none set.
		GLOBAL.glossaryComeAround = false;
		GLOBAL.glossaryBiter = false;
		GLOBAL.glossaryButton = false;
		GLOBAL.glossaryDraw = false;
		GLOBAL.glossaryDrawRaise = false;
		GLOBAL.glossaryHeavy = false;
		GLOBAL.glossaryTakeOut = 0;
		// The points go to the active team, and its glow shows only if its bonus is above 0.
		if (GLOBAL.activeTeam == "T1")
		{
			GLOBAL.scoreBonusT1 += glossaryScore;
			GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
			if (GLOBAL.scoreBonusT1 > 0)
			{
				teamOneScoreGlow.SetActiveRecursively(true);
			}
		}
		if (GLOBAL.activeTeam == "T2")
		{
			GLOBAL.scoreBonusT2 += glossaryScore;
			GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
			if (GLOBAL.scoreBonusT2 > 0)
			{
				teamTwoScoreGlow.SetActiveRecursively(true);
			}
		}
		if (GLOBAL.activeTeam == "T3")
		{
			GLOBAL.scoreBonusT3 += glossaryScore;
			GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
			if (GLOBAL.scoreBonusT3 > 0)
			{
				teamThreeScoreGlow.SetActiveRecursively(true);
			}
		}
		if (GLOBAL.activeTeam == "T4")
		{
			GLOBAL.scoreBonusT4 += glossaryScore;
			GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
			if (GLOBAL.scoreBonusT4 > 0)
			{
				teamFourScoreGlow.SetActiveRecursively(true);
			}
		}
		if (GLOBAL.activeTeam == "AI")
		{
			GLOBAL.scoreBonusAI += glossaryScore;
			GuiBonusAI.text = GLOBAL.scoreBonusAI.ToString();
			if (GLOBAL.scoreBonusAI > 0)
			{
				teamAIScoreGlow.SetActiveRecursively(true);
			}
		}
		ScorePosterGlossary.text = glossaryScore.ToString();
		// After one second all five glows are turned off, whichever one was on.
		yield return new WaitForSeconds(1f);
		teamOneScoreGlow.SetActiveRecursively(false);
		teamTwoScoreGlow.SetActiveRecursively(false);
		teamThreeScoreGlow.SetActiveRecursively(false);
		teamFourScoreGlow.SetActiveRecursively(false);
		teamAIScoreGlow.SetActiveRecursively(false);
	}

	/// <summary>
	/// Scores the finished end as curling does: the team with the stone nearest the house centre
	/// gets a point for each of its stones nearer than every other team's best, counting only
	/// stones in the house (within 4.769, as calcScore). The points go into this end's cells of the
	/// scoreboard, where spot N is the team arrTeams[N - 1] (see Start), and into the totals.
	/// </summary>
	public virtual IEnumerator countEndScore (int end)
	{
		// Every stone tagged InactiveStone counts, and its owner team is read from its StoneOwner.
		GameObject[] stones = GameObject.FindGameObjectsWithTag("InactiveStone");
		string[] stoneTeam = new string[stones.Length];
		float[] stoneDistance = new float[stones.Length];
		string scoringTeam = string.Empty;
		// Starting at the house edge keeps outside stones out. The first of equally near stones
		// wins a tie, and with no stone in the house scoringTeam stays empty and no team scores.
		float nearest = 4.769f;
		for (int i = 0; i < stones.Length; i++)
		{
			StoneOwner stoneOwn = (StoneOwner)stones[i].GetComponent(typeof(StoneOwner));
			stoneTeam[i] = stoneOwn.stoneOwnerTeam;
			stoneDistance[i] = Vector3.Distance(HouseCenter.transform.position, stones[i].transform.position);
			if (stoneDistance[i] < nearest)
			{
				nearest = stoneDistance[i];
				scoringTeam = stoneTeam[i];
			}
		}
		// Best distance of any other team's stone, again limited to the house.
		float opponentNearest = 4.769f;
		for (int i = 0; i < stones.Length; i++)
		{
			if (stoneTeam[i] != scoringTeam && stoneDistance[i] < opponentNearest)
			{
				opponentNearest = stoneDistance[i];
			}
		}
		// Points sit at the scoring team's index in arrTeams, so they land in its row. With T1 at
		// 0.5, 1.2 and 3.0 and T2 at 2.0, T1 gets 2 points.
		int[] endScore = new int[5];
		for (int t = 0; t < teamCount; t++)
		{
			if ((string)arrTeams[t] == scoringTeam)
			{
				for (int i = 0; i < stones.Length; i++)
				{
					if (stoneTeam[i] == scoringTeam && stoneDistance[i] < opponentNearest)
					{
						endScore[t]++;
					}
				}
			}
		}
		// Column end - 1 is the end just played; rows beyond teamCount get 0 but stay hidden.
		spot1[end - 1].text = endScore[0].ToString();
		spot2[end - 1].text = endScore[1].ToString();
		spot3[end - 1].text = endScore[2].ToString();
		spot4[end - 1].text = endScore[3].ToString();
		spot1[end - 1].enabled = true;
		spot2[end - 1].enabled = true;
		if (teamCount >= 3)
		{
			spot3[end - 1].enabled = true;
		}
		if (teamCount == 4)
		{
			spot4[end - 1].enabled = true;
		}
		spot1totalScore += endScore[0];
		spot2totalScore += endScore[1];
		spot3totalScore += endScore[2];
		spot4totalScore += endScore[3];
		spot1total.text = spot1totalScore.ToString();
		spot2total.text = spot2totalScore.ToString();
		spot3total.text = spot3totalScore.ToString();
		spot4total.text = spot4totalScore.ToString();
		// The score-end button leads to EndSummary.
		scoreEndButton.enabled = true;
		yield break;
	}

	/// <summary>
	/// After the score of an end: before the eighth (last) scoreboard column is played, clears the
	/// sheet and starts the next end. After it, counts the game and shows the winner poster, or
	/// the duel poster when the best total is shared; both posters lead to replayGame.
	/// </summary>
	public virtual void EndSummary (int end)
	{
		scoreEndButton.enabled = false;
		if (end < 8)
		{
			// The stones are retagged as well, because Destroy acts only at the end of the frame
			// and the AI reads the sheet at once.
			GameObject[] stones = GameObject.FindGameObjectsWithTag("InactiveStone");
			for (int i = 0; i < stones.Length; i++)
			{
				stones[i].tag = "Untagged";
				Destroy(stones[i]);
			}
			// Stone counts and gadget use start afresh for each end.
			UsedStonesAce = 0;
			UsedStonesCharlie = 0;
			UsedStonesDuff = 0;
			UsedStonesBaker = 0;
			usedSpecialStoneAce = false;
			usedSpecialStoneCharlie = false;
			usedSpecialStoneDuff = false;
			usedSpecialStoneBaker = false;
			// end counts finished columns, so markers[end] names the next one: after end 3 the
			// marker becomes four, with value 4.
			string[] markers = new string[] { "one", "two", "three", "four", "five", "six", "seven", "eight" };
			ChangeRoundMarker(markers[end], end + 1);
			if (GLOBAL.activeTeam == "AI")
			{
				NewStoneAI();
			}
			else
			{
				NewStoneSelector();
			}
			return;
		}
		// Lifetime count of games, kept in PlayerPrefs.
		PlayerPrefs.SetFloat("totalGamesPlayed", PlayerPrefs.GetFloat("totalGamesPlayed") + 1f);
		int[] totals = new int[] { spot1totalScore, spot2totalScore, spot3totalScore, spot4totalScore };
		// best starts at -1 so a team on 0 can lead, and only the first teamCount totals count.
		// Totals 5, 7 and 7 give two leaders and the duel poster.
		int best = -1;
		int leaders = 0;
		for (int i = 0; i < teamCount; i++)
		{
			if (totals[i] > best)
			{
				best = totals[i];
				leaders = 1;
			}
			else if (totals[i] == best)
			{
				leaders++;
			}
		}
		if (leaders > 1)
		{
			GLOBAL.duell = true;
			duellPoster.SetActiveRecursively(true);
		}
		else
		{
			GLOBAL.gameFinished = true;
			winnerPoster.SetActiveRecursively(true);
			winnerPosterGUI.enabled = true;
		}
	}

	/// <summary>
	/// Starts the match again: the scene is loaded anew and Start resets the match state.
	/// </summary>
	public virtual IEnumerator replayGame ()
	{
		// Yielding the AsyncOperation resumes the coroutine when the scene has loaded.
		AsyncOperation async = Application.LoadLevelAsync("PlayStandard");
		yield return async;
	}

	/// <summary>
	/// Shows the damage overlay for five seconds; Update fades it in and out.
	/// </summary>
	public virtual IEnumerator showPlayerDamage ()
	{
		damageStatus = true;
		yield return new WaitForSeconds(5f);
		damageStatus = false;
	}

	/// <summary>
	/// Moves the training tutorial on: "standard" from phase 0 to 1 (a standard stone is chosen),
	/// "drag" from phase 1 to 2 (the stone was dragged and is still behind the line), "overline"
	/// from phase 2 to 3 (the curl prompt shows as the stone is released), "curl" from phase 3 to
	/// 4, after which the prompt closes. The phase is changed at once, so the later starts that
	/// Update makes every frame find nothing to do.
	/// </summary>
	public virtual IEnumerator TutorialControl (string step)
	{
		if (step == "standard" && GLOBAL.tutorialPhase == 0)
		{
			GLOBAL.tutorialPhase = 1;
			tutorialPromtText.text = "GREAT!\nNow drag the stone slowly\naround behinde the line in\nfront of you and feel how the\nstone behaves.";
			tutorialImageHolder.texture = tutorialImage[1];
		}
		if (step == "drag" && GLOBAL.tutorialPhase == 1)
		{
			GLOBAL.tutorialPhase = 2;
			tutorialPromtBox.transform.localPosition = WithX(tutorialPromtBox.transform.localPosition, 0.85f);
			tutorialPromtText.text = "Good! Get a new stone if its lost.\n\nNow drag forward in a loong slide.\nThe stone will be released when\nyou pass the blue line.";
			tutorialImageHolder.texture = tutorialImage[2];
		}
		if (step == "overline" && GLOBAL.tutorialPhase == 2)
		{
			GLOBAL.tutorialPhase = 3;
			tutorialPromtText.text = "immediately after release use a\ntwo finger slide to add rotation\nto the stone.\n\nTry several stones and\nperform a rotation.";
			tutorialImageHolder.texture = tutorialImage[3];
		}
		if (step == "curl" && GLOBAL.tutorialPhase == 3)
		{
			GLOBAL.tutorialPhase = 4;
			// The prompt stays up for three seconds after the last step before it closes.
			yield return new WaitForSeconds(3f);
			tutorialPromtBox.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Puts a new stone of the given type behind the release line for the active team, and arms
	/// the per-stone state for it. "spycam" and "mini" are standard stones with the camera riding
	/// on them or at half size; extra size/weight makes the stone half as big again and twice as
	/// heavy, as CrackedStone does for its pieces.
	/// </summary>
	public virtual void NewStone (string stoneType)
	{
		// Types without a prefab of their own, such as standard, spycam and mini, use the standard
		// stone.
		GameObject stonePrefab = standardStone;
		if (stoneType == "burning")
		{
			stonePrefab = burningStone;
		}
		if (stoneType == "explosive")
		{
			stonePrefab = explosiveStone;
		}
		if (stoneType == "elevating")
		{
			stonePrefab = elevatingStone;
		}
		if (stoneType == "love")
		{
			stonePrefab = loveStone;
		}
		if (stoneType == "wall")
		{
			stonePrefab = wallStone;
		}
		if (stoneType == "clone")
		{
			stonePrefab = cloneStone;
		}
		// Both flags are set for every stone, so they clear again when another type follows.
		GLOBAL.spycam = (stoneType == "spycam");
		GLOBAL.miniStatus = (stoneType == "mini");
		// Created at the world origin with no rotation.
		GameObject newStone = Instantiate(stonePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (GLOBAL.extraSizeWeight)
		{
			newStone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			newStone.rigidbody.mass = newStone.rigidbody.mass * 2f;
		}
		// The mini scale is applied after extra size, so a mini stone bought with that extra is
		// half size but keeps the doubled mass.
		if (GLOBAL.miniStatus)
		{
			newStone.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
		newStone.tag = "ActiveStone";
		StoneOwner stoneOwn = (StoneOwner)newStone.GetComponent(typeof(StoneOwner));
		// countEndScore reads this owner team to score the end.
		stoneOwn.stoneOwnerTeam = GLOBAL.activeTeam;
		GLOBAL.activeStone = newStone;
		GLOBAL.activeStoneType = stoneType;
		// Flags a previous stone may have left set: a fault before the line, an unlanded
		// levitating stone or an unexploded explosive one would otherwise hold up this stone.
		GLOBAL.overLine = false;
		GLOBAL.elevation = false;
		GLOBAL.explosion = false;
		GLOBAL.didHitOpponentStone = false;
		GLOBAL.faultActivated = false;
		GLOBAL.activeTakeOutStone = null;
		// Per-stone flags re-armed for the new throw: held, scoreable and moving, with the markers
		// and hints ready, curl off and curlRotation at zero.
		activeStatus = true;
		calcStatus = true;
		motionStatus = true;
		animStatus = true;
		animStatusHelp = true;
		curlStatus = false;
		curlInputEnd = false;
		curlRotation = 0f;
		// The hog marker loops once started, and it starts again only when it has stopped.
		hogMarker.animation.Stop();
		stoneInPlay = true;
		// The stone is counted for this game and in the lifetime total, which is sent to
		// reportAchievements as TotalStonesPlayed.
		GLOBAL.currentStonesPlayed++;
		float totalStonesPlayed = PlayerPrefs.GetFloat("totalStonesPlayed") + 1f;
		PlayerPrefs.SetFloat("totalStonesPlayed", totalStonesPlayed);
		if (GLOBAL.gameCenterEnabled)
		{
			reportAchievements reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
			reportAchievementsVar.MyReportAchievement("TotalStonesPlayed", totalStonesPlayed);
		}
		// Choosing a standard stone is the tutorial's first step.
		if (stoneType == "standard" && PlayerPrefs.GetFloat("Tutorial") == 1f && GLOBAL.tutorialPhase == 0 && GLOBAL.trainingModus == true)
		{
			StartCoroutine_Auto(TutorialControl("standard"));
		}
	}

	/// <summary>
	/// Hands the turn to the AI player on this object, which reads the sheet, takes a stone through
	/// NewStone and throws it.
	/// </summary>
	public virtual void NewStoneAI ()
	{
		AIPlayerHangar aiPlayer = (AIPlayerHangar)GetComponent(typeof(AIPlayerHangar));
		aiPlayer.StartCoroutine_Auto(aiPlayer.CheckFieldAI());
	}

	/// <summary>
	/// Marks the active team's gadget stone as used, so the gadget menu stays closed to it.
	/// </summary>
	public virtual void SetGadgetStoneStatus ()
	{
		if (GLOBAL.activeTeam == "T1")
		{
			usedSpecialStoneAce = true;
		}
		if (GLOBAL.activeTeam == "T2")
		{
			usedSpecialStoneCharlie = true;
		}
		if (GLOBAL.activeTeam == "T3")
		{
			usedSpecialStoneDuff = true;
		}
		if (GLOBAL.activeTeam == "T4")
		{
			usedSpecialStoneBaker = true;
		}
	}

	/// <summary>
	/// The AI's press of the gadget button: fires the active stone's gadget in its phase, as
	/// Update does for a player's tap. The AI throws only these three gadget stones.
	/// </summary>
	public virtual void ActivateStoneFunctionAI ()
	{
		if (GLOBAL.activeStone != null && GLOBAL.activeStone.tag == "ActiveStone")
		{
			// Same phases as a player's tap: the explosive stone before release, the love and wall
			// stones after it.
			if (GLOBAL.activeStoneType == "explosive" && !GLOBAL.overLine)
			{
				ExplosiveStone explosiveStone = (ExplosiveStone)GLOBAL.activeStone.GetComponent(typeof(ExplosiveStone));
				explosiveStone.StartCoroutine_Auto(explosiveStone.ExplodeStone());
				StoneFunctionButton.enabled = false;
			}
			if (GLOBAL.activeStoneType == "love" && GLOBAL.overLine == true)
			{
				LoveStone loveStone = (LoveStone)GLOBAL.activeStone.GetComponent(typeof(LoveStone));
				loveStone.StartCoroutine_Auto(loveStone.SendLoveStone());
				StoneFunctionButton.enabled = false;
			}
			if (GLOBAL.activeStoneType == "wall" && GLOBAL.overLine == true)
			{
				WallStone wallStone = (WallStone)GLOBAL.activeStone.GetComponent(typeof(WallStone));
				wallStone.BuildWallStone();
				StoneFunctionButton.enabled = false;
			}
		}
	}
}
