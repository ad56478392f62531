/*
 * Runs the in-game menu overlay. Each frame, Update hit-tests the first touch as it ends against
 * GUITexture buttons. These toggle the pause, stats, settings, instructions, rules and end-game
 * panels, plus settings toggles for snow, animations and AI level. Panel state lives in paired
 * bool flags and button textures, and CloseAll hides every panel before another opens, so only one
 * stays shown. PauseGameForMenu and UnPauseGameForMenu stop and resume time, audio and the AdMob
 * banner, and publish the pause state through GLOBAL. Start restores saved settings from
 * PlayerPrefs, Update writes them back on each toggle, and OnEnable refreshes the stats texts each
 * time the menu appears.
 */
using UnityEngine;

[System.Serializable]
public class inGameMenu : MonoBehaviour {
	public GameObject mainCamera;
	/// <summary>
	/// Whole menu object; CloseAll("main") deactivates it, which stops this script's Update until
	/// it is activated again and OnEnable runs.
	/// </summary>
	public GameObject menu;
	public GUITexture helpButton;												 	 
	public Texture2D helpButtonOFF;
	
	public GUITexture pauseButton;													    
	public Texture2D pauseButtonOFF;
	public Texture2D pauseButtonON;
	public GUIText pauseMessage;
	public GUITexture pauseBack;
	/// <summary>
	/// True while the pause button holds the pause; pausing this way leaves menuPaused false, which
	/// the gate in Update uses to ignore the panel buttons until play resumes.
	/// </summary>
	bool pauseStatus=false;
	/// <summary>
	/// touchAdjust1 feeds only the help button hit test and touchAdjust every other button; both
	/// are built the same way from touch 0.
	/// </summary>
	Vector2 touchAdjust, touchAdjust1; 
	/// <summary>
	/// Compared in Update against three model names; for those the touch x is moved left by 256
	/// before any hit test.
	/// </summary>
	string deviceGeneration="";
	
	
	public GUITexture statsButton;													    	 
	public Texture2D statsButtonOFF;
	public Texture2D statsButtonON;
	bool statsStatus=false;
	
	public GameObject settingsMenu;													   
	public GUITexture settingsButton;
	public Texture2D settingsButtonOFF;
	public Texture2D settingsButtonON;
	bool settingsStatus=false;
	
	public GameObject instructions;														
	public GUITexture instructionsButton;
	public Texture2D instructionsButtonOFF;
	public Texture2D instructionsButtonON;
	bool instructionsStatus=false;
	
	public GameObject rules;															   
	public GUITexture rulesButton;
	public Texture2D rulesButtonOFF;
	public Texture2D rulesButtonON;
	bool rulesStatus=false;
	
	public GUITexture endButton;													    
	public Texture2D endButtonOFF;
	public Texture2D endButtonON;
	public Texture2D endButtonLoading;
	/// <summary>
	/// Set by the first tap on the end button; a second tap while it is set ends the game.
	/// </summary>
	bool endStatus=false;
	
	AudioListener audioListener;														
	/// <summary>
	/// True only while a panel opened through PauseGameForMenu holds the pause; it keeps the panel
	/// buttons working while GLOBAL.gamePaused is true.
	/// </summary>
	bool menuPaused=false;
	/// <summary>
	/// Tracks whether the banner is taken to be shown. PauseGameForMenu clears it when destroying
	/// the banner, and the pause-button unpause and CloseAll("main") recreate the banner only when
	/// it is false.
	/// </summary>
	bool AdMobBanner=true;
	
	public GameObject SNOW;
	public GUITexture snowfallButton;
	public Texture2D snowfallButtonOFF;
	public Texture2D snowfallButtonON;
	/// <summary>
	/// Starts true; Start overwrites it from PlayerPrefs only when GLOBAL.RUNWAY is true.
	/// </summary>
	bool snowfallStatus=true;
	
	public GUITexture animationButton;
	public Texture2D animationButtonOFF;
	public Texture2D animationButtonON;
	bool animationStatus;
	
	public GUITexture easyAIButton;
	public Texture2D easyAIButtonOFF;
	public Texture2D easyAIButtonON;
	bool easyAIStatus;
	
	public GUITexture mediumAIButton;
	public Texture2D mediumAIButtonOFF;
	public Texture2D mediumAIButtonON;
	/// <summary>
	/// Start and every toggle in Update keep the easy and medium flags opposite, so exactly one AI
	/// level is on.
	/// </summary>
	bool mediumAIStatus=true;
	
	public GameObject statsMain;
	public GUITexture gameAchievements;
	
	public GUIText totalGamesPlayed;							
	public GUIText totalStonesPlayed;
	public GUIText totalButtonLandings;
	public GUIText currentGameTime;
	public GUIText currentStonesPlayed;
	
	public GUIText buttonsT1;									
	public GUIText buttonsT2;
	public GUIText buttonsT3;
	public GUIText buttonsT4;
	
	public GUIText bitersT1;											
	public GUIText bitersT2;
	public GUIText bitersT3;
	public GUIText bitersT4;
	
	public GUIText takeoutsT1;											
	public GUIText takeoutsT2;
	public GUIText takeoutsT3;
	public GUIText takeoutsT4;
	
	public GUIText faultsT1;										  
	public GUIText faultsT2;
	public GUIText faultsT3;
	public GUIText faultsT4;
	
	/// <summary>
	/// Copies saved lifetime totals from PlayerPrefs and the current game's per-team counters from
	/// GLOBAL into the stats texts. Called only from OnEnable, so the figures are a snapshot taken
	/// when the menu was shown.
	/// </summary>
	public virtual void SetStats () {
		totalGamesPlayed.text = PlayerPrefs.GetFloat("totalGamesPlayed").ToString();
		totalStonesPlayed.text = PlayerPrefs.GetFloat("totalStonesPlayed").ToString();
		totalButtonLandings.text = PlayerPrefs.GetFloat("totalButtonLandings").ToString();
		// Minutes since the level loaded, rounded to a whole number: 216 seconds gives 3.6, shown
		// as 4. Under half a minute rounds to zero, which the "#" format prints as nothing.
		currentGameTime.text = (Time.timeSinceLevelLoad/60).ToString("#");
		currentStonesPlayed.text = GLOBAL.currentStonesPlayed.ToString();
		
		buttonsT1.text = GLOBAL.buttonsT1.ToString();
		buttonsT2.text = GLOBAL.buttonsT2.ToString();
		buttonsT3.text = GLOBAL.buttonsT3.ToString();
		buttonsT4.text = GLOBAL.buttonsT4.ToString();
		
		bitersT1.text = GLOBAL.bitersT1.ToString();
		bitersT2.text = GLOBAL.bitersT2.ToString();
		bitersT3.text = GLOBAL.bitersT3.ToString();
		bitersT4.text = GLOBAL.bitersT4.ToString();
		
		takeoutsT1.text = GLOBAL.takeoutsT1.ToString();
		takeoutsT2.text = GLOBAL.takeoutsT2.ToString();
		takeoutsT3.text = GLOBAL.takeoutsT3.ToString();
		takeoutsT4.text = GLOBAL.takeoutsT4.ToString();
		
		faultsT1.text = GLOBAL.faultsT1.ToString();
		faultsT2.text = GLOBAL.faultsT2.ToString();
		faultsT3.text = GLOBAL.faultsT3.ToString();
		faultsT4.text = GLOBAL.faultsT4.ToString();
	}
	
	public virtual void Start() {
		// GetInt returns 0 for a missing key, and only 1 means off, so snowfall and animations
		// start on until the player turns them off; Update writes 1 for off and 2 for on.
		var snowFall=PlayerPrefs.GetInt("snowfall");
		var animation=PlayerPrefs.GetInt("animations");
		// Any saved value other than "easy", a missing key included, selects medium.
		var aiLEVEL=PlayerPrefs.GetString("AI");
		
		if(iPhoneSettings.model == "iPad") 
			deviceGeneration = iPhoneSettings.generation.ToString();
		if(iPhoneSettings.model == "iPad" && deviceGeneration == "Unknown")
			deviceGeneration = "iPad1Gen";
		
		deviceGeneration = "iPad1Gen";	 // testing only, this runs only on the device after being compiled already
		
		// Snow is read and applied only where GLOBAL.RUNWAY is set; elsewhere SNOW is left as it
		// is and snowfallStatus keeps its default.
		if(GLOBAL.RUNWAY == true){         // snow fall
			if(snowFall==1){
				snowfallButton.texture=snowfallButtonOFF;
				snowfallStatus=false;
				SNOW.SetActiveRecursively(false);
			}else{
				snowfallButton.texture=snowfallButtonON;
				snowfallStatus=true;
				SNOW.SetActiveRecursively(true);
			}
		}
		
		if(animation==1){
			animationButton.texture=animationButtonOFF;
			animationStatus=false;
			GLOBAL.animations=false;
			// With animations off, stage rigidbodies are made kinematic; when animations are on,
			// Start leaves the rigidbodies as they are.
			SetRigidbodyKinematic(0);
		}else{
			animationButton.texture=animationButtonON;
			animationStatus=true;
			GLOBAL.animations=true;
		}
		
		if(aiLEVEL=="easy"){
			easyAIButton.texture=easyAIButtonON;
			easyAIStatus=true;
			GLOBAL.easyAI=true;
			
			mediumAIButton.texture=mediumAIButtonOFF;
			mediumAIStatus=false;
			GLOBAL.mediumAI=false;
		}else{
			easyAIButton.texture=easyAIButtonOFF;
			easyAIStatus=false;
			GLOBAL.easyAI=false;
			
			mediumAIButton.texture=mediumAIButtonON;
			mediumAIStatus=true;
			GLOBAL.mediumAI=true;
		}
	}
	
	/// <summary>
	/// Each activation starts with both panels hidden and fresh stats texts; button textures and
	/// status flags are not reset here.
	/// </summary>
	public virtual void OnEnable () {
		statsMain.SetActiveRecursively(false);
		settingsMenu.SetActiveRecursively(false);
		SetStats();
	}
	
	public virtual void Update() {
		if(Input.touchCount > 0 ){
			if( Input.GetTouch(0).phase==TouchPhase.Ended){           
				var touch = Input.GetTouch(0);															
				if(deviceGeneration == "iPad1Gen" || deviceGeneration=="iPhone4" || deviceGeneration=="iPodTouch4Gen"){								
					touchAdjust1 = new Vector2(touch.position.x-256, touch.position.y);						
				}else{
					touchAdjust1 = touch.position;														
				}
				// The help button closes the whole menu, unpausing as well. It acts on touch end,
				// as the gameplay help button that opens the menu does: the menu first runs the frame
				// after the tap that opens it, and on the tap that closes it the gameplay script
				// still finds it open.
				if(helpButton.HitTest(touchAdjust1, mainCamera.camera))											
					CloseAll("main");																
			}
		}
		if(Input.touchCount > 0 ){
			// Every other button acts on touch end as well.
			if( Input.GetTouch(0).phase==TouchPhase.Ended){												// just for testing on ipad on the device which is in landscape and has a new touch positioning
				var touch = Input.GetTouch(0);															
				if(deviceGeneration == "iPad1Gen" || deviceGeneration=="iPhone4" || deviceGeneration=="iPodTouch4Gen"){								
					touchAdjust = new Vector2(touch.position.x-256, touch.position.y);						
				}else{
					touchAdjust = touch.position;														
				}
				// The pause toggle is checked before the gate below, so it works in any pause
				// state. Pausing here leaves menuPaused false, so the gate then blocks every panel
				// button until pause is tapped again.
				if(pauseButton.HitTest(touchAdjust, mainCamera.camera)) {
					if(!pauseStatus){
						// Hides any open panel without unpausing; clearing menuPaused next turns a
						// panel's pause into a pause-button pause.
						CloseAll("std");
						menuPaused=false;
						pauseButton.texture=pauseButtonON;
						pauseStatus=true;
						audioListener = mainCamera.GetComponent(typeof(AudioListener)) as AudioListener;
						AudioListener.pause = true;
						Time.timeScale = 0;
						GLOBAL.gamePaused=true;
						pauseMessage.enabled = true;
						pauseBack.enabled = true;
					}else{
						// Recreates the banner only if a menu pause destroyed it and ads are
						// enabled.
						if(AdMobBanner==false && GLOBAL.AdMobEnabled==true){
							AdMobBanner=true;
							AdMobBinding.createBanner(AdMobBannerType.Banner,266,660);
						}
								
						pauseButton.texture=pauseButtonOFF;
						pauseStatus=false;
						audioListener = mainCamera.GetComponent(typeof(AudioListener)) as AudioListener;
						AudioListener.pause = false;
						// Resuming records the current frame in GLOBAL.lastFrameCount before time
						// scale returns to 1; CloseAll and UnPauseGameForMenu do the same.
						GLOBAL.lastFrameCount = Time.frameCount;
						Time.timeScale = 1;
						GLOBAL.gamePaused=false;
						pauseMessage.enabled = false;
						pauseBack.enabled = false;
					}		
				}
							
					if(GLOBAL.gamePaused==false || menuPaused==true){                 // if escape to main menu we cant call this to unpause						
						// Stats, instructions and rules pause the game while shown and resume it
						// when their own button closes them.
						if(statsButton.HitTest(touchAdjust, mainCamera.camera)) {
							if(!statsStatus){
								CloseAll("std");
								statsButton.texture=statsButtonON;
								statsStatus=true;
								statsMain.SetActiveRecursively(true);
								PauseGameForMenu();
							}else{
								statsButton.texture=statsButtonOFF;
								statsStatus=false;
								statsMain.SetActiveRecursively(false);
								UnPauseGameForMenu();
							}	
						}	
						if(settingsButton.HitTest(touchAdjust, mainCamera.camera)) {
							if(!settingsStatus){
								CloseAll("std");
								// Settings stays open with the game running: UnPauseGameForMenu
								// resumes play and, when ads are enabled, recreates the banner.
								UnPauseGameForMenu();
								settingsButton.texture=settingsButtonON;
								settingsStatus=true;
								settingsMenu.SetActiveRecursively(true);
							}else{
								settingsButton.texture=settingsButtonOFF;
								settingsStatus=false;		
								settingsMenu.SetActiveRecursively(false);
							}
						}
						if(instructionsButton.HitTest(touchAdjust, mainCamera.camera)) {							  
							if(!instructionsStatus){
								CloseAll("std");
								instructionsButton.texture=instructionsButtonON;
								instructionsStatus=true;
								instructions.guiTexture.enabled = true;
								PauseGameForMenu();
							}else{
								instructionsButton.texture=instructionsButtonOFF;
								instructionsStatus=false;		
								instructions.guiTexture.enabled = false;
								UnPauseGameForMenu();
							}
						}
						if(rulesButton.HitTest(touchAdjust, mainCamera.camera)) {
							if(!rulesStatus){
								CloseAll("std");
								rulesButton.texture=rulesButtonON;
								rulesStatus=true;
								rules.guiTexture.enabled = true;
								PauseGameForMenu();
							}else{
								rulesButton.texture=rulesButtonOFF;
								rulesStatus=false;		
								rules.guiTexture.enabled = false;
								UnPauseGameForMenu();
							}		
						}	
						if(endButton.HitTest(touchAdjust, mainCamera.camera)) {
							// The first tap only arms the end button; the second shows the loading
							// texture, banks the played time and loads Airbase.
							if(!endStatus){
								CloseAll("std");
								UnPauseGameForMenu();
								endButton.texture=endButtonON;
								endStatus=true;
							}else{
								endButton.texture=endButtonLoading;
								
								// to calc lost time while they have the menu open and stones are excluded
								var endTime = Time.timeSinceLevelLoad/60;
								// Adds this game's minutes to the saved total: 300 seconds since
								// level load adds 5 to totalGameTimePlayed.
								var endTimeTotal = PlayerPrefs.GetFloat("totalGameTimePlayed") + endTime;
								PlayerPrefs.SetFloat("totalGameTimePlayed", endTimeTotal);
								
								Application.LoadLevelAsync("Airbase");
							}	
						}
						// The snow, animation and AI toggles respond only while the settings panel
						// is active.
						if(settingsMenu.active==true){
							if(GLOBAL.RUNWAY == true){
								if(snowfallButton.HitTest(touchAdjust, mainCamera.camera)) {							   
									if(!snowfallStatus){
										snowfallButton.texture=snowfallButtonON;
										snowfallStatus=true;
										SNOW.SetActiveRecursively(true);
										PlayerPrefs.SetInt("snowfall", 2);  // on
									}else{
										snowfallButton.texture=snowfallButtonOFF;
										snowfallStatus=false;
										SNOW.SetActiveRecursively(false);
										PlayerPrefs.SetInt("snowfall", 1);  // off
									}
								}
							}
							// Turning animations on writes 2 and releases stage rigidbodies from
							// kinematic; turning them off writes 1 and makes the rigidbodies
							// kinematic.
							if(animationButton.HitTest(touchAdjust, mainCamera.camera)) {							   
								if(!animationStatus){								
									animationButton.texture=animationButtonON;
									animationStatus=true;
									GLOBAL.animations=true;
									
									PlayerPrefs.SetInt("animations", 2);  // on
									SetRigidbodyKinematic(1);
								}else{
									animationButton.texture=animationButtonOFF;
									animationStatus=false;
									GLOBAL.animations=false;
									
									PlayerPrefs.SetInt("animations", 1);  // off
									SetRigidbodyKinematic(0);
								}
							}
							// A tap on the easy button flips both AI levels whatever their state,
							// so tapping a lit easy button switches to medium; the medium button
							// below mirrors this.
							if(easyAIButton.HitTest(touchAdjust, mainCamera.camera)) {							   
								if(!easyAIStatus){
									easyAIButton.texture=easyAIButtonON;
									easyAIStatus=true;
									GLOBAL.easyAI=true;
									PlayerPrefs.SetString("AI", "easy");
									
									mediumAIButton.texture=mediumAIButtonOFF;
									mediumAIStatus=false;
									GLOBAL.mediumAI=false;
								}else{
									easyAIButton.texture=easyAIButtonOFF;
									easyAIStatus=false;
									GLOBAL.easyAI=false;
									
									mediumAIButton.texture=mediumAIButtonON;
									mediumAIStatus=true;
									GLOBAL.mediumAI=true;
									PlayerPrefs.SetString("AI", "medium");
									
								}
							}
							
							if(mediumAIButton.HitTest(touchAdjust, mainCamera.camera)) {							   
								if(!mediumAIStatus){
									mediumAIButton.texture=mediumAIButtonON;
									mediumAIStatus=true;
									GLOBAL.mediumAI=true;
									PlayerPrefs.SetString("AI", "medium");
									
									easyAIButton.texture=easyAIButtonOFF;
									easyAIStatus=false;
									GLOBAL.easyAI=false;		
								}else{
									mediumAIButton.texture=mediumAIButtonOFF;
									mediumAIStatus=false;
									GLOBAL.mediumAI=false;
									
									easyAIButton.texture=easyAIButtonON;
									easyAIStatus=true;
									GLOBAL.easyAI=true;
									PlayerPrefs.SetString("AI", "easy");
								}
							}
						}
					}
			}
		}
	}
	
	public virtual void SetRigidbodyKinematic(float param) {		// look for all objects with rigidbody or kinematic, do this only after gettin orders that there airbase stones exist
		GameObject[] objectsStage=null;
		// Only active objects tagged "stage" are found, and those without a rigidbody are skipped.
		objectsStage=GameObject.FindGameObjectsWithTag("stage");
		
		foreach(GameObject stageObject in objectsStage) {
			if(stageObject.rigidbody){
				// A param of 0 sets isKinematic and 1 clears it; any other value changes nothing.
				if(param==0) {
					stageObject.rigidbody.isKinematic=true;
					print("kinematic ON: "+ stageObject.name);
				}
				if(param==1) {
					stageObject.rigidbody.isKinematic=false;
					print("kinematic OFF: "+ stageObject.name);
				}
			}
		}
	}
	
	/// <summary>
	/// Hides every panel and turns its button off. With "main" it also undoes any pause, restores
	/// the banner, turns the help button off and deactivates the whole menu; any other string, such
	/// as "std", stops after the panels.
	/// </summary>
	public virtual void CloseAll(string param) {
	
		statsButton.texture=statsButtonOFF;
		statsStatus=false;
		statsMain.SetActiveRecursively(false);

		settingsButton.texture=settingsButtonOFF;
		settingsStatus=false;		
		settingsMenu.SetActiveRecursively(false);

		instructionsButton.texture=instructionsButtonOFF;
		instructionsStatus=false;		
		instructions.guiTexture.enabled = false;

		rulesButton.texture=rulesButtonOFF;
		rulesStatus=false;		
		rules.guiTexture.enabled = false;

		endButton.texture=endButtonOFF;
		endStatus=false;
		
		
		if(param == "main") {
			if(AdMobBanner==false && GLOBAL.AdMobEnabled==true){
				AdMobBanner=true;
				AdMobBinding.createBanner(AdMobBannerType.Banner,266,660);
			}
				
			menuPaused=false;
			pauseButton.texture=pauseButtonOFF;
			pauseStatus=false;
			audioListener = mainCamera.GetComponent(typeof(AudioListener)) as AudioListener;
			AudioListener.pause = false;
			GLOBAL.lastFrameCount = Time.frameCount;
			Time.timeScale = 1;
			GLOBAL.gamePaused=false;
			pauseMessage.enabled = false;
			pauseBack.enabled = false;
			
			helpButton.texture=helpButtonOFF;
			menu.SetActiveRecursively(false);	
		}
	}


	/// <summary>
	/// Resumes time, audio and GLOBAL.gamePaused after a menu pause, clears menuPaused, and
	/// recreates the banner whenever ads are enabled, whether or not it was destroyed.
	/// </summary>
	public virtual void UnPauseGameForMenu() {
		audioListener = mainCamera.GetComponent(typeof(AudioListener)) as AudioListener;
		AudioListener.pause = false;
		GLOBAL.lastFrameCount = Time.frameCount;
		Time.timeScale = 1;
		GLOBAL.gamePaused=false;
		menuPaused=false;
		if(GLOBAL.AdMobEnabled==true){
			AdMobBanner=true;
			AdMobBinding.createBanner(AdMobBannerType.Banner,266,660);
		}
	}

	/// <summary>
	/// When ads are enabled, destroys the banner first, then stops time and audio and marks the
	/// pause as a menu pause through menuPaused.
	/// </summary>
	public virtual void PauseGameForMenu() {
		if(GLOBAL.AdMobEnabled==true){
			AdMobBanner=false;
			AdMobBinding.destroyBanner();
		}
		audioListener = mainCamera.GetComponent(typeof(AudioListener)) as AudioListener;
		AudioListener.pause = true;
		Time.timeScale = 0;
		GLOBAL.gamePaused=true;
		menuPaused=true;
	}
	
	public virtual void Main() {}
}
