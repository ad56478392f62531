/*
 * Drives the start menu scene. On load it resets the shared GLOBAL match settings, adapts the
 * on-screen layout to the reported device generation, restores saved preferences and plays an
 * intro whose length depends on whether this is the first launch. Each frame, Update eases the
 * camera to its menu pose and turns ended touches into menu actions that write GLOBAL fields and a
 * few PlayerPrefs keys. Pressing start or training sets GLOBAL.startGame, which makes Update begin
 * an asynchronous scene load through doLoadLevelAsync. That coroutine sets levelLoadStart; after
 * that, Update stops reading taps and moves the camera toward a target picked by
 * GLOBAL.selectedGame.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityScript;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class STARTMENU : MonoBehaviour
{
	public bool GameCenter;
	public bool AdMob;
	public GameObject introTextAnimation;
	public GameObject selectPlayersInfo;
	/// <summary>
	/// Rate factor for the camera easing in Update. Each frame the camera covers deltaTime * smooth
	/// of the remaining way, so at 60 fps and a value of 2 that is about 3.3% per frame.
	/// </summary>
	public float smooth = 2.0f;
	public GameObject mainCamera;
	public GameObject hangarTarget;
	public GameObject hangarTarget2;
	public GameObject aircraftTarget;
	public GameObject runwayTarget;
	/// <summary>
	/// True while the player-count menu is open. The four count buttons react only while it is set.
	/// </summary>
	public bool playerSelectStatus;
	public GUITexture playersButton;
	public Texture2D playersOFF;
	public Texture2D playersON;
	public GameObject selectPlayerMenu;
	public GUITexture OnePlayer;
	public GUITexture TwoPlayer;
	public GUITexture ThreePlayer;
	public GUITexture FourPlayer;
	public GameObject playersBadge;
	public Texture2D oneBadge;
	public Texture2D twoBadge;
	public Texture2D threeBadge;
	public Texture2D fourBadge;
	public GameObject alertBubble;
	public GameObject alertBubbleText;
	public GameObject viewFinder;
	public GUITexture selectAreaButton;
	public Texture2D areaOffTex;
	public Texture2D areaOnTex;
	public GUITexture areaHangarButton;
	public Texture2D areaHangarOFF;
	public Texture2D areaHangarON;
	public GUITexture areaGadgetLabButton;
	public Texture2D areaGadgetLabOFF;
	public Texture2D areaGadgetLabON;
	public GUITexture areaRunwayButton;
	public Texture2D areaRunwayOFF;
	public Texture2D areaRunwayON;
	public GUITexture areaGalaxyButton;
	public Texture2D areaGalaxyOFF;
	public Texture2D areaGalaxyON;
	public GUITexture startGameButton;
	public GUITexture selectStonesEnd;
	public Texture2D fourStonesTex;
	public Texture2D eightStonesTex;
	public GUITexture selectGameType;
	public GUITexture selectGameTypeTips;
	public GUITexture selectPlayerTips;
	public Texture2D gameOneTex;
	public Texture2D gameTwoTex;
	public Texture2D gameThreeTex;
	public GUITexture aiButton;
	public GUITexture trainingButton;
	public Texture2D trainingOnTex;
	public GUITexture loadingGame;
	public Texture2D trainingLoadTex;
	public GUITexture selectArcadeButton;
	public Texture2D arcadeOnTex;
	public Texture2D arcadeOffTex;
	public GUITexture GameCenterButton;
	public GUITexture GameCenterLeaderboardsButton;
	public Texture2D gameCenterReportingTex;
	public Texture2D gameCenterLeaderboardTex;
	public Texture2D gameCenterAchievementTex;
	public GUITexture oMessageButton;
	public GameObject oMessageButtonObject;
	public AudioClip stonesPerEndAudio;
	public AudioClip selectGameTypeAudio;
	public AudioClip selectArcadeAudio;
	public AudioClip selectArcadeAudioOFF;
	public AudioClip selectPlayerAudio;
	public GameObject GUIgroup;
	public AnimationClip lowResMenuAnimation;
	public GameObject CurlingtonLogo;
	public GUITexture mailButton;
	public GUITexture reviewButton;
	public GUITexture viewAppsButton;
	public GUITexture messagesButton;
	public GUITexture gameInfoButton;
	public GameObject gameInfoPoster;
	/// <summary>
	/// Records whether the info poster was last sent its ON or OFF animation, so the info button
	/// alternates between the two.
	/// </summary>
	private bool gameInfoStatus;
	/// <summary>
	/// Number of teams chosen in the player menu, 0 until a choice is made. The start button
	/// refuses to start while it is 0.
	/// </summary>
	private int selectedTeamCount;
	/// <summary>
	/// False means 4 stones per end and true means 8; the stones button flips it.
	/// </summary>
	private bool stoneSelectStatus;
	/// <summary>
	/// Gates every game setup button in Update. Start sets it once the intro timing allows input.
	/// </summary>
	private bool initReady;
	private bool changeGamestatus;
	/// <summary>
	/// Mirrors GLOBAL.arcadeModus for the arcade toggle. Start overwrites it from the saved
	/// "arcade" preference.
	/// </summary>
	private bool arcadeSelectStatus = true;
	/// <summary>
	/// Device generation as text, compared against generation names in Start and in the link
	/// choices. It holds "none" until Start runs.
	/// </summary>
	private string deviceGeneration = "none";
	/// <summary>
	/// Set by doLoadLevelAsync. Once true, Update stops handling taps, and the start block cannot
	/// launch a second load.
	/// </summary>
	private bool levelLoadStart;
		
	/// <summary>
	/// Runs as a coroutine each time the menu loads. It resets match settings, lays out the GUI per
	/// device and restores preferences, then waits through the intro before enabling input.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		// Resetting every shared match flag here keeps teams, training mode and options from a
		// previous match out of the new menu.
		GLOBAL.startGame = false;
		levelLoadStart = false;
		initReady = false;
		selectedTeamCount = 0;
		GLOBAL.selectedGame = 1;
		GLOBAL.trainingModus = false;
		GLOBAL.stonesPerEnd = 4;
		GLOBAL.teamOne = false;
		GLOBAL.teamTwo = false;
		GLOBAL.teamThree = false;
		GLOBAL.teamFour = false;
		GLOBAL.teamAI = false;
		GLOBAL.extraSizeWeight = false;
		GLOBAL.safeRailGuards = false;
		GLOBAL.extraCurlEffect = false;
		GLOBAL.lockFloorHatch = false;
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		System.String deviceModel = iPhoneSettings.model;
		deviceGeneration = iPhoneSettings.generation.ToString();
		// An iPad that reports an unknown generation is treated as "iPad1Gen". That value later
		// decides which link the review and apps buttons open.
		if (((deviceModel == "iPad") && (deviceGeneration == "Unknown")))
		{
			deviceGeneration = "iPad1Gen";
		}
		// The oldest phones and iPods get a compact layout. The GUI group and loading image move
		// left, and the logo and three link buttons move to the top edge with 75x75 pixel insets.
		// Positions are viewport fractions, so 0.96 sits near the top of the screen.
		if ((((deviceGeneration == "iPodTouch1Gen") || (deviceGeneration == "iPodTouch2Gen")) || ((deviceGeneration == "iPhone") || (deviceGeneration == "iPhone3G"))))
		{
			GUIgroup.transform.localPosition = new Vector3(0.11f, GUIgroup.transform.localPosition.y, GUIgroup.transform.localPosition.z);
			loadingGame.transform.localPosition = new Vector3(0.39f, loadingGame.transform.localPosition.y, loadingGame.transform.localPosition.z);
			CurlingtonLogo.transform.localPosition = new Vector3(0.45f, CurlingtonLogo.transform.localPosition.y, CurlingtonLogo.transform.localPosition.z);
			CurlingtonLogo.transform.localPosition = new Vector3(CurlingtonLogo.transform.localPosition.x, 0.93f, CurlingtonLogo.transform.localPosition.z);
			CurlingtonLogo.guiTexture.pixelInset = new Rect(-256,-64,200,96);
			mailButton.transform.localPosition = new Vector3(0.58f, mailButton.transform.localPosition.y, mailButton.transform.localPosition.z);
			mailButton.transform.localPosition = new Vector3(mailButton.transform.localPosition.x, 0.96f, mailButton.transform.localPosition.z);
			mailButton.pixelInset = new Rect(-64,-64,75,75);
			reviewButton.transform.localPosition = new Vector3(0.72f, reviewButton.transform.localPosition.y, reviewButton.transform.localPosition.z);
			reviewButton.transform.localPosition = new Vector3(reviewButton.transform.localPosition.x, 0.96f, reviewButton.transform.localPosition.z);
			reviewButton.pixelInset = new Rect(-64,-64,75,75);
			viewAppsButton.transform.localPosition = new Vector3(0.86f, viewAppsButton.transform.localPosition.y, viewAppsButton.transform.localPosition.z);
			viewAppsButton.transform.localPosition = new Vector3(viewAppsButton.transform.localPosition.x, 0.96f, viewAppsButton.transform.localPosition.z);
			viewAppsButton.pixelInset = new Rect(-64,-64,75,75);
		}
		else
		{
			// The 3GS and third-generation iPod get exactly the same compact layout values as the
			// branch above.
			if (((deviceGeneration == "iPhone3GS") || (deviceGeneration == "iPodTouch3Gen")))
			{
				GUIgroup.transform.localPosition = new Vector3(0.11f, GUIgroup.transform.localPosition.y, GUIgroup.transform.localPosition.z);
				loadingGame.transform.localPosition = new Vector3(0.39f, loadingGame.transform.localPosition.y, loadingGame.transform.localPosition.z);
				CurlingtonLogo.transform.localPosition = new Vector3(0.45f, CurlingtonLogo.transform.localPosition.y, CurlingtonLogo.transform.localPosition.z);
				CurlingtonLogo.transform.localPosition = new Vector3(CurlingtonLogo.transform.localPosition.x, 0.93f, CurlingtonLogo.transform.localPosition.z);
				CurlingtonLogo.guiTexture.pixelInset = new Rect(-256,-64,200,96);
				mailButton.transform.localPosition = new Vector3(0.58f, mailButton.transform.localPosition.y, mailButton.transform.localPosition.z);
				mailButton.transform.localPosition = new Vector3(mailButton.transform.localPosition.x, 0.96f, mailButton.transform.localPosition.z);
				mailButton.pixelInset = new Rect(-64,-64,75,75);
				reviewButton.transform.localPosition = new Vector3(0.72f, reviewButton.transform.localPosition.y, reviewButton.transform.localPosition.z);
				reviewButton.transform.localPosition = new Vector3(reviewButton.transform.localPosition.x, 0.96f, reviewButton.transform.localPosition.z);
				reviewButton.pixelInset = new Rect(-64,-64,75,75);
				viewAppsButton.transform.localPosition = new Vector3(0.86f, viewAppsButton.transform.localPosition.y, viewAppsButton.transform.localPosition.z);
				viewAppsButton.transform.localPosition = new Vector3(viewAppsButton.transform.localPosition.x, 0.96f, viewAppsButton.transform.localPosition.z);
				viewAppsButton.pixelInset = new Rect(-64,-64,75,75);
			}
			else
			{
				// Fourth-generation devices keep the scene position of the GUI group but widen the
				// camera to a 70 degree field of view. They also use 128x128 link buttons on a row
				// at 0.9 height, enlarge the logo and move the info button to the lower right
				// corner. Any generation not matched in this chain keeps the layout set up in the
				// scene.
				if (((deviceGeneration == "iPhone4") || (deviceGeneration == "iPodTouch4Gen")))
				{
					mainCamera.camera.fieldOfView = 70;
					mailButton.transform.localPosition = new Vector3(0.68f, mailButton.transform.localPosition.y, mailButton.transform.localPosition.z);
					mailButton.transform.localPosition = new Vector3(mailButton.transform.localPosition.x, 0.9f, mailButton.transform.localPosition.z);
					mailButton.pixelInset = new Rect(-64,-64,128,128);
					reviewButton.transform.localPosition = new Vector3(0.8f, reviewButton.transform.localPosition.y, reviewButton.transform.localPosition.z);
					reviewButton.transform.localPosition = new Vector3(reviewButton.transform.localPosition.x, 0.9f, reviewButton.transform.localPosition.z);
					reviewButton.pixelInset = new Rect(-64,-64,128,128);
					viewAppsButton.transform.localPosition = new Vector3(0.92f, viewAppsButton.transform.localPosition.y, viewAppsButton.transform.localPosition.z);
					viewAppsButton.transform.localPosition = new Vector3(viewAppsButton.transform.localPosition.x, 0.9f, viewAppsButton.transform.localPosition.z);
					viewAppsButton.pixelInset = new Rect(-64,-64,128,128);
					CurlingtonLogo.transform.localPosition = new Vector3(0.33f, CurlingtonLogo.transform.localPosition.y, CurlingtonLogo.transform.localPosition.z);
					CurlingtonLogo.transform.localPosition = new Vector3(CurlingtonLogo.transform.localPosition.x, 0.86f, CurlingtonLogo.transform.localPosition.z);
					CurlingtonLogo.guiTexture.pixelInset = new Rect(-256,-64,300,150);
					gameInfoButton.transform.localPosition = new Vector3(0.99f, gameInfoButton.transform.localPosition.y, gameInfoButton.transform.localPosition.z);
					gameInfoButton.transform.localPosition = new Vector3(gameInfoButton.transform.localPosition.x, 0.11f, gameInfoButton.transform.localPosition.z);
				}
				else
				{
					if ((deviceGeneration == "iPad1Gen"))
					{
					}
				}
			}
		}
		// This runs after the device layout, so with AdMob the review and mail buttons' x
		// positions replace those set above. Both message buttons are switched off in this mode.
		if (AdMob)
		{
			GLOBAL.AdMobEnabled = true;
			oMessageButton.enabled = false;
			messagesButton.enabled = false;
			reviewButton.transform.localPosition = new Vector3(0.07f, reviewButton.transform.localPosition.y, reviewButton.transform.localPosition.z);
			mailButton.transform.localPosition = new Vector3(0.18f, mailButton.transform.localPosition.y, mailButton.transform.localPosition.z);
		}
		if (AdMob == false)
		{
			GLOBAL.AdMobEnabled = false;
		}
		// PlayerPrefs returns 0 or an empty string for missing keys, so a fresh install gets
		// animations on, medium AI and arcade mode on.
		System.Int32 animationsOnOff = PlayerPrefs.GetInt("animations");
		System.String aiLevel = PlayerPrefs.GetString("AI");
		// A stored 1 means animations were switched off.
		if ((animationsOnOff == 1))
		{
			GLOBAL.animations = false;
		}
		else
		{
			GLOBAL.animations = true;
		}
		// Any value other than "easy", including an empty one, selects medium.
		if ((aiLevel == "easy"))
		{
			GLOBAL.easyAI = true;
			GLOBAL.mediumAI = false;
		}
		else
		{
			GLOBAL.easyAI = false;
			GLOBAL.mediumAI = true;
		}
		System.Int32 arcadeOnOff = PlayerPrefs.GetInt("arcade");
		// The arcade key is inverted: 0 means on, matching what the arcade button writes.
		if ((arcadeOnOff == 0))
		{
			GLOBAL.arcadeModus = true;
			selectArcadeButton.texture = arcadeOnTex;
			arcadeSelectStatus = true;
		}
		else
		{
			GLOBAL.arcadeModus = false;
			selectArcadeButton.texture = arcadeOffTex;
			arcadeSelectStatus = false;
		}
		// A launch counter, stored as a float and raised by one each time this menu starts. A
		// missing key reads as 0, so the first start gives 1.
		System.Single GAMESTARTS = (PlayerPrefs.GetFloat("GameStarts") + 1);
		PlayerPrefs.SetFloat("GameStarts", GAMESTARTS);
		print(PlayerPrefs.GetFloat("GameStarts"));
		// The view finder stays hidden until the intro timing below shows it.
		viewFinder.SetActiveRecursively(false);
		// On the first start, the tutorial flag is stored and input is enabled at once. The sound
		// then waits 2 s and the view finder another 4.8 s, 6.8 s in total. Later starts show the
		// view finder immediately and enable input together with the sound after 0.8 s.
		if ((GAMESTARTS == 1))
		{
			PlayerPrefs.SetFloat("Tutorial", 1);
			GLOBAL.teamOne = false;
			GLOBAL.teamTwo = false;
			GLOBAL.teamThree = false;
			GLOBAL.teamFour = false;
			initReady = true;
			yield return new WaitForSeconds(2.0f);
			audio.Play();
			yield return new WaitForSeconds(4.8f);
			viewFinder.SetActiveRecursively(true);
			selectAreaButton.texture = areaOnTex;
		}
		else
		{
			viewFinder.SetActiveRecursively(true);
			selectAreaButton.texture = areaOnTex;
			GLOBAL.teamOne = false;
			GLOBAL.teamTwo = false;
			GLOBAL.teamThree = false;
			GLOBAL.teamFour = false;
			yield return new WaitForSeconds(0.8f);
			audio.Play();
			initReady = true;
		}
		yield return null;
	}
	
	/// <summary>
	/// Puts the hangar, gadget lab, galaxy and runway buttons back on their OFF textures.
	/// </summary>
	public virtual void ResetAreaButtons ()
	{
		areaHangarButton.texture = areaHangarOFF;
		areaGadgetLabButton.texture = areaGadgetLabOFF;
		areaGalaxyButton.texture = areaGalaxyOFF;
		areaRunwayButton.texture = areaRunwayOFF;
	}
	
	/// <summary>
	/// Runs every frame in one of two modes chosen by levelLoadStart. Before a load it eases the
	/// camera to the menu pose and handles taps; during a load it only moves the camera toward the
	/// load target.
	/// </summary>
	public virtual void Update ()
	{
		UnityEngine.Vector3 target = default(UnityEngine.Vector3);
		// The camera flies toward the chosen area once doLoadLevelAsync has set levelLoadStart.
		if ((levelLoadStart == true))
		{
			// smooth returns to 2 every frame, and game 1 then lowers it to 0.7 for a slower
			// approach to the second hangar target. Games 2 and 3 head for the runway and aircraft
			// targets at rate 2.
			smooth = 2;
			if ((GLOBAL.selectedGame == 1))
			{
				target = hangarTarget2.transform.position;
				smooth = 0.7f;
			}
			if ((GLOBAL.selectedGame == 2))
			{
				target = runwayTarget.transform.position;
			}
			if ((GLOBAL.selectedGame == 3))
			{
				target = aircraftTarget.transform.position;
			}
			// Lerp by deltaTime * smooth moves a fixed fraction of the remaining distance each
			// frame, so the camera slows as it nears the target. At 0.7 and 60 fps that is about
			// 1.2% per frame.
			mainCamera.transform.position = UnityEngine.Vector3.Lerp(mainCamera.transform.position, target, (UnityEngine.Time.deltaTime * smooth));
		}
		Quaternion newRotation = default(Quaternion);
		Vector3 cameraStartPos = default(Vector3);
		// While GLOBAL.startGame is false, the camera eases toward a 25 degree downward tilt at
		// (-6, 15, -74), returning it to the menu pose from wherever it was left.
		if ((levelLoadStart == false))
		{
			if ((GLOBAL.startGame == false))
			{
				newRotation = UnityEngine.Quaternion.Euler(25,0,0);
				cameraStartPos = new UnityEngine.Vector3(-6,15,-74);
			}
			mainCamera.transform.rotation = UnityEngine.Quaternion.Slerp(mainCamera.transform.rotation, newRotation, (UnityEngine.Time.deltaTime * smooth));
			mainCamera.transform.position = UnityEngine.Vector3.Lerp(mainCamera.transform.position, cameraStartPos, (UnityEngine.Time.deltaTime * smooth));
			{
				// Every touch that ends this frame runs the whole tap handling once, at its own
				// position.
				int fingerCount = 0; for (; (fingerCount < UnityEngine.Input.touchCount); fingerCount++)
				{
					// Only the Ended phase counts, so a button fires when the finger lifts, once
					// per touch.
					if ((UnityEngine.Input.GetTouch(fingerCount).phase == UnityEngine.TouchPhase.Ended))
					{
						var touch = UnityEngine.Input.GetTouch(fingerCount);
						var tapPosition = touch.position;
						// Game setup buttons are ignored until Start has set initReady. The
						// message, mail, review, apps and info buttons after this block respond at
						// any time.
						if ((initReady == true))
						{
							// Each button is tested in its own if, so one tap over overlapping
							// buttons triggers each of them. The arcade toggle writes 0 for on and
							// 1 for off, the same inversion Start reads back.
							if (((selectArcadeButton.enabled == true) && selectArcadeButton.HitTest(tapPosition, mainCamera.camera)))
							{
								GLOBAL.startGame = false;
								if (!arcadeSelectStatus)
								{
									GUIgroup.audio.clip = selectArcadeAudio;
									GUIgroup.audio.Play();
									GLOBAL.arcadeModus = true;
									selectArcadeButton.texture = arcadeOnTex;
									arcadeSelectStatus = true;
									PlayerPrefs.SetInt("arcade", 0);
								}
								else
								{
									GLOBAL.arcadeModus = false;
									GUIgroup.audio.clip = selectArcadeAudioOFF;
									GUIgroup.audio.Play();
									selectArcadeButton.texture = arcadeOffTex;
									arcadeSelectStatus = false;
									PlayerPrefs.SetInt("arcade", 1);
								}
							}
							// Opening the player menu hides the alert bubble and, once a count
							// exists, the count badge. Closing it shows the badge again but hides
							// the bubble only when it holds the players prompt, so an area prompt
							// stays visible.
							if (((playersButton.enabled == true) && playersButton.HitTest(tapPosition, mainCamera.camera)))
							{
								GLOBAL.startGame = false;
								if (!playerSelectStatus)
								{
									viewFinder.audio.Play();
									selectPlayerMenu.SetActiveRecursively(true);
									playerSelectStatus = true;
									playersButton.texture = playersON;
									alertBubble.SetActiveRecursively(false);
									if ((selectedTeamCount != 0))
									{
										playersBadge.SetActiveRecursively(false);
									}
								}
								else
								{
									viewFinder.audio.Play();
									selectPlayerMenu.SetActiveRecursively(false);
									playerSelectStatus = false;
									playersButton.texture = playersOFF;
									if ((alertBubbleText.guiText.text == "SELECT\nPLAYERS"))
									{
										alertBubble.SetActiveRecursively(false);
									}
									if ((selectedTeamCount != 0))
									{
										playersBadge.SetActiveRecursively(true);
									}
								}
							}
							// The four count buttons work only while the menu is open. Each one
							// sets the first N team flags, stores N, closes the menu and shows the
							// matching badge; only the one-player choice sets GLOBAL.teamAI.
							if ((OnePlayer.HitTest(tapPosition, mainCamera.camera) && (playerSelectStatus == true)))
							{
								GLOBAL.teamOne = true;
								GLOBAL.teamTwo = false;
								GLOBAL.teamThree = false;
								GLOBAL.teamFour = false;
								GLOBAL.teamAI = true;
								selectedTeamCount = 1;
								viewFinder.audio.Play();
								selectPlayerMenu.SetActiveRecursively(false);
								alertBubble.SetActiveRecursively(false);
								playerSelectStatus = false;
								playersButton.texture = playersOFF;
								playersBadge.guiTexture.texture = oneBadge;
								playersBadge.SetActiveRecursively(true);
							}
							if ((TwoPlayer.HitTest(tapPosition, mainCamera.camera) && (playerSelectStatus == true)))
							{
								GLOBAL.teamOne = true;
								GLOBAL.teamTwo = true;
								GLOBAL.teamThree = false;
								GLOBAL.teamFour = false;
								GLOBAL.teamAI = false;
								selectedTeamCount = 2;
								viewFinder.audio.Play();
								selectPlayerMenu.SetActiveRecursively(false);
								alertBubble.SetActiveRecursively(false);
								playerSelectStatus = false;
								playersButton.texture = playersOFF;
								playersBadge.guiTexture.texture = twoBadge;
								playersBadge.SetActiveRecursively(true);
							}
							if ((ThreePlayer.HitTest(tapPosition, mainCamera.camera) && (playerSelectStatus == true)))
							{
								GLOBAL.teamOne = true;
								GLOBAL.teamTwo = true;
								GLOBAL.teamThree = true;
								GLOBAL.teamFour = false;
								GLOBAL.teamAI = false;
								selectedTeamCount = 3;
								viewFinder.audio.Play();
								selectPlayerMenu.SetActiveRecursively(false);
								alertBubble.SetActiveRecursively(false);
								playerSelectStatus = false;
								playersButton.texture = playersOFF;
								playersBadge.guiTexture.texture = threeBadge;
								playersBadge.SetActiveRecursively(true);
							}
							if ((FourPlayer.HitTest(tapPosition, mainCamera.camera) && (playerSelectStatus == true)))
							{
								GLOBAL.teamOne = true;
								GLOBAL.teamTwo = true;
								GLOBAL.teamThree = true;
								GLOBAL.teamFour = true;
								GLOBAL.teamAI = false;
								selectedTeamCount = 4;
								viewFinder.audio.Play();
								selectPlayerMenu.SetActiveRecursively(false);
								alertBubble.SetActiveRecursively(false);
								playerSelectStatus = false;
								playersButton.texture = playersOFF;
								playersBadge.guiTexture.texture = fourBadge;
								playersBadge.SetActiveRecursively(true);
							}
							// Toggles stones per end between 4 and 8, with the button texture and
							// stoneSelectStatus following.
							if (((selectStonesEnd.enabled == true) && selectStonesEnd.HitTest(tapPosition, mainCamera.camera)))
							{
								GLOBAL.startGame = false;
								if (!stoneSelectStatus)
								{
									GUIgroup.audio.clip = stonesPerEndAudio;
									GUIgroup.audio.Play();
									GLOBAL.stonesPerEnd = 8;
									selectStonesEnd.texture = eightStonesTex;
									stoneSelectStatus = true;
								}
								else
								{
									GLOBAL.stonesPerEnd = 4;
									GUIgroup.audio.clip = stonesPerEndAudio;
									GUIgroup.audio.Play();
									selectStonesEnd.texture = fourStonesTex;
									stoneSelectStatus = false;
								}
							}
							// Start is refused in two cases. With selectedGame 8 and the player
							// menu closed, it shows a select-area alert and the view finder. With
							// no team count, it opens the player menu with a select-players alert.
							// Otherwise startGame is set, and the block after the touch loop
							// starts the load in the same frame.
							if (((startGameButton.enabled == true) && startGameButton.HitTest(tapPosition, mainCamera.camera)))
							{
								if (((GLOBAL.selectedGame == 8) && (playerSelectStatus == false)))
								{
									print("Choose an Area!");
									alertBubble.transform.position = new UnityEngine.Vector3(0.6f,0.66f,300);
									alertBubbleText.guiText.text = "SELECT\nAN AREA";
									alertBubble.SetActiveRecursively(true);
									alertBubble.animation.Play();
									viewFinder.audio.Play();
									viewFinder.SetActiveRecursively(true);
									selectAreaButton.texture = areaOnTex;
								}
								else
								{
									if ((selectedTeamCount == 0))
									{
										print("Select a Player!");
										alertBubbleText.guiText.text = "SELECT\nPLAYERS";
										selectPlayerMenu.SetActiveRecursively(true);
										playerSelectStatus = true;
										playersButton.texture = playersON;
										alertBubble.SetActiveRecursively(true);
										alertBubble.animation.Play();
										viewFinder.audio.Play();
									}
									else
									{
										if ((selectedTeamCount == 1))
										{
											// Sets the AI flag again for a single team, so it
											// holds even if it was cleared after the one-player
											// choice.
											GLOBAL.teamAI = true;
										}
										GLOBAL.startGame = true;
									}
								}
							}
							// Training skips the player check. After the same area check as start,
							// it forces one team without AI, sets trainingModus, swaps in the
							// training loading image and starts the game.
							if (((trainingButton.enabled == true) && trainingButton.HitTest(tapPosition, mainCamera.camera)))
							{
								if (((GLOBAL.selectedGame == 8) && (playerSelectStatus == false)))
								{
									print("Choose an Area!");
									alertBubble.transform.position = new UnityEngine.Vector3(0.6f,0.66f,300);
									alertBubbleText.guiText.text = "SELECT\nAN AREA";
									alertBubble.SetActiveRecursively(true);
									alertBubble.animation.Play();
									viewFinder.audio.Play();
									viewFinder.SetActiveRecursively(true);
									selectAreaButton.texture = areaOnTex;
								}
								else
								{
									GLOBAL.teamOne = true;
									GLOBAL.teamTwo = false;
									GLOBAL.teamThree = false;
									GLOBAL.teamFour = false;
									GLOBAL.teamAI = false;
									selectedTeamCount = 1;
									GLOBAL.trainingModus = true;
									loadingGame.guiTexture.texture = trainingLoadTex;
									trainingButton.guiTexture.texture = trainingOnTex;
									GLOBAL.startGame = true;
								}
							}
						}
						// Works only once: after showing the message object the button disables
						// itself, and nothing in this menu turns it back on.
						if ((messagesButton.HitTest(tapPosition, mainCamera.camera) && (messagesButton.enabled == true)))
						{
							oMessageButtonObject.animation.Play();
							oMessageButtonObject.SetActiveRecursively(true);
							messagesButton.enabled = false;
						}
						// The subject line of the mail link depends on AdMob.
						if ((mailButton.HitTest(tapPosition, mainCamera.camera) && (mailButton.enabled == true)))
						{
							if (AdMob)
							{
								Application.OpenURL("mailto:support@studio.example?subject=Feedback%20on%20Curlington%20HD%20FREE%20v1.2.1");
							}
							else
							{
								Application.OpenURL("mailto:support@studio.example?subject=Feedback%20on%20Curlington%20HD%20v1.2.1");
							}
						}
						// Records the press in PlayerPrefs, then picks one of several store page
						// links. The choice depends on GLOBAL.iAdEnabled, on whether the device is
						// "iPad1Gen" and, for that device without iAd, on AdMob.
						if ((reviewButton.HitTest(tapPosition, mainCamera.camera) && (reviewButton.enabled == true)))
						{
							PlayerPrefs.SetFloat("ReviewButtonPressen", 1);
							if ((GLOBAL.iAdEnabled == false))
							{
								if ((deviceGeneration == "iPad1Gen"))
								{
									if (AdMob)
									{
										Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_1&mt=8");
									}
									else
									{
										Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_2&mt=8");
									}
								}
								else
								{
									Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_3&mt=8");
								}
							}
							else
							{
								if ((deviceGeneration == "iPad1Gen"))
								{
									Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_1&mt=8");
								}
								else
								{
									Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_4&mt=8");
								}
							}
						}
						// Picks a store page link the same way as the review button, but by
						// iAdEnabled and device only.
						if ((viewAppsButton.HitTest(tapPosition, mainCamera.camera) && (viewAppsButton.enabled == true)))
						{
							if ((GLOBAL.iAdEnabled == false))
							{
								if ((deviceGeneration == "iPad1Gen"))
								{
									Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_5&mt=8");
								}
								else
								{
									Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_4&mt=8");
								}
							}
							else
							{
								if ((deviceGeneration == "iPad1Gen"))
								{
									Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_2&mt=8");
								}
								else
								{
									Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APPSTORE_ID_3&mt=8");
								}
							}
						}
						// This button has no enabled check. Each tap alternates the poster between
						// its ON and OFF animations, played by clip name.
						if (gameInfoButton.HitTest(tapPosition, mainCamera.camera))
						{
							if (!gameInfoStatus)
							{
								gameInfoPoster.animation.Play("gameInfoON");
								gameInfoStatus = true;
							}
							else
							{
								gameInfoPoster.animation.Play("gameInfoOFF");
								gameInfoStatus = false;
							}
						}
					}
				}
			}
			// A half-transparent loading image appears once startGame is set. The load starts only
			// for game 1 and only while no load is running. A started coroutine runs up to its
			// first yield at once, so levelLoadStart is already true before Update returns and
			// later frames cannot start a second load.
			if ((GLOBAL.startGame == true))
			{
				loadingGame.enabled = true;
				UnityEngine.Color loadingColor = loadingGame.guiTexture.color;
				loadingColor.a = 0.5f;
				loadingGame.guiTexture.color = loadingColor;
				if (((GLOBAL.selectedGame == 1) && (levelLoadStart == false)))
				{
					StartCoroutine_Auto(doLoadLevelAsync("PlayStandard"));
				}
			}
		}
	}
	
	/// <summary>
	/// Hides the view finder and sets levelLoadStart before asking Unity to load the named scene in
	/// the background. Yielding the AsyncOperation resumes the coroutine when loading completes.
	/// The menu keeps running meanwhile, which lets Update move the camera during the load.
	/// </summary>
	public virtual IEnumerator doLoadLevelAsync (string param)
	{
		viewFinder.SetActiveRecursively(false);
		levelLoadStart = true;
		AsyncOperation async = Application.LoadLevelAsync(param);
		yield return async;
	}

	public virtual void Main ()
	{
	}
	
}
