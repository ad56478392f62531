/*
 * Runs one curling match on the runway scene each frame. Touches drive the menus: the ends poster,
 * stone choice, bonus equipment, gadget stones, the tutorial and the binoculars. The stone in
 * GLOBAL.activeStone is thrown by drags, curled by two-finger swipes, brushed and followed by the
 * camera, then handed to calcScore once it rests. The score poster button passes the turn along
 * arrTeams, and after stonesPerEnd × teamCount stones countEndScore fills the scoreboard.
 * EndSummary then clears the sheet for the next end or shows the winner or a duel. Match state
 * lives in GLOBAL statics, while NewStone resets the per-stone flags here for each stone, whether
 * a tap or the AI asks for it.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

public partial class GamePlayRUNWAY : MonoBehaviour
{
    //sheet, cameras and stones
    public GameObject mainCamera;
    /// <summary>
    /// Hit tests for the brush button and the download button use this camera with the raw touch
    /// position, while most menu buttons are tested against mainCamera's camera.
    /// </summary>
    public Camera overviewCamera;
    /// <summary>
    /// Every distance on the sheet is measured from this object's position: the yardage readout in
    /// Update and the stone ranking in countEndScore.
    /// </summary>
    public GameObject HouseCenter;
    /// <summary>
    /// While the hog marker is visible, this position is projected to the screen each frame so the
    /// marker sits over it.
    /// </summary>
    public Transform HOGLINE;
    public GameObject ComeAroundChecker;
    public GameObject iceReflection;
    public GameObject ScoreBoard;
    public ScoreBoardMarker roundMarker;
    public GameObject JUMP;
    public GameObject RailGuardLeft;
    public GameObject RailGuardRight;
    /// <summary>
    /// Placed beside the stone while a swipe moves over the brush button; its material texture
    /// switches between brushON and brushOFF as the touch begins and ends.
    /// </summary>
    public GameObject brush;
    public GameObject sparks;
    /// <summary>
    /// Prefabs picked by NewStone from the stone type string; "standard", "spycam" and "mini" all
    /// use standardStone and differ only in flags and scale.
    /// </summary>
    public GameObject standardStone;
    public GameObject burningStone;
    public GameObject explosiveStone;
    public GameObject elevatingStone;
    public GameObject loveStone;
    public GameObject wallStone;
    public GameObject cloneStone;
    // Camera easing rate towards the overview; 0 would leave the camera where it is.
    public float smooth = 3.0f;
    // Written by AIPlayerRunway for its throws.
    public float curlRotation;

    //posters and menus
    public GameObject HelpPoster;
    public GameObject registerUserMenu;
    public GameObject selectRoundsPoster;
    /// <summary>
    /// The poster's guiTexture.enabled flag is a second gate: the stone buttons react only while
    /// the object is active and this texture is enabled. The equipment menu clears it on some
    /// devices to block those buttons without hiding the poster.
    /// </summary>
    public GameObject selectNewStonePoster;
    public GameObject BonusEquipmentPoster;
    /// <summary>
    /// Active from a tap on selectNewStoneSpecial until a gadget stone is picked or gadget button 9
    /// leads back to the stone poster.
    /// </summary>
    public GameObject gadgetStoneSelector;
    public GameObject scorePoster;
    public GameObject duellPoster;
    public GameObject winnerPoster;
    public GameObject winnerSuitcase;
    /// <summary>
    /// Once the game is finished, horizontal swipes spin it about its vertical axis, and the first
    /// tap after the winner poster is gone plays its opening animation.
    /// </summary>
    public GameObject suitcase;
    public GameObject goldLight;
    public GameObject ShowAchievementsNotification;
    public GameObject downloadFullButton;
    public GameObject tutorialButton;
    public GameObject tutorialPromtBox;
    public GameObject binocularsObject;
    public GameObject hogMarker;
    /// <summary>
    /// A tap moves the meter between a left and a right screen position; the side it is on is read
    /// back from its exact local x.
    /// </summary>
    public GameObject forceMeter;
    /// <summary>
    /// Its colour and fill height follow the active stone's forward speed, but only on the three
    /// device generations named in Update's force meter block.
    /// </summary>
    public GameObject forceMeterFill;
    /// <summary>
    /// Its alpha climbs while damageStatus is set and decays after it is cleared; the fade runs at
    /// the end of Update whether or not the game is paused.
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
    /// Its alpha records whether equipment was bought this turn: 0 lets the equipment menu open, a
    /// purchase sets 0.5, and the score poster button sets it back to 0 for the next team.
    /// </summary>
    public GUITexture BonusButton;
    public GUITexture StartMenuButton;
    public GUITexture helpButton;
    public GUITexture brushButton;
    /// <summary>
    /// Toggles the zoomed view; while zoomed, crossHair is also switched on and off by the stone's
    /// distance.
    /// </summary>
    public GUITexture binoculars;
    public GUITexture binocularsSHADE;
    public GUITexture crossHair;
    public GUITexture showAchievementsButton;
    public GUITexture scoreEndButton;
    public GUITexture scorePosterButton;
    public GUITexture winnerPosterGUI;
    public GUITexture winnerPosterReply;
    public GUITexture HELP;
    public GUITexture GLOSSARY;
    public GUITexture HEAVY;
    public GUITexture hammerReminder;
    public GUITexture warningStripeOne;
    public GUITexture warningStripeTwo;
    public GUITexture tutorialImageHolder;
    /// <summary>
    /// Buttons of the ends poster. confirmK plays K ends by adding 8 - K to GLOBAL.ends, so
    /// confirm8 plays all eight. A tap at alpha 0 previews, and a second tap while it is at 0.5
    /// confirms.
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
    /// Available in both modes; in arcade mode one stone per end is held back from the standard
    /// count.
    /// </summary>
    public GUITexture selectNewStoneStandard;
    public GUITexture selectNewStoneSpecial;
    /// <summary>
    /// Gadget buttons in order: 1 explosive, 2 love, 3 elevating, 4 wall, 5 clone, 6 burning, 7
    /// spycam, 8 mini, 9 back to the stone poster. Only 1, 4 and 5 cost bonus points, and they work
    /// only at alpha 0.5.
    /// </summary>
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
    /// Equipment options. Alpha 0.5 means the team can afford it and 0.1 that it cannot; both are
    /// set each time the menu opens, from the number in BonusEquipmentPoints.
    /// </summary>
    public GUITexture selectSafeRailGuards;
    public GUITexture selectExtraSizeWeight;
    public GUITexture selectExtraCurl;
    public GUITexture selectLockHatch;
    /// <summary>
    /// Tapping an icon opens name registration for that team. When the turn passes, the icon of the
    /// team that just threw drops to alpha 0.2 and the next team's rises to 1.
    /// </summary>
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
    /// The end change enables one of these and disables the others: the spot of the team that comes
    /// last in the throwing order of the new end.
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
    /// <summary>
    /// Preview on the ends poster: stones = stonesPerEnd × teamCount × ends to play, and the time
    /// shown is half of that. For example, 4 stones, 2 teams and 8 ends give 64 and 32.
    /// </summary>
    public GUIText selectStoneCount;
    public GUIText selectRoundsTime;
    public GUIText tiltText;
    public GUIText tutorialPromtText;
    public GUIText ScorePosterDistance;
    public GUIText ScorePosterGlossary;
    // One scoreboard cell per end, eight ends.
    public GUIText[] spot1;
    public GUIText[] spot2;
    public GUIText[] spot3;
    public GUIText[] spot4;
    /// <summary>
    /// Totals per scoreboard spot, written from the spotNtotalScore fields after each end.
    /// </summary>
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
    /// Shown on the hog marker once the stone has gone beyond z 0.3 while the marker conditions
    /// hold.
    /// </summary>
    public Texture2D hogFault;
    /// <summary>
    /// Help images in the corner: TiltTurn while an elevated stone is over the line, SwipeCurl
    /// while curling is possible between z 7 and 40.
    /// </summary>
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
    /// <summary>
    /// Ends of the force meter colour: cool at forward speed 0 and warm from 13 up, because
    /// Color.Lerp clamps its factor to 0..1.
    /// </summary>
    public Color touchMarkerCool;
    public Color touchMarkerWarm;

    //device and camera state
    private string deviceModel = "";
    /// <summary>
    /// Compared with device generation names to pick touch offsets, camera distances and pitch, and
    /// the force meter. Any other value takes the default branches.
    /// </summary>
    private string deviceGeneration = "";
    /// <summary>
    /// Only "left" and "right" turn tilt into sideways force on an elevated stone; any other value
    /// ignores the accelerometer.
    /// </summary>
    private string iPadOriantation = "";
    /// <summary>
    /// Assigned only on the three generations that shift touch positions; the stone function button
    /// is tested against it with the first touch.
    /// </summary>
    private Camera activeCamera;
    /// <summary>
    /// Pitch in degrees for the follow camera, chosen per device on each frame the stone is
    /// tracked.
    /// </summary>
    private float mainCamRotationAngle;
    /// <summary>
    /// When set, the camera keeps riding behind the stone past z 5 instead of easing to the
    /// overview position. The replay tap sets it for the older generations and clears it for the
    /// rest.
    /// </summary>
    private bool camPosPreset2;
    /// <summary>
    /// While set, the follow code leaves the camera's rotation alone, so the zoomed view keeps the
    /// pitch the binoculars gave it.
    /// </summary>
    private bool binocularStatus;

    //teams, turns and score
    private UnityScript.Lang.Array arrTeams;
    /// <summary>
    /// Number of arrTeams entries in play; the hammer and scoreboard code handles 2, 3 and 4.
    /// </summary>
    private int teamCount;
    /// <summary>
    /// Index in arrTeams of the team now throwing. It wraps from teamCount - 1 back to 0.
    /// </summary>
    private int lastActiveTeam;
    private int roundCount;
    private int trainingStoneCount;
    /// <summary>
    /// Running totals per scoreboard spot. countEndScore adds each end's points, and EndSummary
    /// compares them to find the winner or a tie.
    /// </summary>
    private int spot1totalScore;
    private int spot2totalScore;
    private int spot3totalScore;
    private int spot4totalScore;
    /// <summary>
    /// Standard stones taken this end by T1, T2, T3 and T4 in that order. Gadget stones are not
    /// counted here, and EndSummary resets all four at each new end.
    /// </summary>
    private int UsedStonesAce;
    private int UsedStonesCharlie;
    private int UsedStonesDuff;
    private int UsedStonesBaker;
    /// <summary>
    /// Whether T1..T4 has already taken its gadget stone this end; set by SetGadgetStoneStatus and
    /// cleared by EndSummary.
    /// </summary>
    private bool usedSpecialStoneAce;
    private bool usedSpecialStoneCharlie;
    private bool usedSpecialStoneDuff;
    private bool usedSpecialStoneBaker;
    /// <summary>
    /// Keeps the suitcase pick-up, with its animations and the help poster, to once per game.
    /// </summary>
    private bool suitcaseOpen;
    /// <summary>
    /// Set for five seconds by showPlayerDamage; drives the blood overlay fade.
    /// </summary>
    private bool damageStatus;

    //stone in play, set again for every stone by NewStone
    private bool stoneInPlay;
    /// <summary>
    /// True while a fresh stone still follows drag forces. The camera code clears it once the stone
    /// is at z 5 or beyond.
    /// </summary>
    private bool activeStatus = true;
    /// <summary>
    /// Lets calcScore("ok") start once per stone: cleared as soon as it starts and set again by
    /// NewStone.
    /// </summary>
    private bool calcStatus = true;
    /// <summary>
    /// Scoring waits until this is false. It is cleared when no take-out stone is moving or when
    /// the 2000-frame limit puts the stone to sleep.
    /// </summary>
    private bool motionStatus = true;
    /// <summary>
    /// Lets the hog marker animation play once per approach; it is set again when the stone has
    /// gone beyond z 0.3 outside the marker zone.
    /// </summary>
    private bool animStatus = true;
    /// <summary>
    /// Lets the help corner animation start once per stone.
    /// </summary>
    private bool animStatusHelp = true;
    /// <summary>
    /// Set once the stone passes z 6.3. It enables curl torque and curl input and stays set until
    /// the stone rests.
    /// </summary>
    private bool curlStatus;
    /// <summary>
    /// After a two-finger gesture ends, curlRotation is held at lastCurlRotation for the rest of
    /// this stone.
    /// </summary>
    private bool curlInputEnd;
    /// <summary>
    /// When set, sideways drags steer the moving stone, and the curl torque and curl input are
    /// skipped.
    /// </summary>
    private bool radioControl;
    private float lastCurlRotation;
    /// <summary>
    /// Cached by the curl code each frame; angularVelo holds twice the stone's spin magnitude.
    /// </summary>
    private float zVelocity;
    private float angularVelo;
    /// <summary>
    /// Forward force added on each frame a swipe moves over the brush button; it also sets the
    /// brush sound's pitch.
    /// </summary>
    private float brushingEffect;
    /// <summary>
    /// Only x is used: the scaled accelerometer reading before clamping.
    /// </summary>
    private Vector3 tilt;

    /// <summary>
    /// Color and Vector3 are structs, and properties such as transform.position return copies, so
    /// one component is changed on a copy and the whole value is assigned back.
    /// </summary>
    private static Color WithAlpha(Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }

    private static Vector3 WithX(Vector3 vector, float x)
    {
        vector.x = x;
        return vector;
    }

    private static Vector3 WithY(Vector3 vector, float y)
    {
        vector.y = y;
        return vector;
    }

    private static Vector3 WithZ(Vector3 vector, float z)
    {
        vector.z = z;
        return vector;
    }

    /// <summary>
    /// Has three parts each frame: the touch menus while not paused, the active stone's physics,
    /// camera and brushing while a stone is tagged active, and the blood fade. The equipment and
    /// gadget branches return early, which skips the later parts for that frame too.
    /// </summary>
    public virtual void Update()
    {
        if (!GLOBAL.gamePaused) { //--------------if game not paused------------

            //-----------check if achievement unlocked------------------
            if (GLOBAL.showAchievmentNotification == true) {
                GLOBAL.showAchievmentNotification = false;
                ShowAchievementsNotification.SetActiveRecursively(false);
                ShowAchievementsNotification.SetActiveRecursively(true);
                showAchievementsButton.guiTexture.enabled = true;
                
            }

            //turn suitcase by swiping if game finished
            if (GLOBAL.gameFinished == true && Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                    Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
                    suitcase.rigidbody.AddTorque(0, -deltaPos.x, 0);
                }
            }

            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    Touch touch = Input.GetTouch(0);
                    // The icons are tested with x shifted left by 256 pixels on every device,
                    // unlike the Ended handler, which shifts only on three generations.
                    Vector2 p = new Vector2(touch.position.x - 256, touch.position.y);

                    //pickup Suitcase
                    if (GLOBAL.gameFinished == true && !winnerPosterGUI.enabled && !suitcaseOpen) {
                        suitcase.animation.Play();
                        goldLight.animation.Play();
                        suitcaseOpen = true;
                        HelpPoster.SetActiveRecursively(true);
                        helpButton.texture = helpButtonON;
                    }


                    //poster edit teamnames
                    if (teamOneIcon.HitTest (p, mainCamera.camera) && !registerUserMenu.active &&  GLOBAL.selectedTeamReg != "RT1" &&!selectRoundsPoster.active && !HelpPoster.active ) {
                        GLOBAL.selectedTeamReg = "RT1";
                        registerUserMenu.SetActiveRecursively(true);
                        print("open userreg");
                        
                    } 
                    if (teamTwoIcon.HitTest (p, mainCamera.camera) && !registerUserMenu.active &&  GLOBAL.selectedTeamReg != "RT2" &&!selectRoundsPoster.active && !HelpPoster.active ) {
                        GLOBAL.selectedTeamReg = "RT2";
                        registerUserMenu.SetActiveRecursively(true);
                        print("open userreg");
                        
                    } 
                    
                    if (teamThreeIcon.HitTest (p, mainCamera.camera) && !registerUserMenu.active &&  GLOBAL.selectedTeamReg != "RT3" &&!selectRoundsPoster.active && !HelpPoster.active ) {
                        GLOBAL.selectedTeamReg = "RT3";
                        registerUserMenu.SetActiveRecursively(true);
                        print("open userreg");
                        
                    }
                    if (teamFourIcon.HitTest (p, mainCamera.camera) && !registerUserMenu.active &&  GLOBAL.selectedTeamReg != "RT4" &&!selectRoundsPoster.active && !HelpPoster.active ) {
                        GLOBAL.selectedTeamReg = "RT4";
                        registerUserMenu.SetActiveRecursively(true);    
                        print("open userreg");
                        
                    }
                }
            }

            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    Touch touch = Input.GetTouch(0);
                    // With a single finger, secondTouch stays default and p2 is built from a zero
                    // position.
                    Touch secondTouch = default(Touch); 
                    if (Input.touchCount > 1 )   secondTouch = Input.GetTouch(1); 

                    Vector2 p;
                    Vector2 p2;
                    
                    // On these three generations both positions are shifted like the icons' and
                    // the stone function button uses the main camera; elsewhere the raw positions
                    // are used.
                    if (deviceGeneration == "iPad1Gen" || deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen") {
                        float tpX = touch.position.x - 256;
                        float tpX2 = secondTouch.position.x -256; 
                        p = new Vector2(tpX, touch.position.y);
                        p2 = new Vector2(tpX2, secondTouch.position.y);
                        activeCamera = mainCamera.camera;
                    }
                    else {
                        p = touch.position;
                        p2 = secondTouch.position; 
                    }



                    //download full version
                    if ( GLOBAL.AdMobEnabled == true && downloadFullButton.guiTexture.HitTest (touch.position, overviewCamera)) {
                        Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_ID&mt=8");
                    }


                    //replay game Button
                    if (GLOBAL.gameFinished == true) {
                        if (winnerPosterGUI.HitTest (p, mainCamera.camera)) {
                            if (deviceGeneration == "iPodTouch1Gen" || deviceGeneration == "iPodTouch2Gen" || deviceGeneration == "iPhone" || deviceGeneration == "iPhone3G" || deviceGeneration == "iPhone3GS" || deviceGeneration == "iPodTouch3Gen")
                                camPosPreset2 = true;
                            else camPosPreset2 = false;
                            mainCamera.transform.position = new Vector3(0, 2.5f, -18);
                            mainCamera.transform.rotation = Quaternion.Euler(20, 0, 0);
                            winnerPosterGUI.enabled = false;
                            winnerPoster.SetActiveRecursively(false);
                            winnerSuitcase.SetActiveRecursively(true);
                        }

                        if (winnerPosterReply.HitTest (p, mainCamera.camera) && winnerSuitcase.active == true)
                            StartCoroutine(replayGame());
                        
                    }

                    // A tied game shows the duel poster, and tapping it also reloads the scene.
                    if (duellPoster.guiTexture.HitTest (p, mainCamera.camera) && GLOBAL.duell == true &&duellPoster.active == true )
                        StartCoroutine(replayGame());


                    //Binoculars on/off
                    if (binoculars.HitTest (p, mainCamera.camera)) {
                        if (binocularStatus == true) {
                            binocularStatus = false;
                            binocularsSHADE.enabled = false;
                            crossHair.enabled = false;
                            binocularsObject.SetActiveRecursively(false);
                            mainCamera.camera.fieldOfView = 75;
                        }
                        else {
                            binocularStatus = true;
                            binocularsSHADE.enabled = true;
                            crossHair.enabled = true;
                            binocularsObject.SetActiveRecursively(true);
                            binocularsObject.audio.Play();
                            mainCamera.camera.fieldOfView = 25;    
                            mainCamera.transform.rotation = Quaternion.Euler(7, 0, 0);
                        }
                    }

                    //GameCenter
                    if (showAchievementsButton.HitTest (p, mainCamera.camera) && GLOBAL.AdMobEnabled !=true && showAchievementsButton.guiTexture.enabled == true) { 
                        showAchievementsButton.guiTexture.enabled = false;
                        ShowAchievementsNotification.SetActiveRecursively(false);
                        GameCenterBinding.showAchievements ();
                    }

                    //-----ROUND-BLOCK----------------------
                    if (selectRoundsPoster.active == true) {
                        if (confirm8.HitTest (p, mainCamera.camera)) {
                            // The first tap only previews: it shows the counts for eight ends,
                            // marks this button with alpha 0.5 and clears the others. Only a
                            // second tap on the same button confirms.
                            if (confirm8.color.a == 0.5f){
                                
                                confirm8.color = WithAlpha(confirm8.color, 0);
                                selectRoundsPoster.SetActiveRecursively(false);
                                NewStoneSelector ();
                            }
                            else {
                                // For example, stonesPerEnd 3 with 4 teams gives 96 stones and a
                                // time of 48.
                                selectStoneCount.text = ((GLOBAL.stonesPerEnd * teamCount) * 8).ToString();
                                float gameTime = ((GLOBAL.stonesPerEnd * teamCount) * 8) * 0.5f;
                                selectRoundsTime.text = gameTime.ToString("#");
                                confirm8.color = WithAlpha(confirm8.color, 0.5f);
                                confirm7.color = WithAlpha(confirm7.color, 0);
                                confirm6.color = WithAlpha(confirm6.color, 0);
                                confirm5.color = WithAlpha(confirm5.color, 0);
                                confirm4.color = WithAlpha(confirm4.color, 0);
                                confirm3.color = WithAlpha(confirm3.color, 0);
                                confirm2.color = WithAlpha(confirm2.color, 0);
                                confirm1.color = WithAlpha(confirm1.color, 0);

                            }
                        }
                        if (confirm7.HitTest (p, mainCamera.camera)) {
                            if (confirm7.color.a == 0.5f){
                                
                                confirm7.color = WithAlpha(confirm7.color, 0);
                                GLOBAL.ends = GLOBAL.ends + 1;
                                ChangeRoundMarker("two", 2);
                                selectRoundsPoster.SetActiveRecursively(false);
                                NewStoneSelector ();
                                // One pass for the single skipped end; spot3 and spot4 cells are
                                // shown only when those teams exist.
                                for (int i=0; i <1; i++){
                                    spot1[i].text = "-";
                                    spot2[i].text = "-";
                                    spot3[i].text = "-";
                                    spot4[i].text = "-"; 
                    
                                    spot1[i].enabled = true;
                                    spot2[i].enabled = true;
                                    if (teamCount ==3) spot3[i].enabled = true;
                                    if (teamCount == 4) {
                                        spot3[i].enabled = true;
                                        spot4[i].enabled = true;}
                                }
                            }
                            else {
                                // Seven ends to play. For example, 4 stones and 2 teams give 56
                                // stones and 28.
                                selectStoneCount.text = ((GLOBAL.stonesPerEnd * teamCount) * 7).ToString();
                                float gameTime = ((GLOBAL.stonesPerEnd * teamCount) * 7) * 0.5f;
                                selectRoundsTime.text = gameTime.ToString("#");
                                confirm8.color = WithAlpha(confirm8.color, 0);
                                confirm7.color = WithAlpha(confirm7.color, 0.5f);
                                confirm6.color = WithAlpha(confirm6.color, 0);
                                confirm5.color = WithAlpha(confirm5.color, 0);
                                confirm4.color = WithAlpha(confirm4.color, 0);
                                confirm3.color = WithAlpha(confirm3.color, 0);
                                confirm2.color = WithAlpha(confirm2.color, 0);
                                confirm1.color = WithAlpha(confirm1.color, 0);
                            }
                            
                        }

                        if (confirm6.HitTest (p, mainCamera.camera)) {
                            if (confirm6.color.a == 0.5f){
                                
                                confirm6.color = WithAlpha(confirm6.color, 0);
                                GLOBAL.ends = GLOBAL.ends + 2;
                                ChangeRoundMarker("three", 3);
                                selectRoundsPoster.SetActiveRecursively(false);
                                NewStoneSelector ();
                                for (int i=0; i <2; i++){
                                    spot1[i].text = "-";
                                    spot2[i].text = "-";
                                    spot3[i].text = "-";
                                    spot4[i].text = "-"; 
                    
                                    spot1[i].enabled = true;
                                    spot2[i].enabled = true;
                                    if (teamCount ==3) spot3[i].enabled = true;
                                    if (teamCount == 4) {
                                        spot3[i].enabled = true;
                                        spot4[i].enabled = true;}
                                }
                            }
                            else {
                                // Six ends to play; the ends counter was moved two ahead on
                                // confirm.
                                selectStoneCount.text = ((GLOBAL.stonesPerEnd * teamCount) * 6).ToString();
                                float gameTime = ((GLOBAL.stonesPerEnd * teamCount) * 6) * 0.5f;
                                selectRoundsTime.text = gameTime.ToString("#");
                                confirm8.color = WithAlpha(confirm8.color, 0);
                                confirm7.color = WithAlpha(confirm7.color, 0);
                                confirm6.color = WithAlpha(confirm6.color, 0.5f);
                                confirm5.color = WithAlpha(confirm5.color, 0);
                                confirm4.color = WithAlpha(confirm4.color, 0);
                                confirm3.color = WithAlpha(confirm3.color, 0);
                                confirm2.color = WithAlpha(confirm2.color, 0);
                                confirm1.color = WithAlpha(confirm1.color, 0);
                            }
                            
                        }

                        if (confirm5.HitTest (p, mainCamera.camera)) {
                            if (confirm5.color.a == 0.5f){
                                
                                confirm5.color = WithAlpha(confirm5.color, 0);
                                GLOBAL.ends = GLOBAL.ends + 3;
                                ChangeRoundMarker("four", 4);
                                selectRoundsPoster.SetActiveRecursively(false);
                                NewStoneSelector ();
                                for (int i=0; i <3; i++){
                                    spot1[i].text = "-";
                                    spot2[i].text = "-";
                                    spot3[i].text = "-";
                                    spot4[i].text = "-"; 
                    
                                    spot1[i].enabled = true;
                                    spot2[i].enabled = true;
                                    if (teamCount ==3) spot3[i].enabled = true;
                                    if (teamCount == 4) {
                                        spot3[i].enabled = true;
                                        spot4[i].enabled = true;}
                                }
                            }
                            else {
                                // Five ends to play; the cells of the three skipped ends show "-".
                                selectStoneCount.text = ((GLOBAL.stonesPerEnd * teamCount) * 5).ToString();
                                float gameTime = ((GLOBAL.stonesPerEnd * teamCount) * 5) * 0.5f;
                                selectRoundsTime.text = gameTime.ToString("#");
                                confirm8.color = WithAlpha(confirm8.color, 0);
                                confirm7.color = WithAlpha(confirm7.color, 0);
                                confirm6.color = WithAlpha(confirm6.color, 0);
                                confirm5.color = WithAlpha(confirm5.color, 0.5f);
                                confirm4.color = WithAlpha(confirm4.color, 0);
                                confirm3.color = WithAlpha(confirm3.color, 0);
                                confirm2.color = WithAlpha(confirm2.color, 0);
                                confirm1.color = WithAlpha(confirm1.color, 0);
                            }
                            
                        }
                        if (confirm4.HitTest (p, mainCamera.camera)) {
                            if (confirm4.color.a == 0.5f){
                                
                                confirm4.color = WithAlpha(confirm4.color, 0);
                                GLOBAL.ends = GLOBAL.ends + 4;
                                ChangeRoundMarker("five", 5);
                                selectRoundsPoster.SetActiveRecursively(false);
                                NewStoneSelector ();
                                for (int i=0; i <4; i++){
                                    spot1[i].text = "-";
                                    spot2[i].text = "-";
                                    spot3[i].text = "-";
                                    spot4[i].text = "-"; 
                    
                                    spot1[i].enabled = true;
                                    spot2[i].enabled = true;
                                    if (teamCount ==3) spot3[i].enabled = true;
                                    if (teamCount == 4) {
                                        spot3[i].enabled = true;
                                        spot4[i].enabled = true;}
                                }
                            }
                            else {
                                // Four ends to play; the counter starts four ends ahead.
                                selectStoneCount.text = ((GLOBAL.stonesPerEnd * teamCount) * 4).ToString();
                                float gameTime = ((GLOBAL.stonesPerEnd * teamCount) * 4) * 0.5f;
                                selectRoundsTime.text = gameTime.ToString("#");
                                confirm8.color = WithAlpha(confirm8.color, 0);
                                confirm7.color = WithAlpha(confirm7.color, 0);
                                confirm6.color = WithAlpha(confirm6.color, 0);
                                confirm5.color = WithAlpha(confirm5.color, 0);
                                confirm4.color = WithAlpha(confirm4.color, 0.5f);
                                confirm3.color = WithAlpha(confirm3.color, 0);
                                confirm2.color = WithAlpha(confirm2.color, 0);
                                confirm1.color = WithAlpha(confirm1.color, 0);
                            }
                            
                        }


                        if (confirm3.HitTest (p, mainCamera.camera)) {
                            if (confirm3.color.a == 0.5f){
                                
                                confirm3.color = WithAlpha(confirm3.color, 0);
                                GLOBAL.ends = GLOBAL.ends + 5;
                                ChangeRoundMarker("six", 6);
                                selectRoundsPoster.SetActiveRecursively(false);
                                NewStoneSelector ();
                                for (int i=0; i <5; i++){
                                    spot1[i].text = "-";
                                    spot2[i].text = "-";
                                    spot3[i].text = "-";
                                    spot4[i].text = "-"; 
                    
                                    spot1[i].enabled = true;
                                    spot2[i].enabled = true;
                                    if (teamCount ==3) spot3[i].enabled = true;
                                    if (teamCount == 4) {
                                        spot3[i].enabled = true;
                                        spot4[i].enabled = true;}
                                }
                            }
                            else {
                                // Three ends to play; five skipped cells get "-".
                                selectStoneCount.text = ((GLOBAL.stonesPerEnd * teamCount) * 3).ToString();
                                float gameTime = ((GLOBAL.stonesPerEnd * teamCount) * 3) * 0.5f;
                                selectRoundsTime.text = gameTime.ToString("#");
                                confirm8.color = WithAlpha(confirm8.color, 0);
                                confirm7.color = WithAlpha(confirm7.color, 0);
                                confirm6.color = WithAlpha(confirm6.color, 0);
                                confirm5.color = WithAlpha(confirm5.color, 0);
                                confirm4.color = WithAlpha(confirm4.color, 0);
                                confirm3.color = WithAlpha(confirm3.color, 0.5f);
                                confirm2.color = WithAlpha(confirm2.color, 0);
                                confirm1.color = WithAlpha(confirm1.color, 0);
                            }
                            
                        }

                        if (confirm2.HitTest (p, mainCamera.camera)) {
                            if (confirm2.color.a == 0.5f){
                                
                                confirm2.color = WithAlpha(confirm2.color, 0);
                                GLOBAL.ends = GLOBAL.ends + 6;
                                ChangeRoundMarker("seven", 7);
                                selectRoundsPoster.SetActiveRecursively(false);
                                NewStoneSelector ();
                                for (int i=0; i <6; i++){
                                    spot1[i].text = "-";
                                    spot2[i].text = "-";
                                    spot3[i].text = "-";
                                    spot4[i].text = "-"; 
                    
                                    spot1[i].enabled = true;
                                    spot2[i].enabled = true;
                                    if (teamCount ==3) spot3[i].enabled = true;
                                    if (teamCount == 4) {
                                        spot3[i].enabled = true;
                                        spot4[i].enabled = true;}
                                }
                            }
                            else {
                                // Two ends to play; six skipped cells get "-".
                                selectStoneCount.text = ((GLOBAL.stonesPerEnd * teamCount) * 2).ToString();
                                float gameTime = ((GLOBAL.stonesPerEnd * teamCount) * 2) * 0.5f;
                                selectRoundsTime.text = gameTime.ToString("#");
                                confirm8.color = WithAlpha(confirm8.color, 0);
                                confirm7.color = WithAlpha(confirm7.color, 0);
                                confirm6.color = WithAlpha(confirm6.color, 0);
                                confirm5.color = WithAlpha(confirm5.color, 0);
                                confirm4.color = WithAlpha(confirm4.color, 0);
                                confirm3.color = WithAlpha(confirm3.color, 0);
                                confirm2.color = WithAlpha(confirm2.color, 0.5f);
                                confirm1.color = WithAlpha(confirm1.color, 0);
                            }
                            
                        }




                        if (confirm1.HitTest (p, mainCamera.camera)) {
                            if (confirm1.color.a == 0.5f){
                                
                                confirm1.color = WithAlpha(confirm1.color, 0);
                                GLOBAL.ends = GLOBAL.ends + 7;
                                ChangeRoundMarker("eight", 8);
                                selectRoundsPoster.SetActiveRecursively(false);
                                NewStoneSelector ();
                                for (int i=0; i <7; i++){
                                    spot1[i].text = "-";
                                    spot2[i].text = "-";
                                    spot3[i].text = "-";
                                    spot4[i].text = "-"; 
                    
                                    spot1[i].enabled = true;
                                    spot2[i].enabled = true;
                                    if (teamCount ==3) spot3[i].enabled = true;
                                    if (teamCount == 4) {
                                        spot3[i].enabled = true;
                                        spot4[i].enabled = true;}
                                }
                            }
                            else {
                                // One end to play. For example, 4 stones and 2 teams give 8 stones
                                // and a time of 4.
                                selectStoneCount.text = ((GLOBAL.stonesPerEnd * teamCount) * 1).ToString();
                                float gameTime = ((GLOBAL.stonesPerEnd * teamCount) * 1) * 0.5f;
                                selectRoundsTime.text = gameTime.ToString("#");
                                confirm8.color = WithAlpha(confirm8.color, 0);
                                confirm7.color = WithAlpha(confirm7.color, 0);
                                confirm6.color = WithAlpha(confirm6.color, 0);
                                confirm5.color = WithAlpha(confirm5.color, 0);
                                confirm4.color = WithAlpha(confirm4.color, 0);
                                confirm3.color = WithAlpha(confirm3.color, 0);
                                confirm2.color = WithAlpha(confirm2.color, 0);
                                confirm1.color = WithAlpha(confirm1.color, 0.5f);
                            }
                            
                        }
                    }       
                    //------------STONE-SELECT-----------------
                    if (StoneFunctionButton.HitTest (p, activeCamera) && StoneFunctionButton.enabled == true 
                        || StoneFunctionButton.HitTest (p2, mainCamera.camera) && StoneFunctionButton.enabled == true) {
                        if (GLOBAL.activeStone && GLOBAL.activeStone.tag == "ActiveStone" && GLOBAL.activeTeam != "AI" ) {
                            // An explosive works only before the line, elevating only over the
                            // line while still lifted, and love, wall and clone only over the
                            // line.
                            if (GLOBAL.activeStoneType == "explosive" && !GLOBAL.overLine) {
                                ExplosiveStone exploder = (ExplosiveStone) GLOBAL.activeStone.GetComponent(typeof(ExplosiveStone));
                                exploder.StartCoroutine(exploder.ExplodeStone());
                                StoneFunctionButton.enabled = false;
                            }
                            if (GLOBAL.activeStoneType == "elevating" && GLOBAL.overLine == true && GLOBAL.elevation == true) {
                                LevitateStone levi =(LevitateStone) GLOBAL.activeStone.GetComponent(typeof(LevitateStone));
                                levi.LandStone ();
                                StoneFunctionButton.enabled = false;
                            }
                            if (GLOBAL.activeStoneType == "love" && GLOBAL.overLine == true) {
                                LoveStone loev =(LoveStone) GLOBAL.activeStone.GetComponent(typeof(LoveStone));
                                loev.StartCoroutine(loev.SendLoveStone ());
                                StoneFunctionButton.enabled = false;
                            }
                            if (GLOBAL.activeStoneType == "wall" && GLOBAL.overLine == true) {
                                WallStone wall = (WallStone) GLOBAL.activeStone.GetComponent(typeof(WallStone));
                                wall.BuildWallStone ();
                                StoneFunctionButton.enabled = false;
                            }
                            if (GLOBAL.activeStoneType == "clone" && GLOBAL.overLine == true) {
                                ci clon = (ci) GLOBAL.activeStone.GetComponent(typeof(ci));
                                clon.CloneStone ();
                                StoneFunctionButton.enabled = false;
                            }
                        }
                    }
                    // The standard button works only while the stone poster is shown and enabled
                    // and the ends poster is closed.
                    if (selectNewStoneStandard.HitTest (p, mainCamera.camera) && selectNewStonePoster.guiTexture.enabled == true && selectNewStonePoster.active ==true && !selectRoundsPoster.active) {  
                        
                        // In arcade mode a team takes at most stonesPerEnd - 1 standard stones per
                        // end. With 4, the counts 0, 1 and 2 pass, and at 3 the check 4 - 1 - 3 >
                        // 0 fails.
                        if (GLOBAL.arcadeModus == true) {
                            if (GLOBAL.activeTeam == "T1" && GLOBAL.stonesPerEnd -1 - UsedStonesAce > 0 ) {
                                NewStone("standard");
                                UsedStonesAce = UsedStonesAce + 1;
                                selectNewStonePoster.guiTexture.enabled = false;
                                selectNewStonePoster.SetActiveRecursively(false);
                            }
                            if (GLOBAL.activeTeam == "T2" && GLOBAL.stonesPerEnd -1 - UsedStonesCharlie > 0 ) {
                                NewStone("standard");
                                UsedStonesCharlie = UsedStonesCharlie + 1;
                                selectNewStonePoster.guiTexture.enabled = false;
                                selectNewStonePoster.SetActiveRecursively(false);
                            }
                            if (GLOBAL.activeTeam == "T3" && GLOBAL.stonesPerEnd -1 - UsedStonesDuff > 0 ) {
                                NewStone("standard");
                                UsedStonesDuff = UsedStonesDuff + 1;
                                selectNewStonePoster.guiTexture.enabled = false;
                                selectNewStonePoster.SetActiveRecursively(false);
                            }
                            if (GLOBAL.activeTeam == "T4" && GLOBAL.stonesPerEnd -1 - UsedStonesBaker > 0 ) {
                                NewStone("standard");
                                UsedStonesBaker = UsedStonesBaker + 1;
                                selectNewStonePoster.guiTexture.enabled = false;
                                selectNewStonePoster.SetActiveRecursively(false);
                            }
                        }
                        else { 
                            // Outside arcade mode every stone of the end can be standard; with 4,
                            // counts 0..3 pass.
                            if (GLOBAL.activeTeam == "T1" && GLOBAL.stonesPerEnd - UsedStonesAce > 0 ) {
                                NewStone("standard");
                                UsedStonesAce = UsedStonesAce + 1;
                                selectNewStonePoster.guiTexture.enabled = false;
                                selectNewStonePoster.SetActiveRecursively(false);
                            }
                            if (GLOBAL.activeTeam == "T2" && GLOBAL.stonesPerEnd - UsedStonesCharlie > 0 ) {
                                NewStone("standard");
                                UsedStonesCharlie = UsedStonesCharlie + 1;

                                selectNewStonePoster.guiTexture.enabled = false;
                                selectNewStonePoster.SetActiveRecursively(false);
                            }
                            if (GLOBAL.activeTeam == "T3" && GLOBAL.stonesPerEnd - UsedStonesDuff > 0 ) {
                                NewStone("standard");
                                UsedStonesDuff = UsedStonesDuff + 1;
                                selectNewStonePoster.guiTexture.enabled = false;
                                selectNewStonePoster.SetActiveRecursively(false);
                            }
                            if (GLOBAL.activeTeam == "T4" && GLOBAL.stonesPerEnd - UsedStonesBaker > 0 ) {
                                NewStone("standard");
                                UsedStonesBaker = UsedStonesBaker + 1;
                                selectNewStonePoster.guiTexture.enabled = false;
                                selectNewStonePoster.SetActiveRecursively(false);
                            }
                            
                        }
                        // The equipment menu closes on any tap of the standard button, even when
                        // no stone was granted.
                        BonusEquipmentPoster.SetActiveRecursively(false);
                    }
                    //--------BONUS-EQUIPMENT------------
                    if (BonusEquipmentPoster.active == true) {
                        if (selectSafeRailGuards.HitTest (p, mainCamera.camera)) {
                            if (selectSafeRailGuards.guiTexture.color.a == 0.5f && BonusEquipmentPoster.active == true){
                                BonusButton.texture = bonusActiveRailGuard;
                                BonusButton.color = WithAlpha(BonusButton.color, 0.5f);
                                // Only T1..T4 are charged; each charge also refreshes that team's
                                // label and the menu's points text.
                                if (GLOBAL.activeTeam == "T1") {GLOBAL.scoreBonusT1 = GLOBAL.scoreBonusT1 - 5;
                                    GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();}
                                if (GLOBAL.activeTeam == "T2") {GLOBAL.scoreBonusT2 = GLOBAL.scoreBonusT2 - 5;
                                    GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();}
                                if (GLOBAL.activeTeam == "T3") {GLOBAL.scoreBonusT3 = GLOBAL.scoreBonusT3 - 5;
                                    GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();}
                                if (GLOBAL.activeTeam == "T4") {GLOBAL.scoreBonusT4 = GLOBAL.scoreBonusT4 - 5;
                                    GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();}
                                
                                // Raises both rail guards with their animations. The score poster
                                // button lowers them and clears the flag at the end of the turn.
                                GLOBAL.safeRailGuards = true;
                                RailGuardLeft.animation.Play("RailGuardUp2");
                                RailGuardRight.animation.Play("RailGuardUp");
                                RailGuardLeft.audio.Play(); 
                                BonusEquipmentPoster.SetActiveRecursively(false);
                                selectNewStonePoster.guiTexture.enabled = true;}
                            else { BonusEquipmentPoster.SetActiveRecursively(false);
                                selectNewStonePoster.guiTexture.enabled = true;}
                            return;
                        }
                        if (selectExtraSizeWeight.HitTest (p, mainCamera.camera)) {
                            if (selectExtraSizeWeight.guiTexture.color.a == 0.5f && BonusEquipmentPoster.active == true){
                                BonusButton.texture = bonusActiveExtraSizeWeight;
                                BonusButton.color = WithAlpha(BonusButton.color, 0.5f);
                                if (GLOBAL.activeTeam == "T1") {GLOBAL.scoreBonusT1 = GLOBAL.scoreBonusT1 - 30;
                                    GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();}
                                if (GLOBAL.activeTeam == "T2") {GLOBAL.scoreBonusT2 = GLOBAL.scoreBonusT2 - 30;
                                    GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();}
                                if (GLOBAL.activeTeam == "T3") {GLOBAL.scoreBonusT3 = GLOBAL.scoreBonusT3 - 30;
                                    GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();}
                                if (GLOBAL.activeTeam == "T4") {GLOBAL.scoreBonusT4 = GLOBAL.scoreBonusT4 - 30;
                                    GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();}
                                
                                // NewStone reads this flag when the next stone is created and
                                // scales that stone up and doubles its mass.
                                GLOBAL.extraSizeWeight = true;
                                BonusEquipmentPoster.SetActiveRecursively(false);
                                selectNewStonePoster.guiTexture.enabled = true;}
                            else { BonusEquipmentPoster.SetActiveRecursively(false);
                                selectNewStonePoster.guiTexture.enabled = true;}
                            return;
                        }
                        if (selectExtraCurl.HitTest (p, mainCamera.camera)) {
                            if (selectExtraCurl.guiTexture.color.a == 0.5f && BonusEquipmentPoster.active == true){
                                BonusButton.texture = bonusActiveExtraCurl;
                                BonusButton.color = WithAlpha(BonusButton.color, 0.5f);
                                if (GLOBAL.activeTeam == "T1") {GLOBAL.scoreBonusT1 = GLOBAL.scoreBonusT1 - 15;
                                    GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();}
                                if (GLOBAL.activeTeam == "T2") {GLOBAL.scoreBonusT2 = GLOBAL.scoreBonusT2 - 15;
                                    GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();}
                                if (GLOBAL.activeTeam == "T3") {GLOBAL.scoreBonusT3 = GLOBAL.scoreBonusT3 - 15;
                                    GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();}
                                if (GLOBAL.activeTeam == "T4") {GLOBAL.scoreBonusT4 = GLOBAL.scoreBonusT4 - 15;
                                    GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();}
                                
                                // The curl code divides the sideways force by zVelocity instead of
                                // 2.5 × zVelocity while this is set.
                                GLOBAL.extraCurlEffect = true;
                                BonusEquipmentPoster.SetActiveRecursively(false);
                                selectNewStonePoster.guiTexture.enabled = true;}
                            else { BonusEquipmentPoster.SetActiveRecursively(false);
                                selectNewStonePoster.guiTexture.enabled = true;}
                            return;
                        }
                        if (selectLockHatch.HitTest (p, mainCamera.camera)) {
                            if (selectLockHatch.guiTexture.color.a == 0.5f && BonusEquipmentPoster.active == true){
                                BonusButton.texture = bonusActiveLockHatch;
                                BonusButton.color = WithAlpha(BonusButton.color, 0.5f);
                                if (GLOBAL.activeTeam == "T1") {GLOBAL.scoreBonusT1 = GLOBAL.scoreBonusT1 - 10;
                                    GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();}
                                if (GLOBAL.activeTeam == "T2") {GLOBAL.scoreBonusT2 = GLOBAL.scoreBonusT2 - 10;
                                    GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();}
                                if (GLOBAL.activeTeam == "T3") {GLOBAL.scoreBonusT3 = GLOBAL.scoreBonusT3 - 10;
                                    GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();}
                                if (GLOBAL.activeTeam == "T4") {GLOBAL.scoreBonusT4 = GLOBAL.scoreBonusT4 - 10;
                                    GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
                                    BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();}
                                
                                // Cleared again with the other equipment flags when the turn
                                // passes.
                                GLOBAL.lockFloorHatch = true;
                                BonusEquipmentPoster.SetActiveRecursively(false);
                                selectNewStonePoster.guiTexture.enabled = true;}
                            else { BonusEquipmentPoster.SetActiveRecursively(false);
                                selectNewStonePoster.guiTexture.enabled = true;}
                            return;
                        }
                    }

                    // In arcade mode this button toggles the equipment menu. It opens only if
                    // nothing was bought this turn (alpha 0) and the stone poster is up, while the
                    // ends and gadget menus are closed.
                    if (GLOBAL.arcadeModus == true) if (BonusButton.HitTest (p, mainCamera.camera)) {
                        
                        if (BonusButton.color.a == 0 && selectNewStonePoster.guiTexture.enabled == true && selectNewStonePoster.active ==true  && !selectRoundsPoster.active  && !gadgetStoneSelector.active) { if (BonusEquipmentPoster.active == true) BonusEquipmentPoster.SetActiveRecursively(false); else {BonusEquipmentPoster.SetActiveRecursively(true);
                                // For example, 12 points light rail guards (5) and hatch (10) at
                                // 0.5 and dim curl (15) and size/weight (30) to 0.1.
                                if (!(UnityBuiltins.parseFloat(BonusEquipmentPoints.text) >= 5)){ selectSafeRailGuards.guiTexture.color = WithAlpha(selectSafeRailGuards.guiTexture.color, 0.1f);}
                                else { selectSafeRailGuards.guiTexture.color = WithAlpha(selectSafeRailGuards.guiTexture.color, 0.5f);}
                                if (!(UnityBuiltins.parseFloat(BonusEquipmentPoints.text) >= 30)){ selectExtraSizeWeight.guiTexture.color = WithAlpha(selectExtraSizeWeight.guiTexture.color, 0.1f);}
                                else { selectExtraSizeWeight.guiTexture.color = WithAlpha(selectExtraSizeWeight.guiTexture.color, 0.5f);}
                                if (!(UnityBuiltins.parseFloat(BonusEquipmentPoints.text) >= 15)){ selectExtraCurl.guiTexture.color = WithAlpha(selectExtraCurl.guiTexture.color, 0.1f);}
                                else { selectExtraCurl.guiTexture.color = WithAlpha(selectExtraCurl.guiTexture.color, 0.5f);}
                                if (!(UnityBuiltins.parseFloat(BonusEquipmentPoints.text) >= 10)){ selectLockHatch.guiTexture.color = WithAlpha(selectLockHatch.guiTexture.color, 0.1f);}
                                else { selectLockHatch.guiTexture.color = WithAlpha(selectLockHatch.guiTexture.color, 0.5f);}
                                selectSafeRailGuards.guiTexture.enabled = true;
                                selectLockHatch.guiTexture.enabled = true;
                                selectExtraCurl.guiTexture.enabled = true;
                                selectExtraSizeWeight.guiTexture.enabled = true;
                                // On the other generations the stone poster texture is disabled,
                                // so the stone buttons ignore taps while the menu is open.
                                if (deviceGeneration != "iPad1Gen" && deviceGeneration != "iPhone4" && deviceGeneration != "iPodTouch4Gen")
                                    selectNewStonePoster.guiTexture.enabled = false;
                            }
                    }
                    }
                    //-------gadget-select-poster-------------
                    if (gadgetStoneSelector.active == true && !selectNewStonePoster.active && !selectRoundsPoster.active 
                        && !BonusEquipmentPoster.active && GLOBAL.arcadeModus == true && !stoneInPlay) {

                        if (selectNewStoneGadget1.HitTest (p, mainCamera.camera)) {
                            // The explosive stone costs 20, and only T1..T4 are charged.
                            if (selectNewStoneGadget1.color.a == 0.5f && !stoneInPlay) {
                                NewStone ("explosive");
                                gadgetStoneSelector.SetActiveRecursively(false);
                                if (GLOBAL.activeTeam == "T1") {GLOBAL.scoreBonusT1 = GLOBAL.scoreBonusT1 - 20;
                                    GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();}
                                if (GLOBAL.activeTeam == "T2") {GLOBAL.scoreBonusT2 = GLOBAL.scoreBonusT2 - 20;
                                    GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();}
                                if (GLOBAL.activeTeam == "T3") {GLOBAL.scoreBonusT3 = GLOBAL.scoreBonusT3 - 20;
                                    GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();}
                                if (GLOBAL.activeTeam == "T4") {GLOBAL.scoreBonusT4 = GLOBAL.scoreBonusT4 - 20;
                                    GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();}
                                SetGadgetStoneStatus ();}

                        }
                        // Love, elevating, burning, spycam and mini cost nothing and need no alpha
                        // check.
                        if (selectNewStoneGadget2.HitTest (p, mainCamera.camera) && !stoneInPlay) {
                            NewStone("love"); 
                            gadgetStoneSelector.SetActiveRecursively(false);
                            SetGadgetStoneStatus ();
                        }
                        if (selectNewStoneGadget3.HitTest (p, mainCamera.camera)&& !stoneInPlay) {
                            NewStone ("elevating");
                            gadgetStoneSelector.SetActiveRecursively(false);
                            SetGadgetStoneStatus ();}
                        // The wall stone costs 50.
                        if (selectNewStoneGadget4.HitTest (p, mainCamera.camera)) {
                            if (selectNewStoneGadget4.color.a == 0.5f && !stoneInPlay) {
                                NewStone ("wall");
                                gadgetStoneSelector.SetActiveRecursively(false);
                                if (GLOBAL.activeTeam == "T1") {GLOBAL.scoreBonusT1 = GLOBAL.scoreBonusT1 - 50;
                                    GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();}
                                if (GLOBAL.activeTeam == "T2") {GLOBAL.scoreBonusT2 = GLOBAL.scoreBonusT2 - 50;
                                    GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();}
                                if (GLOBAL.activeTeam == "T3") {GLOBAL.scoreBonusT3 = GLOBAL.scoreBonusT3 - 50;
                                    GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();}
                                if (GLOBAL.activeTeam == "T4") {GLOBAL.scoreBonusT4 = GLOBAL.scoreBonusT4 - 50;
                                    GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();}
                                SetGadgetStoneStatus ();}
                        }

                        // The clone stone costs 30 and also updates BonusGadgetPoints.
                        if (selectNewStoneGadget5.HitTest (p, mainCamera.camera)) {
                            if (selectNewStoneGadget5.color.a == 0.5f && !stoneInPlay) {
                                NewStone ("clone");
                                gadgetStoneSelector.SetActiveRecursively(false);
                                if (GLOBAL.activeTeam == "T1") {GLOBAL.scoreBonusT1 = GLOBAL.scoreBonusT1 - 30;
                                    GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString();
                                    BonusGadgetPoints.text = GLOBAL.scoreBonusT1.ToString();}
                                if (GLOBAL.activeTeam == "T2") {GLOBAL.scoreBonusT2 = GLOBAL.scoreBonusT2 - 30;
                                    GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString();
                                    BonusGadgetPoints.text = GLOBAL.scoreBonusT2.ToString();}
                                if (GLOBAL.activeTeam == "T3") {GLOBAL.scoreBonusT3 = GLOBAL.scoreBonusT3 - 30;
                                    GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString();
                                    BonusGadgetPoints.text = GLOBAL.scoreBonusT3.ToString();}
                                if (GLOBAL.activeTeam == "T4") {GLOBAL.scoreBonusT4 = GLOBAL.scoreBonusT4 - 30;
                                    GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString();
                                    BonusGadgetPoints.text = GLOBAL.scoreBonusT4.ToString();}
                                SetGadgetStoneStatus ();}
                        }

                        if (selectNewStoneGadget6.HitTest (p, mainCamera.camera) && !stoneInPlay) {
                            NewStone ("burning");
                            gadgetStoneSelector.SetActiveRecursively(false);
                            SetGadgetStoneStatus ();}
                        
                        if (selectNewStoneGadget7.HitTest (p, mainCamera.camera) && !stoneInPlay) {
                            NewStone ("spycam");
                            gadgetStoneSelector.SetActiveRecursively(false);
                            SetGadgetStoneStatus ();}

                        if (selectNewStoneGadget8.HitTest (p, mainCamera.camera) && !stoneInPlay) {
                            NewStone ("mini");
                            gadgetStoneSelector.SetActiveRecursively(false);
                            SetGadgetStoneStatus ();}
                        
                        // Button 9 goes back to the stone poster without taking a stone or marking
                        // the gadget as used.
                        if (selectNewStoneGadget9.HitTest (p, mainCamera.camera) && !stoneInPlay) {
                            gadgetStoneSelector.SetActiveRecursively(false);
                            selectNewStonePoster.guiTexture.enabled = true;
                            selectNewStonePoster.SetActiveRecursively(true);
                        }
                        
                    }

                    //stones btn
                    if (selectNewStoneSpecial.HitTest (p, mainCamera.camera) &&selectNewStonePoster.guiTexture.enabled == true 
                        && selectNewStonePoster.active ==true && GLOBAL.arcadeModus == true ) 
                    {if (BonusEquipmentPoster.active == true) BonusEquipmentPoster.SetActiveRecursively(false);
                        selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.25f);
                        selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.25f);
                        selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.25f);
                        // A team that already took its gadget stone this end stops here, so the
                        // stone poster stays up. The return also skips the rest of Update this
                        // frame.
                        if ((GLOBAL.activeTeam == "T1" && usedSpecialStoneAce == true)) return;
                        if ((GLOBAL.activeTeam == "T2" && usedSpecialStoneCharlie == true)) return;
                        if ((GLOBAL.activeTeam == "T3" && usedSpecialStoneDuff == true)) return;
                        if ((GLOBAL.activeTeam == "T4" && usedSpecialStoneBaker == true)) return;
                        
                        
                        // For example, 35 points light explosive (20) and clone (30) and leave
                        // wall (50) at 0.25.
                        if ( GLOBAL.activeTeam == "T1") { 
                            if(GLOBAL.scoreBonusT1 >= 20) {selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.5f);}
                            if(GLOBAL.scoreBonusT1 >= 30){selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.5f);}
                            if(GLOBAL.scoreBonusT1 >= 50) {selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.5f);}
                        }
                        if ( GLOBAL.activeTeam == "T2") { 
                            if(GLOBAL.scoreBonusT2 >= 20) {selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.5f);}
                            if(GLOBAL.scoreBonusT2 >= 30){selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.5f);}
                            if(GLOBAL.scoreBonusT2 >= 50) {selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.5f);}
                        }
                        if ( GLOBAL.activeTeam == "T3") { 
                            if(GLOBAL.scoreBonusT3 >= 20) {selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.5f);}
                            if(GLOBAL.scoreBonusT3 >= 30){selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.5f);}
                            if(GLOBAL.scoreBonusT3 >= 50) {selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.5f);}
                        }
                        if ( GLOBAL.activeTeam == "T4") { 
                            if(GLOBAL.scoreBonusT4 >= 20) {selectNewStoneGadget1.color = WithAlpha(selectNewStoneGadget1.color, 0.5f);}
                            if(GLOBAL.scoreBonusT4 >= 30){selectNewStoneGadget5.color = WithAlpha(selectNewStoneGadget5.color, 0.5f);}
                            if(GLOBAL.scoreBonusT4 >= 50) {selectNewStoneGadget4.color = WithAlpha(selectNewStoneGadget4.color, 0.5f);}
                        }
                        
                        selectNewStonePoster.guiTexture.enabled = false;
                        selectNewStonePoster.SetActiveRecursively(false);
                        BonusEquipmentPoster.SetActiveRecursively(false);
                        gadgetStoneSelector.SetActiveRecursively(true);
                    }

                    //help-----------
                    if (helpButton.HitTest (p, mainCamera.camera) && !HelpPoster.active) {
                        HelpPoster.SetActiveRecursively(true);
                        helpButton.texture = helpButtonON;
                    }
                    
                    
                    //TouchForceMenu turn on/off
                    if (forceMeter.guiTexture.HitTest (p, mainCamera.camera)) {
                        // The side is found by exact comparison with the stored x, and HEAVY moves
                        // with the meter.
                        if (forceMeter.transform.localPosition.x == 0.073f) {
                            forceMeter.transform.localPosition = WithX(forceMeter.transform.localPosition, 0.974f);
                            HEAVY.transform.localPosition = WithX(HEAVY.transform.localPosition, 0.992f);
                        }
                        else {
                            forceMeter.transform.localPosition = WithX(forceMeter.transform.localPosition, 0.073f);
                            HEAVY.transform.localPosition = WithX(HEAVY.transform.localPosition, 0.091f); 
                        }
                    }
                    // Turning it on stores 1 under Tutorial in PlayerPrefs, which the tutorial
                    // steps check, and shows the prompt for the current phase. Turning it off at
                    // phase 4 rewinds to 0, so the tutorial can run again.
                    if (tutorialButton.guiTexture.HitTest (p, mainCamera.camera) && tutorialButton.active == true && GLOBAL.trainingModus == true) 
                    {
                        if (tutorialButton.guiTexture.texture == tutorialButtonOFF) {
                            tutorialButton.guiTexture.texture = tutorialButtonON;
                            PlayerPrefs.SetFloat("Tutorial", 1);
                            if (GLOBAL.tutorialPhase == 0) {
                                tutorialImageHolder.enabled = true;
                                tutorialPromtBox.SetActiveRecursively(true);
                                tutorialPromtText.text = "This tutorial will guide you\nthrough the basic gameplay\nof Curlington.\n\nSelect a Standard Stone in the\nmenu below to get started...";
                                tutorialImageHolder.texture = tutorialImage[0];
                            }
                            if (GLOBAL.tutorialPhase == 1) {
                                tutorialImageHolder.enabled = true;
                                tutorialPromtBox.SetActiveRecursively(true);
                                tutorialPromtText.text = "GREAT!\nNow drag the stone slowly\naround behinde the line in\nfront of you and feel how the\nstone behaves.";
                                tutorialImageHolder.texture = tutorialImage[1];
                            }
                            if (GLOBAL.tutorialPhase == 2) {
                                tutorialImageHolder.enabled = true;
                                tutorialPromtBox.SetActiveRecursively(true);
                                tutorialPromtBox.transform.localPosition = WithX(tutorialPromtBox.transform.localPosition, 0.85f);
                                tutorialPromtText.text = "Good! Get a new stone if its lost.\n\nNow drag forward in a loong slide.\nThe stone will be released when\nyou pass the blue line.";
                                tutorialImageHolder.texture = tutorialImage[2];
                            }  if (GLOBAL.tutorialPhase == 3) {
                                tutorialImageHolder.enabled = true;
                                tutorialPromtBox.SetActiveRecursively(true);
                                tutorialPromtText.text = "immediately after release use a\ntwo finger slide to add rotation\nto the stone.\n\nTry several stones and\nperform a rotation.";
                                tutorialImageHolder.texture = tutorialImage[3];
                            }
                        } else {
                            tutorialButton.guiTexture.texture = tutorialButtonOFF;
                            PlayerPrefs.SetFloat("Tutorial", 0);
                            tutorialPromtBox.SetActiveRecursively(false);
                            if (GLOBAL.tutorialPhase == 4) GLOBAL.tutorialPhase = 0;
                        }
                    }
  


                    //------------NEXT-PLAYER-------------------------
                    //scoreEndButton
                    if (scoreEndButton.HitTest (p, mainCamera.camera) && scoreEndButton.enabled == true) {
                        EndSummary(GLOBAL.ends);}
                   
                    //ScorePosterButton
                    if (scorePosterButton.HitTest (p, mainCamera.camera) && scorePosterButton.enabled == true  ) { 
                        // Lowers the rail guards with their animations only if they were raised
                        // this turn.
                        if (GLOBAL.safeRailGuards == true) {
                            RailGuardLeft.animation.Play("RailGuardDown2");
                            RailGuardRight.animation.Play("RailGuardDown");
                            GLOBAL.safeRailGuards = false;
                        }

                        BonusButton.color = WithAlpha(BonusButton.color, 0);
                        selectSafeRailGuards.guiTexture.color = WithAlpha(selectSafeRailGuards.guiTexture.color, 0.5f);
                        GLOBAL.lockFloorHatch = false;
                        GLOBAL.extraCurlEffect = false;
                        GLOBAL.extraSizeWeight = false;
                        GLOBAL.safeRailGuards = false;
                        GLOSSARY.enabled = false;
	                    if (GLOBAL.activeTeam == "T1") teamOneIcon.color = WithAlpha(teamOneIcon.color, 0.2f); 
	                    if (GLOBAL.activeTeam == "T2") teamTwoIcon.color = WithAlpha(teamTwoIcon.color, 0.2f); 
	                    if (GLOBAL.activeTeam == "T3") teamThreeIcon.color = WithAlpha(teamThreeIcon.color, 0.2f); 
	                    if (GLOBAL.activeTeam == "T4") teamFourIcon.color = WithAlpha(teamFourIcon.color, 0.2f); 
	                    if (GLOBAL.activeTeam == "AI") teamAIIcon.color = WithAlpha(teamAIIcon.color, 0.2f);
	                    // Counts every turn passed; nothing in Update reads it back.
	                    roundCount = roundCount + 1;
	                    // For example, with 3 teams and lastActiveTeam 2 the turn wraps to
	                    // arrTeams[0]; otherwise it goes to the next entry.
	                    if (lastActiveTeam < teamCount -1) { GLOBAL.activeTeam = (string) arrTeams[lastActiveTeam + 1];
	                        lastActiveTeam = lastActiveTeam +1;
	                    }
	                    else { GLOBAL.activeTeam = (string) arrTeams[0]; lastActiveTeam = 0;}
	                    scorePosterButton.enabled = false; 
	                    scorePoster.SetActiveRecursively(false);
	                    // GLOBAL.turns counts the stones thrown in the current end.
	                    GLOBAL.turns = GLOBAL.turns + 1;  
	                    // After stonesPerEnd × teamCount stones (8 for 4 stones and 2 teams) the
	                    // end closes. GLOBAL.ends goes up, the starter moves one further along
	                    // arrTeams so the first thrower rotates each end, and the hammer spot goes
	                    // to the team that throws last.
	                    if (GLOBAL.turns == GLOBAL.stonesPerEnd * teamCount) {
	                        GLOBAL.turns = 0;
	                        GLOBAL.ends = GLOBAL.ends + 1;
	                        // For example, with 2 teams T2 (index 1) threw last and the rotation
	                        // picked index 0. The new end then starts with index 1, and
	                        // HammerSpot1 marks index 0, which throws last.
	                        if (lastActiveTeam < teamCount -1) { GLOBAL.activeTeam = (string) arrTeams[lastActiveTeam + 1];
	                            if (teamCount == 4) { if (lastActiveTeam == 0){ HammerSpot1.enabled = true; HammerSpot2.enabled = false; HammerSpot3.enabled = false; HammerSpot4.enabled = false;}
	                                if (lastActiveTeam == 1){ HammerSpot1.enabled = false; HammerSpot2.enabled = true; HammerSpot3.enabled = false; HammerSpot4.enabled = false;}
	                                if (lastActiveTeam == 2){ HammerSpot1.enabled = false; HammerSpot2.enabled = false; HammerSpot3.enabled = true; HammerSpot4.enabled = false;}
	                                if (lastActiveTeam == 3){ HammerSpot1.enabled = false; HammerSpot2.enabled = false; HammerSpot3.enabled = false; HammerSpot4.enabled = true;}}
	                            if (teamCount == 3) { if (lastActiveTeam == 0){ HammerSpot1.enabled = true; HammerSpot2.enabled = false; HammerSpot3.enabled = false;}
	                                if (lastActiveTeam == 1){ HammerSpot1.enabled = false; HammerSpot2.enabled = true; HammerSpot3.enabled = false;}
	                                if (lastActiveTeam == 2){ HammerSpot1.enabled = false; HammerSpot2.enabled = false; HammerSpot3.enabled = true;} }
	                            if (teamCount == 2) { if (lastActiveTeam == 0){ HammerSpot1.enabled = true; HammerSpot2.enabled = false;}
	                                if (lastActiveTeam == 1){ HammerSpot1.enabled = false; HammerSpot2.enabled = true; }}
	                                lastActiveTeam = lastActiveTeam +1;
	                        }
	                        else { GLOBAL.activeTeam = (string) arrTeams[0];
	                            if (teamCount == 2) { HammerSpot1.enabled = false; HammerSpot2.enabled = true; HammerSpot3.enabled = false; HammerSpot4.enabled = false;}
	                            if (teamCount == 3) { HammerSpot1.enabled = false; HammerSpot2.enabled = false; HammerSpot3.enabled = true; HammerSpot4.enabled = false;}
	                            if (teamCount == 4) { HammerSpot1.enabled = false; HammerSpot2.enabled = false; HammerSpot3.enabled = false; HammerSpot4.enabled = true;}
	                            lastActiveTeam = 0;}
	                        // The end is scored with the already raised count, so countEndScore
	                        // writes cell ends - 1, the cell of the end just played.
	                        StartCoroutine(countEndScore(GLOBAL.ends));
	                    }
	                    else {
	                        // Within an end, the next stone comes straight away: the AI is started
	                        // or the player gets the stone poster.
	                        GLOBAL.roundFinished = true;
	                        //NextStone
	                        if (GLOBAL.activeTeam == "AI")
	                            NewStoneAI();
	                        else NewStoneSelector ();
	                    }
	                    
	                    // The team now throwing is raised to full alpha after the previous one was
	                    // dimmed.
	                    if (GLOBAL.activeTeam == "T1") teamOneIcon.color = WithAlpha(teamOneIcon.color, 1f); 
	                    if (GLOBAL.activeTeam == "T2") teamTwoIcon.color = WithAlpha(teamTwoIcon.color, 1f); 
	                    if (GLOBAL.activeTeam == "T3") teamThreeIcon.color = WithAlpha(teamThreeIcon.color, 1f); 
	                    if (GLOBAL.activeTeam == "T4") teamFourIcon.color = WithAlpha(teamFourIcon.color, 1f); 
	                    if (GLOBAL.activeTeam == "AI") teamAIIcon.color = WithAlpha(teamAIIcon.color, 1f);
	                    
                    }
                }
            }
        } //--------------end if game paused----------

        //player damage appears for 5 seconds
        if (GLOBAL.playerDamage == true) {
            StartCoroutine (showPlayerDamage());
            GLOBAL.playerDamage = false;
        }



        //-------Touch-stone-active-----calc-score---------------------

        if (GLOBAL.activeStone && GLOBAL.activeStone.tag == "ActiveStone" || GLOBAL.activeStone && GLOBAL.activeStone.tag == "wallStoneDone") {

			//MetersAway
			float distance = Vector3.Distance(HouseCenter.transform.position, GLOBAL.activeStone.transform.position); 
			// For example, 27.1 shows "10" with no decimals, and 13.55 shows "5.0". The crosshair
			// shows in binoculars mode only while the stone is farther than 26.9.
			float yardage = distance / 2.71f; 
			if (distance > 26.9f) {
				distanceGuiText.text = yardage.ToString("0");
                if (binocularStatus == true) crossHair.enabled = true;
			}
			else {
				distanceGuiText.text = yardage.ToString("0.0");
                if (binocularStatus == true) crossHair.enabled = false;
			}


            //halflineHitmarker
            if (GLOBAL.activeStone.transform.position.z < 66.65f && GLOBAL.activeStone.rigidbody.velocity.z < 2) {
                if (!hogMarker.animation.isPlaying  &&animStatus == true) { 
                hogMarker.guiTexture.enabled = true;
                hogMarker.animation.wrapMode = WrapMode.Once;
                hogMarker.animation.Play(); 
                animStatus = false; }
                if (GLOBAL.activeStone.transform.position.z > 0.3f) hogMarker.guiTexture.texture = hogFault;
            }
            else {
                hammerReminder.enabled = false;
                hogMarker.guiTexture.enabled = false;
                if (GLOBAL.activeStone.transform.position.z > 0.3f) {
                    hogMarker.guiTexture.texture = hogFault;
                    animStatus = true;
                }
            }

            // The marker's pixel inset follows the projected line position, with x moved 320
            // pixels left.
            if (hogMarker.guiTexture.enabled == true) {
                Vector3 reticlePositionInView = mainCamera.camera.WorldToScreenPoint(HOGLINE.position);
                Rect hogInset = hogMarker.guiTexture.pixelInset;
                hogInset.x = reticlePositionInView.x -320; 
                hogInset.y = reticlePositionInView.y;
                hogMarker.guiTexture.pixelInset = hogInset;
            }

            //calc-ForceMenuBars
            if (deviceGeneration == "iPad1Gen" || deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen"){

                // The factor is speed / 13, so 6.5 gives the colour halfway between cool and warm.
                Color fillBarcolor = Color.Lerp (touchMarkerCool, touchMarkerWarm, GLOBAL.activeStone.rigidbody.velocity.z/ 13);
                forceMeterFill.guiTexture.color = fillBarcolor;
                float pixelFillForceHeight = 0;
                // Height is speed × 32.8 pixels, capped at 450. For example, speed 10 gives 328,
                // and from about 13.72 up the bar is full and HEAVY plays. Zero or negative speed
                // leaves the height at 0.
                if (GLOBAL.activeStone.rigidbody.velocity.z > 0 && GLOBAL.activeStone.rigidbody.velocity.z * 32.8f < 450) {
                    pixelFillForceHeight = GLOBAL.activeStone.rigidbody.velocity.z * 32.8f;
                    HEAVY.enabled = false;
                    HEAVY.animation.Stop();
                }
                else if (GLOBAL.activeStone.rigidbody.velocity.z * 32.8f > 450) {
                    pixelFillForceHeight = 450; 
                    
                    HEAVY.enabled = true;
                    HEAVY.animation.Play();
                }
                forceMeterFill.guiTexture.pixelInset = new Rect(-25,-240,18,pixelFillForceHeight); 
            }
            
            
            //fault-Count
            if (GLOBAL.activeStone.transform.position.z < 40 && GLOBAL.overLine == true && GLOBAL.elevation !=true) {
                if (GLOBAL.activeStone.transform.position.z < 0.3f) StartCoroutine(calcScore("fault"));
                else if (GLOBAL.activeStoneType == "explosive") StoneFunctionButton.enabled = false;
            }
            
            
            //Help in iPad left bottom corner
            if (GLOBAL.elevation == true && GLOBAL.overLine == true) {
                HELP.texture = TiltTurn;
                if (animStatusHelp == true) {
                    HELP.enabled = true;
                    HELP.animation.Play(); 
                    animStatusHelp = false; }
            }
            else {
                if (curlStatus == true && GLOBAL.activeStone.transform.position.z > 7 && GLOBAL.activeStone.transform.position.z < 40) {
                    HELP.texture = SwipeCurl;
                    if (animStatusHelp == true) {
                        HELP.enabled = true;
                        HELP.animation.Play(); 
                        animStatusHelp = false; 
                    }
                }
                else HELP.enabled = false;
			}
			
            //stoneCurlControl
            if (curlStatus == true && !radioControl) { 
                zVelocity = GLOBAL.activeStone.rigidbody.velocity.z;
                angularVelo = GLOBAL.activeStone.rigidbody.angularVelocity.magnitude*2; 

                // angularVelo - angularVelo*2 is -angularVelo. With curlRotation -3, torque is
                // added while angularVelo is under 3, that is a spin magnitude under 1.5.
                if  (curlRotation < 0 && zVelocity > 2 && angularVelo - angularVelo*2 > curlRotation) GLOBAL.activeStone.rigidbody.AddRelativeTorque(0, curlRotation, 0);
                if  (curlRotation > 0 && zVelocity > 2 && angularVelo < curlRotation) GLOBAL.activeStone.rigidbody.AddRelativeTorque(0, curlRotation, 0);
                
                // The sideways push grows as the stone slows. With curlRotation 2 at speed 10 it
                // is 0.08, or 0.2 with extra curl. It stops below speed 2.
                if (zVelocity < 20 && zVelocity > 2 && curlRotation != 0) {
                  if (GLOBAL.extraCurlEffect == true) GLOBAL.activeStone.rigidbody.AddForce(curlRotation / (zVelocity*1), 0, 0);
                if (GLOBAL.extraCurlEffect== false) GLOBAL.activeStone.rigidbody.AddForce(curlRotation / (zVelocity*2.5f), 0, 0);
            }
                
                //mini stone drift
                if (zVelocity > 2.5f && GLOBAL.miniStatus == true) GLOBAL.activeStone.rigidbody.AddForce(-(0.1f/(zVelocity)), 0, 0);
            }


			//--------Active-Zoom-------------------------------------------------
            float stoneposition = GLOBAL.activeStone.transform.position.z;
            // curlStatus is never cleared here, so it holds until the stone rests or NewStone
            // resets it.
            if (stoneposition > 6.3f) curlStatus = true;
            // Below z 5 (or after the game ends) the camera sits behind the stone at a distance
            // and pitch set by device: 3.6 and 20, 5.6 and 12, or 7.6 and 6.
            if (stoneposition < 5 || GLOBAL.gameFinished == true) {
				//-Follow-Bottom-Cam---Set-Campos-----------------------------------
                if (deviceGeneration == "iPad1Gen") {
                    mainCamRotationAngle = 20;
                    mainCamera.transform.position = WithZ(mainCamera.transform.position, GLOBAL.activeStone.transform.position.z -3.6f);
                }
                else if (deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen") {
                    mainCamera.transform.position = WithZ(mainCamera.transform.position, GLOBAL.activeStone.transform.position.z -5.6f);
                    mainCamRotationAngle = 12;
                }
                else {
                    mainCamera.transform.position = WithZ(mainCamera.transform.position, GLOBAL.activeStone.transform.position.z -7.6f);
                    mainCamRotationAngle = 6;
                }
                mainCamera.transform.position = WithX(mainCamera.transform.position, GLOBAL.activeStone.transform.position.x);
                mainCamera.transform.position = WithY(mainCamera.transform.position, 2.5f); 
                if (mainCamera.transform.rotation!= Quaternion.Euler(mainCamRotationAngle, 0, 0) && !binocularStatus) mainCamera.transform.rotation = Quaternion.Euler(mainCamRotationAngle, 0, 0); 
                // lastFrameCount is refreshed on every frame the stone is below z 5, so the
                // 2000-frame limit counts from the frame it passes that point.
                GLOBAL.lastFrameCount = Time.frameCount;
            }
            else {
                // The spycam stone and camPosPreset2 keep the camera behind the stone past z 5 as
                // well.
                if (camPosPreset2 == true || GLOBAL.spycam == true) {
                    if (deviceGeneration == "iPad1Gen") {
                        mainCamRotationAngle = 20;
                        mainCamera.transform.position = WithZ(mainCamera.transform.position, GLOBAL.activeStone.transform.position.z -3.6f);
                    }
                    else if (deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen") {
                        mainCamera.transform.position = WithZ(mainCamera.transform.position, GLOBAL.activeStone.transform.position.z -5.6f);
                        mainCamRotationAngle = 12;
                    }
                    else {
                        mainCamera.transform.position = WithZ(mainCamera.transform.position, GLOBAL.activeStone.transform.position.z -7.6f);
                        mainCamRotationAngle = 6;
                    }
                    mainCamera.transform.position = WithX(mainCamera.transform.position, GLOBAL.activeStone.transform.position.x);

                    // The spycam rides 1 above the stone, the preset 2.27 above it.
                    if (GLOBAL.spycam == true) mainCamera.transform.position = WithY(mainCamera.transform.position, GLOBAL.activeStone.transform.position.y +1f);
                    else mainCamera.transform.position = WithY(mainCamera.transform.position, GLOBAL.activeStone.transform.position.y +2.27f);
                    
                    if (mainCamera.transform.rotation!= Quaternion.Euler(mainCamRotationAngle, 0, 0) && !binocularStatus) mainCamera.transform.rotation = Quaternion.Euler(mainCamRotationAngle, 0, 0); 
                    
                }
                else { 
                    // Otherwise the camera eases toward a fixed point at height 4 and z 4 that
                    // follows the stone's x, with a pitch set by device.
                    if (deviceGeneration == "iPad1Gen") mainCamRotationAngle = 20;
					else if (deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen") mainCamRotationAngle = 14;
					else mainCamRotationAngle = 10;
					
                    if (mainCamera.transform.rotation != Quaternion.Euler (mainCamRotationAngle, 0, 0) && !binocularStatus) mainCamera.transform.rotation = Quaternion.Euler(mainCamRotationAngle , 0, 0);
                    // The step is deltaTime / 2 × smooth. With smooth 3 at 60 frames a second, the
                    // camera covers about 2.5% of the remaining gap per frame.
                    mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, new Vector3(GLOBAL.activeStone.transform.position.x, 4 , 4), Time.deltaTime /2 * smooth); 
                }
				
				// From z 5 on the drag throw stops and the stone counts as over the line.
				activeStatus = false;
                GLOBAL.overLine = true;
             
                if (PlayerPrefs.GetFloat("Tutorial") == 1 && GLOBAL.tutorialPhase == 2 && GLOBAL.trainingModus == true)
                    StartCoroutine(TutorialControl("overline"));


                // After 2000 frames past z 5 (about 33 s at 60 frames a second) the stone is put
                // to sleep, which releases scoring and disables its gadget button.
                if (Time.frameCount > GLOBAL.lastFrameCount +2000) { 
                    GLOBAL.activeStone.rigidbody.Sleep ();
                    motionStatus = false;
                    StoneFunctionButton.enabled = false;
                }

                // Scoring waits for a built wall stone, or a sleeping stone with no explosion in
                // progress.
                if (GLOBAL.activeStone.tag == "wallStoneDone" || GLOBAL.activeStone.rigidbody.IsSleeping() &&!GLOBAL.explosion == true  ) { 
                    activeStatus = false;
                    curlStatus = false;    
                    
                    
                    // Objects tagged TakeOutAttempt are the stones still being knocked along;
                    // while any exist, motionStatus stays set and scoring waits for them.
                    var attemptedStone = GameObject.FindGameObjectsWithTag("TakeOutAttempt");
                    if (attemptedStone.Length == 0) { 
                        GLOBAL.activeTakeOutStone= null;
                        motionStatus = false;
                    }
                    // calcStatus lets this start once, clearing the take-out reference and the
                    // inactive motion flag first.
                    if (motionStatus == false && calcStatus == true ) {
                        GLOBAL.inactiveStoneMotion = false;
						GLOBAL.activeTakeOutStone = null;
						StartCoroutine(calcScore("ok"));
                        calcStatus = false;
                    }
                    
                }
			}
            
            
            //elevatedFunction     
            if (GLOBAL.elevation == true && GLOBAL.overLine == true ) { 
                tilt.x = ((Input.acceleration.y*30));
                float withinRange = Mathf.Clamp(tilt.x, -10, 10);
                if (iPadOriantation == "left") GLOBAL.activeStone.rigidbody.AddForce(-withinRange, 0, 0);
                if (iPadOriantation == "right") GLOBAL.activeStone.rigidbody.AddForce(withinRange, 0, 0);

                
            }
            
            
            
            //---------------club touch control-----brush-------------
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Stationary)
                    brushingEffect = 0;
            }
            
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                    // Any moving touch marks the round as touched; the tutorial's drag step
                    // requires it.
                    GLOBAL.initTouchRound = true;
                    Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
                    Touch touch = Input.GetTouch(0);
                    Vector2 p = touch.position;
                    
                    // Swipes over the brush button brush; other moving touches throw, steer or
                    // curl the stone.
                    if (brushButton.HitTest (p, overviewCamera) ) { 
                        // The brush follows the take-out stone while a second finger is down and
                        // one exists, otherwise the active stone, 0.9 to the right plus dx / 50.
                        if (GLOBAL.activeTakeOutStone && Input.touchCount > 1) {
                            brush.transform.position = WithX(brush.transform.position, GLOBAL.activeTakeOutStone.transform.position.x + (deltaPos.x/50) +0.9f);
                            brush.transform.position = WithZ(brush.transform.position, GLOBAL.activeTakeOutStone.transform.position.z + 0);
                        }
                        else if (GLOBAL.activeStone) {
                            brush.transform.position = WithX(brush.transform.position, GLOBAL.activeStone.transform.position.x + (deltaPos.x/50) +0.9f);
                            brush.transform.position = WithZ(brush.transform.position, GLOBAL.activeStone.transform.position.z + 0);
                        }

                        // Leftward strokes add up (dx -25 adds 0.1 per frame), while a rightward
                        // stroke replaces the value with dx / 130 (dx 26 gives 0.2).
                        if (deltaPos.x < 0 && GLOBAL.activeTeam !="AI") brushingEffect = brushingEffect - (deltaPos.x/250);
                        if (deltaPos.x > 0 && GLOBAL.activeTeam !="AI") brushingEffect = deltaPos.x/130;
                        // A downward stroke with almost no x movement lowers the effect by dy / 30
                        // while the stone moves faster than 1, and can turn it negative.
                        if (deltaPos.y < 0 && deltaPos.x > -0.1f && deltaPos.x < 0.1f && GLOBAL.activeTeam != "AI" ) { if (GLOBAL.activeStone.rigidbody.velocity.z > 1)
                            brushingEffect = brushingEffect + (deltaPos.y/30);  }
                        
                        // For the AI's stone, brushing works only beyond z 82.85, and strokes in
                        // either direction change the effect with opposite signs.
                        if (deltaPos.x < 0 && GLOBAL.activeTeam == "AI") if (GLOBAL.activeStone.transform.position.z >82.85f ) brushingEffect = brushingEffect - (deltaPos.x/250);
                        if (deltaPos.x > 0 && GLOBAL.activeTeam == "AI") if (GLOBAL.activeStone.transform.position.z >82.85f ) brushingEffect = brushingEffect - (deltaPos.x/130);
                        
                        // The pitch follows the effect: 0.2 gives 0.8 and 0 gives 0.5.
                        brushButton.audio.pitch = 0.5f + (brushingEffect * 1.5f);
                        // The force goes to the take-out stone while one exists, otherwise to the
                        // active stone.
                        if (GLOBAL.activeTakeOutStone) GLOBAL.activeTakeOutStone.rigidbody.AddForce(0, 0, brushingEffect * 1);
                        else if (GLOBAL.activeStone) GLOBAL.activeStone.rigidbody.AddForce(0, 0, brushingEffect * 1);
                    } 
                    else if (GLOBAL.activeStone && GLOBAL.activeTeam != "AI") {
                        if (activeStatus == true) {
                            brushingEffect = 0;
                            // Forward force is dy × (throwForce + 0.15) × fingers. For example,
                            // throwForce 0.85 and dy 10 give 10 with one finger and 20 with two.
                            GLOBAL.activeStone.rigidbody.AddForce(0, 0, deltaPos.y * (GLOBAL.throwForce + 0.15f) * Input.touchCount); 
                            //radioControlFunction: steuer wahrend stone in der luft ist
                            GLOBAL.activeStone.rigidbody.AddForce(deltaPos.x, 0, 0);
                        }
                        else if (radioControl == true) {
                            // Steering works only while the stone still moves forward faster than
                            // 1.
                            if (GLOBAL.activeStone.rigidbody.velocity.z > 1)
                                GLOBAL.activeStone.rigidbody.AddForce(deltaPos.x, 0, 0); 
                        }
                        if (curlStatus == true && !radioControl){        
                            //curlControl 
                            if (GLOBAL.activeStone.transform.position.z > 7f && GLOBAL.activeStone.transform.position.z < 66.65f && GLOBAL.activeTeam != "AI") {
                                if (curlInputEnd == true) curlRotation = lastCurlRotation; 
                                else if (Input.touchCount > 1) {
                                    if (GLOBAL.activeStone.transform.position.z < 40) {
                                        // Each frame adds dx / 120; a 60-pixel sideways move adds
                                        // 0.5.
                                        curlRotation += deltaPos.x /120; 
                                        // Any non-zero curl from phase 3 completes the tutorial's
                                        // last step.
                                        if (GLOBAL.tutorialPhase >=3 && GLOBAL.trainingModus == true && curlRotation !=0) StartCoroutine(TutorialControl("curl"));    
                                    }
                                }
                            }
                            else curlRotation = 0;
                        }
                    }
                }  
            }

            
            // Touching the brush button starts the looping brush sound and switches the brush
            // texture on; for the AI's stone only beyond z 82.85.
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    Touch touch = Input.GetTouch(0);
                    Vector2 p = touch.position;
                    
                    
                    if (brushButton.HitTest (p, overviewCamera) && GLOBAL.activeTeam != "AI") {
                        brushButton.audio.loop = true;
                        brushButton.audio.Play();
                        brush.renderer.material.mainTexture =brushON;
                    }
                    
                    if (brushButton.HitTest (p, overviewCamera) && GLOBAL.activeTeam == "AI"  ) { if (GLOBAL.activeStone.transform.position.z >82.85f) {
                        brushButton.audio.loop = true;
                        brushButton.audio.Play();
                        brush.renderer.material.mainTexture =brushON;
                    }
                    }
                }
            }
            
            
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    // If another finger is still down when the first lifts, the curl value is kept
                    // and, once curling is possible, frozen for the rest of the stone.
                    if (Input.touchCount > 1) {
                        lastCurlRotation = curlRotation;
                        if (curlStatus == true) curlInputEnd = true; 
                    }
                    // Lifting the first finger always ends brushing: the force resets, the sound
                    // pauses and the brush texture switches off.
                    brushingEffect = 0;
                    brushButton.audio.loop = false;
                    brushButton.audio.Pause ();
                    brush.renderer.material.mainTexture = brushOFF;
                    // A drag that ends with the stone still behind the line is the tutorial's
                    // step of dragging the stone around.
                    if (PlayerPrefs.GetFloat("Tutorial") == 1 && GLOBAL.tutorialPhase == 1 && GLOBAL.trainingModus == true && activeStatus == true && GLOBAL.initTouchRound == true)
                        StartCoroutine(TutorialControl("drag"));
                }
            }
        }
        
        
        //-------blood-damage---------
        if (damageStatus == true) {
            // The overlay rises by 0.01 alpha per frame to 0.25 (25 frames), then falls by 0.005
            // per frame (50 frames), so the fade depends on frame rate.
            if (blood.guiTexture.color.a < 0.25f) {
                blood.guiTexture.color = WithAlpha(blood.guiTexture.color, blood.guiTexture.color.a + 0.01f);}
        }

        if (damageStatus == false) {
            if (blood.guiTexture.color.a > 0) {
                blood.guiTexture.color = WithAlpha(blood.guiTexture.color, blood.guiTexture.color.a - 0.005f);}
        }
    }

    /// <summary>
    /// Scores the finished end as curling does: the team of the stone nearest the house centre
    /// gets a point for each of its stones nearer than every other team's best. Only stones in the
    /// house (within 4.769, where calcScore stops giving points) count. Spot N is the team
    /// arrTeams[N - 1] (see Start); its cell for this end and its total are written, and the
    /// score-end button then leads to EndSummary.
    /// </summary>
    public virtual IEnumerator countEndScore(int ends)
    {
        // Only stones tagged InactiveStone are ranked, so a stone still tagged active is left out.
        GameObject[] stones = GameObject.FindGameObjectsWithTag("InactiveStone");
        string[] owner = new string[stones.Length];
        float[] distance = new float[stones.Length];
        string shotTeam = "";
        // The best distance starts at the house edge, so a stone has to be inside it to become the
        // shot stone.
        float shotDistance = 4.769f;
        for (int i = 0; i < stones.Length; i++) {
            owner[i] = ((StoneOwner) stones[i].GetComponent(typeof(StoneOwner))).stoneOwnerTeam;
            distance[i] = Vector3.Distance(HouseCenter.transform.position, stones[i].transform.position);
            // The shot stone is the nearest; its owner is the team that can score this end.
            if (distance[i] < shotDistance) { shotDistance = distance[i]; shotTeam = owner[i]; }
        }
        // The other teams' best distance, also limited to the house, sets the line the shot team's
        // stones must beat.
        float otherDistance = 4.769f;
        for (int i = 0; i < stones.Length; i++)
            if (owner[i] != shotTeam && distance[i] < otherDistance) otherDistance = distance[i];
        int shotPoints = 0;
        // For example, A at 1.0 and 2.0, B at 1.5 and 3.0: A is shot, B's best is 1.5, and A
        // scores 1. Without B's 1.5 stone, A's two stones both beat 3.0 and A scores 2.
        for (int i = 0; i < stones.Length; i++)
            if (owner[i] == shotTeam && distance[i] < otherDistance) shotPoints = shotPoints + 1;
        // One slot per scoreboard spot; only the shot team's slot can be non-zero, so every other
        // team scores 0 for the end.
        int[] endScore = new int[4];
        for (int t = 0; t < teamCount; t++)
            if ((string) arrTeams[t] == shotTeam) endScore[t] = shotPoints;
        // All four cells get text, but spot3 and spot4 are shown only when those teams exist.
        spot1[ends - 1].text = endScore[0].ToString();
        spot2[ends - 1].text = endScore[1].ToString();
        spot3[ends - 1].text = endScore[2].ToString();
        spot4[ends - 1].text = endScore[3].ToString();
        spot1[ends - 1].enabled = true;
        spot2[ends - 1].enabled = true;
        if (teamCount == 3) spot3[ends - 1].enabled = true;
        if (teamCount == 4) {
            spot3[ends - 1].enabled = true;
            spot4[ends - 1].enabled = true;}
        // Totals grow by this end's points and are shown at once.
        spot1totalScore = spot1totalScore + endScore[0];
        spot2totalScore = spot2totalScore + endScore[1];
        spot3totalScore = spot3totalScore + endScore[2];
        spot4totalScore = spot4totalScore + endScore[3];
        spot1total.text = spot1totalScore.ToString();
        spot2total.text = spot2totalScore.ToString();
        spot3total.text = spot3totalScore.ToString();
        spot4total.text = spot4totalScore.ToString();
        // The score-end button leads to EndSummary; the coroutine has no waits and completes
        // within the call.
        scoreEndButton.enabled = true;
        yield break;
    }

    /// <summary>
    /// Closes an end on the score-end button. Before the last scoreboard end (8) it clears the
    /// sheet, gives every team its stones and gadget stone again and starts the next end. After it
    /// the game counts as played and shows the winner poster, or the duel poster when the best
    /// total is shared; both lead to replayGame.
    /// </summary>
    public virtual void EndSummary(int ends)
    {
        // Disabling the button first means a second tap cannot close the same end twice.
        scoreEndButton.enabled = false;
        if (ends < 8) {
            // The stones are retagged as well, because Destroy acts only at the end of the frame
            // and the AI reads the sheet at once.
            GameObject[] stones = GameObject.FindGameObjectsWithTag("InactiveStone");
            for (int i = 0; i < stones.Length; i++) {
                stones[i].tag = "Untagged";
                Destroy(stones[i]);
            }
            // Each team gets a full set of standard stones and its gadget stone back for the new
            // end.
            UsedStonesAce = 0;
            UsedStonesCharlie = 0;
            UsedStonesDuff = 0;
            UsedStonesBaker = 0;
            usedSpecialStoneAce = false;
            usedSpecialStoneCharlie = false;
            usedSpecialStoneDuff = false;
            usedSpecialStoneBaker = false;
            string[] markers = {"one", "two", "three", "four", "five", "six", "seven", "eight"};
            // GLOBAL.ends is the count of closed ends, so markers[ends] names the next end. For
            // example, after end 3 the marker shows "four", 4.
            ChangeRoundMarker(markers[ends], ends + 1);
            // The team picked by the end change starts the new end.
            if (GLOBAL.activeTeam == "AI")
                NewStoneAI();
            else NewStoneSelector ();
        }
        else {
            // The game counter in PlayerPrefs is stored as a float.
            PlayerPrefs.SetFloat("totalGamesPlayed", PlayerPrefs.GetFloat("totalGamesPlayed") + 1);
            int[] totals = {spot1totalScore, spot2totalScore, spot3totalScore, spot4totalScore};
            int best = -1;
            int leaders = 0;
            // best starts at -1, so the first team always sets it. For example, totals 5, 3, 5
            // give best 5 with two leaders, and the game goes to a duel.
            for (int i = 0; i < teamCount; i++) {
                if (totals[i] > best) { best = totals[i]; leaders = 1; }
                else if (totals[i] == best) leaders = leaders + 1;
            }
            // A shared best total sets GLOBAL.duell and shows the duel poster instead of finishing
            // the game.
            if (leaders > 1) {
                GLOBAL.duell = true;
                duellPoster.SetActiveRecursively(true);
            }
            else {
                GLOBAL.gameFinished = true;
                winnerPoster.SetActiveRecursively(true);
                winnerPosterGUI.enabled = true;
            }
        }
    }

    /// <summary>
    /// Starts the match again: the runway scene is loaded anew and its Start resets the match.
    /// </summary>
    public virtual IEnumerator replayGame()
    {
        // The coroutine resumes only after the scene has finished loading.
        AsyncOperation async = Application.LoadLevelAsync("PlayRunway");
        yield return async;
    }

    /// <summary>
    /// Shows the damage overlay for five seconds; Update fades it in and out.
    /// </summary>
    public virtual IEnumerator showPlayerDamage()
    {
        damageStatus = true;
        yield return new WaitForSeconds(5);
        damageStatus = false;
    }

    /// <summary>
    /// Moves the training tutorial on: "standard" from phase 0 to 1 (a standard stone is taken),
    /// "drag" from phase 1 to 2 (the stone was dragged and is still behind the line), "overline"
    /// from phase 2 to 3, showing the curl prompt as the stone is released, and "curl" from phase
    /// 3 to 4, the end, which closes the prompt. The phase changes at once, so the starts Update
    /// makes on later frames find nothing to do.
    /// </summary>
    public virtual IEnumerator TutorialControl(string step)
    {
        if (step == "standard" && GLOBAL.tutorialPhase == 0) {
            GLOBAL.tutorialPhase = 1;
            tutorialPromtText.text = "GREAT!\nNow drag the stone slowly\naround behinde the line in\nfront of you and feel how the\nstone behaves.";
            tutorialImageHolder.texture = tutorialImage[1];
        }
        if (step == "drag" && GLOBAL.tutorialPhase == 1) {
            GLOBAL.tutorialPhase = 2;
            tutorialPromtBox.transform.localPosition = WithX(tutorialPromtBox.transform.localPosition, 0.85f);
            tutorialPromtText.text = "Good! Get a new stone if its lost.\n\nNow drag forward in a loong slide.\nThe stone will be released when\nyou pass the blue line.";
            tutorialImageHolder.texture = tutorialImage[2];
        }
        if (step == "overline" && GLOBAL.tutorialPhase == 2) {
            GLOBAL.tutorialPhase = 3;
            tutorialPromtText.text = "immediately after release use a\ntwo finger slide to add rotation\nto the stone.\n\nTry several stones and\nperform a rotation.";
            tutorialImageHolder.texture = tutorialImage[3];
        }
        if (step == "curl" && GLOBAL.tutorialPhase == 3) {
            GLOBAL.tutorialPhase = 4;
            tutorialPromtBox.SetActiveRecursively(false);
        }
        yield break;
    }

    /// <summary>
    /// Puts a stone of the given type behind the release line (z 5) for the active team and sets
    /// up the per-stone state for it. "spycam" and "mini" are standard stones: the camera rides on
    /// the first, the second is half size and drifts. Extra size/weight makes the stone half as
    /// big again and twice as heavy, as CrackedStone makes the pieces it leaves.
    /// </summary>
    public virtual void NewStone(string stoneType)
    {
        // Any type not listed below gets the standard prefab.
        GameObject stonePrefab = standardStone;
        if (stoneType == "burning") stonePrefab = burningStone;
        if (stoneType == "explosive") stonePrefab = explosiveStone;
        if (stoneType == "elevating") stonePrefab = elevatingStone;
        if (stoneType == "love") stonePrefab = loveStone;
        if (stoneType == "wall") stonePrefab = wallStone;
        if (stoneType == "clone") stonePrefab = cloneStone;
        // Both flags are set from the type on every stone, so a previous spycam or mini stone
        // leaves nothing behind.
        GLOBAL.spycam = stoneType == "spycam";
        GLOBAL.miniStatus = stoneType == "mini";
        // The stone is created at the world origin, where the follow camera and the drag throw
        // take over.
        GameObject stone = (GameObject) Instantiate(stonePrefab, new Vector3(0, 0, 0), Quaternion.identity);
        if (GLOBAL.extraSizeWeight == true) {
            stone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            // Doubles whatever mass the prefab carries.
            stone.rigidbody.mass = stone.rigidbody.mass * 2;
        }
        // A mini stone's half scale replaces any equipment scale, but a doubled mass stays.
        if (GLOBAL.miniStatus == true) stone.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // This tag makes Update's active-stone block run for the new stone.
        stone.tag = "ActiveStone";
        StoneOwner stoneOwn = (StoneOwner) stone.GetComponent(typeof(StoneOwner));
        stoneOwn.stoneOwnerTeam = GLOBAL.activeTeam;
        GLOBAL.activeStone = stone;
        GLOBAL.activeStoneType = stoneType;
        // A stone that went out before the line, elevated or unexploded leaves these set, and they
        // would hold up this one.
        GLOBAL.overLine = false;
        GLOBAL.elevation = false;
        GLOBAL.explosion = false;
        GLOBAL.didHitOpponentStone = false;
        GLOBAL.faultActivated = false;
        // Per-stone flags go back to their start values, so throwing, scoring and the one-shot
        // animations work again for this stone.
        activeStatus = true;
        calcStatus = true;
        motionStatus = true;
        animStatus = true;
        animStatusHelp = true;
        curlStatus = false;
        curlInputEnd = false;
        // Clears the curl left from the previous stone; the AI writes its own value after taking a
        // stone.
        curlRotation = 0;
        stoneInPlay = true;
        // The stone count for this game and the lifetime count in PlayerPrefs each rise by one per
        // stone, whether a player or the AI takes it.
        GLOBAL.currentStonesPlayed = GLOBAL.currentStonesPlayed + 1;
        var totalStonesPlayed = PlayerPrefs.GetFloat("totalStonesPlayed") + 1;
        PlayerPrefs.SetFloat("totalStonesPlayed", totalStonesPlayed);
        // The lifetime count is reported as an achievement value only while Game Center is
        // enabled.
        if (GLOBAL.gameCenterEnabled == true) {
            var reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
            reportAchievementsVar.MyReportAchievement("TotalStonesPlayed", totalStonesPlayed);
        }
        // Taking a standard stone is the tutorial's first step.
        if (stoneType == "standard" && PlayerPrefs.GetFloat("Tutorial") == 1 && GLOBAL.tutorialPhase == 0 && GLOBAL.trainingModus == true)
            StartCoroutine(TutorialControl("standard"));
    }

    /// <summary>
    /// Hands the turn to the AI player on this object, which reads the sheet, takes its stone
    /// through NewStone and throws it.
    /// </summary>
    public virtual void NewStoneAI()
    {
        // The AI component sits on this same object.
        AIPlayerRunway aiPlayer = (AIPlayerRunway) GetComponent(typeof(AIPlayerRunway));
        aiPlayer.StartCoroutine(aiPlayer.CheckFieldAI());
    }

    /// <summary>
    /// Marks the active team's gadget stone as used, so the gadget menu stays closed to it until
    /// the next end.
    /// </summary>
    public virtual void SetGadgetStoneStatus()
    {
        // Only T1..T4 are tracked; the AI team's gadget use is not recorded here.
        if (GLOBAL.activeTeam == "T1") usedSpecialStoneAce = true;
        if (GLOBAL.activeTeam == "T2") usedSpecialStoneCharlie = true;
        if (GLOBAL.activeTeam == "T3") usedSpecialStoneDuff = true;
        if (GLOBAL.activeTeam == "T4") usedSpecialStoneBaker = true;
    }

    /// <summary>
    /// The AI's press of the gadget button: fires the active stone's gadget by the rules of a
    /// player's tap in Update. The AI throws only these three gadget stones.
    /// </summary>
    public virtual void ActivateStoneFunctionAI()
    {
        // Unlike the tap handler, these checks test neither the stone's tag nor the team, and
        // there is no elevating branch.
        if (GLOBAL.activeStoneType == "explosive" && !GLOBAL.overLine) {
            ExplosiveStone exploder = (ExplosiveStone) GLOBAL.activeStone.GetComponent(typeof(ExplosiveStone));
            exploder.StartCoroutine(exploder.ExplodeStone());
            StoneFunctionButton.enabled = false;
        }
        if (GLOBAL.activeStoneType == "love" && GLOBAL.overLine == true) {
            LoveStone loev = (LoveStone) GLOBAL.activeStone.GetComponent(typeof(LoveStone));
            loev.StartCoroutine(loev.SendLoveStone ());
            StoneFunctionButton.enabled = false;
        }
        if (GLOBAL.activeStoneType == "wall" && GLOBAL.overLine == true) {
            WallStone wall = (WallStone) GLOBAL.activeStone.GetComponent(typeof(WallStone));
            wall.BuildWallStone ();
            StoneFunctionButton.enabled = false;
        }
    }
}
