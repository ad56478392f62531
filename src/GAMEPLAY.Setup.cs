/*
 * Prepares a match when the gameplay object starts. It clears the per-team counters and flags held
 * in GLOBAL, lays out cameras and HUD for the device generation, and builds an ordered team list
 * from the teams enabled in GLOBAL. That list drives the rest of the setup: its length picks the
 * overview camera distance and the scoreboard layout, and its first entry becomes the active team.
 * Start runs as a coroutine that steps the round marker through eight positions and flashes the
 * help poster, then opens either the stone menu (training mode) or the rounds menu. The small
 * helpers rewrite one component of a Unity value type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class GAMEPLAY : MonoBehaviour {
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so the yields below spread the setup over
	/// about 1.9 seconds (seven 0.2 s waits plus one 0.5 s wait); everything before the first yield
	/// happens in the first frame.
	/// </summary>
	IEnumerator Start() {
		// These counters and flags are static on GLOBAL and are not cleared by loading the scene,
		// so each one is reset here before a new match; T1 to T4 are the four human team slots.
		GLOBAL.gamePaused = false;
		GLOBAL.currentStonesPlayed = 0;
		GLOBAL.buttonsT1 = 0;
		GLOBAL.buttonsT2 = 0;
		GLOBAL.buttonsT3 = 0;
		GLOBAL.buttonsT4 = 0;
		GLOBAL.bitersT1 = 0;
		GLOBAL.bitersT2 = 0;
		GLOBAL.bitersT3 = 0;
		GLOBAL.bitersT4 = 0;
		GLOBAL.takeoutsT1 = 0;
		GLOBAL.takeoutsT2 = 0;
		GLOBAL.takeoutsT3 = 0;
		GLOBAL.takeoutsT4 = 0;
		GLOBAL.faultsT1 = 0;
		GLOBAL.faultsT2 = 0;
		GLOBAL.faultsT3 = 0;
		GLOBAL.faultsT4 = 0;
		GLOBAL.faultActivated = false;
		
		// determine device parameters
		deviceModel = iPhoneSettings.model;
		// The generation is turned into a string so it can be compared with the names tested in
		// the branches below.
		deviceGeneration = iPhoneSettings.generation.ToString();
		GLOBAL.deviceModel = deviceModel;
		GLOBAL.deviceGeneration = deviceGeneration;
		// An iPad whose generation reads "Unknown" is treated as a first-generation iPad.
		if(deviceModel == "iPad" && deviceGeneration == "Unknown") //no iOS4
		{
			GLOBAL.deviceGeneration = "iPad1Gen";
			deviceGeneration = "iPad1Gen";
		}
		// The main camera gets the screen width minus a 256-pixel strip, and the overview camera
		// gets the rest, so the two fractions add up to one; the iPad layout below uses them to
		// tile the screen side by side.
		mainCameraWidthPixels = (Screen.width - 256);
		mainCameraWidthPercent = (mainCameraWidthPixels / Screen.width);
		overViewCameraPersent = 1 - mainCameraWidthPercent;
		deviceGeneration = "iPad1Gen"; //force screenpos for ipad1
		
		// Oldest generations: the water reflection script and the ice reflection are switched off,
		// the distance text uses the small font and material, and quality drops to the lowest
		// level.
		if(deviceGeneration == "iPodTouch1Gen" || deviceGeneration == "iPodTouch2Gen" || deviceGeneration == "iPhone" || deviceGeneration == "iPhone3G")
		{
			RenderWater renderWaterScript_iPhoneOldGen = (RenderWater) mainCamera.GetComponent(typeof(RenderWater));
			renderWaterScript_iPhoneOldGen.enabled = false;
			iceReflection.active = false;
			distanceGuiText.font = distanceFontSmall;
			distanceGuiText.material = distanceMaterialSmall;
			QualitySettings.currentLevel = QualityLevel.Fastest;
		}
		else if(deviceGeneration == "iPhone3GS" || deviceGeneration == "iPodTouch3Gen")
		{
			distanceGuiText.font = distanceFont;
			distanceGuiText.material = distanceMaterial;
			QualitySettings.currentLevel = QualityLevel.Fast;
			activeCamera = mainCamera.camera;
			mainCamera.camera.rect = new Rect(0,0,1,1);
			mainCamera.transform.localEulerAngles = WithX(mainCamera.transform.localEulerAngles, 8);
			mainCamera.camera.fieldOfView = 32;
			overviewCamera.camera.rect = new Rect(0,0,0,0);
			overviewCamera.orthographicSize = 9.4f;
			overviewCamera.transform.localPosition = WithZ(overviewCamera.transform.localPosition, 29);
			iceReflection.active = true;
			RenderWater renderWaterScript_iPhone3GS = (RenderWater) mainCamera.GetComponent(typeof(RenderWater));
			renderWaterScript_iPhone3GS.enabled = true;
			ScoreBoard.transform.localPosition = WithX(ScoreBoard.transform.localPosition, 0.1f);
			ScoreBoard.transform.localPosition = WithY(ScoreBoard.transform.localPosition, 1.12f);
			warningStripeOne.enabled = true;
			warningStripeTwo.enabled = true;
			selectNewStonePoster.transform.localPosition = WithY(selectNewStonePoster.transform.localPosition, 0.5f);
			BonusEquipmentPoster.transform.localPosition = WithY(BonusEquipmentPoster.transform.localPosition, 0.5f);
			BonusEquipmentPoster.transform.localPosition = WithZ(BonusEquipmentPoster.transform.localPosition, 10);
			selectSafeRailGuards.transform.localPosition = WithZ(selectSafeRailGuards.transform.localPosition, 11);
			selectLockHatch.transform.localPosition = WithZ(selectLockHatch.transform.localPosition, 11);
			selectExtraCurl.transform.localPosition = WithZ(selectExtraCurl.transform.localPosition, 11);
			selectExtraSizeWeight.transform.localPosition = WithZ(selectExtraSizeWeight.transform.localPosition, 11);
			BonusEquipmentPoints.transform.localPosition = WithZ(BonusEquipmentPoints.transform.localPosition, 11);
			forceMeter.SetActiveRecursively(false);
			StartMenuButton.transform.localPosition = WithX(StartMenuButton.transform.localPosition, 0.963f);
			helpButton.transform.localPosition = WithX(helpButton.transform.localPosition, 1);
			helpButton.transform.localPosition = WithY(helpButton.transform.localPosition, 0.33f);
			teamOneIcon.transform.localPosition = WithX(teamOneIcon.transform.localPosition, 0.136f);
			teamOneIcon.transform.localPosition = WithY(teamOneIcon.transform.localPosition, 0.965f);
			teamTwoIcon.transform.localPosition = WithX(teamTwoIcon.transform.localPosition, 0.32f);
			teamTwoIcon.transform.localPosition = WithY(teamTwoIcon.transform.localPosition, 0.965f);
			teamThreeIcon.transform.localPosition = WithX(teamThreeIcon.transform.localPosition, 0.508f);
			teamThreeIcon.transform.localPosition = WithY(teamThreeIcon.transform.localPosition, 0.965f);
			teamFourIcon.transform.localPosition = WithX(teamFourIcon.transform.localPosition, 0.696f);
			teamFourIcon.transform.localPosition = WithY(teamFourIcon.transform.localPosition, 0.965f);
			teamAIIcon.transform.localPosition = WithX(teamAIIcon.transform.localPosition, 0.942f);
			teamAIIcon.transform.localPosition = WithY(teamAIIcon.transform.localPosition, 0.965f);
			// Every team icon is drawn 90 by 45 pixels, offset from its screen position by the
			// inset's corner.
			teamOneIcon.pixelInset = new Rect(-64,-32,90,45);
			teamTwoIcon.pixelInset = new Rect(-64,-32,90,45);
			teamThreeIcon.pixelInset = new Rect(-64,-32,90,45);
			teamFourIcon.pixelInset = new Rect(-64,-32,90,45);
			teamAIIcon.pixelInset = new Rect(-64,-32,90,45);
			// Bonus labels for T1, T2 and AI are anchored upper-left, and those for T3 and T4
			// upper-right, each shifted by its own pixel offset.
			GuiBonusT1.anchor = (TextAnchor.UpperLeft);
			GuiBonusT1.alignment = (TextAlignment.Left);
			GuiBonusT1.pixelOffset = new Vector2(-55,1);
			GuiBonusT2.anchor = (TextAnchor.UpperLeft);
			GuiBonusT2.alignment = (TextAlignment.Left);
			GuiBonusT2.pixelOffset = new Vector2(-55,1 );
			GuiBonusT3.anchor = (TextAnchor.UpperRight);
			GuiBonusT3.alignment = (TextAlignment.Right);
			GuiBonusT3.pixelOffset = new Vector2(16,1);
			GuiBonusT4.anchor = (TextAnchor.UpperRight);
			GuiBonusT4.alignment = (TextAlignment.Right);
			GuiBonusT4.pixelOffset = new Vector2(16,1 );
			GuiBonusAI.anchor = (TextAnchor.UpperLeft);
			GuiBonusAI.alignment = (TextAlignment.Left);
			GuiBonusAI.pixelOffset = new Vector2(-55,1);
		}
		else if(deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen")
		{
			// Split screen: the overview camera takes the left 26.7% of the screen and the main
			// camera the strip that starts at 27%.
			mainCamera.transform.localEulerAngles = WithX(mainCamera.transform.localEulerAngles, 12);
			mainCamera.camera.fieldOfView = 45;
			mainCamera.camera.rect = new Rect(0.27f, 0, 0.73f, 1.0f);
			overviewCamera.orthographicSize = 12.5f;
			overviewCamera.camera.rect = new Rect(0, 0, 0.267f, 1);
			iceReflection.active = true;
			RenderWater renderWaterScript_iPhone4 = (RenderWater) mainCamera.GetComponent(typeof(RenderWater));
			renderWaterScript_iPhone4.enabled = true;
			distanceGuiText.font = distanceFont;
			distanceGuiText.material = distanceMaterial;
			StartMenuButton.pixelInset = new Rect (-64,-64,128,128);
			StartMenuButton.transform.localPosition = WithX(StartMenuButton.transform.localPosition, 0.85f);
			StartMenuButton.transform.localPosition = WithY(StartMenuButton.transform.localPosition, 0.95f);
			iPhoneKeyboard.autorotateToPortrait = false;
		}
		else if(deviceGeneration == "iPad1Gen")
		{
			// The overview camera fills the left strip from 0, and the main camera starts exactly
			// where that strip ends.
			mainCamera.camera.rect = new Rect(overViewCameraPersent, 0, mainCameraWidthPercent, 1);
			mainCamera.camera.fieldOfView = 65;
			overviewCamera.camera.rect = new Rect(0, 0, overViewCameraPersent, 1);
			overviewCamera.orthographicSize = 11;
			iceReflection.active = true;
			RenderWater renderWaterScript_iPad1Gen = (RenderWater) mainCamera.GetComponent(typeof(RenderWater));
			renderWaterScript_iPad1Gen.enabled = true;
			distanceGuiText.font = distanceFont;
			distanceGuiText.material = distanceMaterial;
			iPhoneKeyboard.autorotateToPortrait = false;
			iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		}
		tiltText.text = (GLOBAL.deviceGeneration + " - " + GLOBAL.deviceModel);
		
		GLOBAL.selectedTeamReg = string.Empty;
		// References and values are copied into GLOBAL so that other scripts can reach them
		// without holding a reference to this component.
		GLOBAL.teamOneScoreGlow = teamOneScoreGlow;
		GLOBAL.teamTwoScoreGlow = teamTwoScoreGlow;
		GLOBAL.teamThreeScoreGlow = teamThreeScoreGlow;
		GLOBAL.teamFourScoreGlow = teamFourScoreGlow;
		GLOBAL.teamAIScoreGlow = teamAIScoreGlow;
		GLOBAL.GuiBonusT1 = GuiBonusT1;
		GLOBAL.GuiBonusT2 = GuiBonusT2;
		GLOBAL.GuiBonusT3 = GuiBonusT3;
		GLOBAL.GuiBonusT4 = GuiBonusT4;
		GLOBAL.GuiBonusAI = GuiBonusAI;
		GLOBAL.scoreBonusT1 = 0;
		GLOBAL.scoreBonusT2 = 0;
		GLOBAL.scoreBonusT3 = 0;
		GLOBAL.scoreBonusT4 = 0;
		GLOBAL.scoreBonusAI = 0;
		
		GLOBAL.gameFinished = false;
		GLOBAL.duell = false;
		GLOBAL.targetActive = false;
		GLOBAL.turns = 0;
		GLOBAL.ends = 0;
		GLOBAL.RUNWAY = false;
		
		GLOBAL.GAMEPLAY = this.gameObject;
		GLOBAL.StoneFunctionButton = this.StoneFunctionButton;
		GLOBAL.sparks = this.sparks;
		
		GLOBAL.lastFrameCount = Time.frameCount;
		
		GLOBAL.tutorialPhase = 0; //speciality for tutorial
		
		//check for adbutton
		if(GLOBAL.AdMobEnabled == true)
			downloadFullButton.SetActiveRecursively(true);
		else
			downloadFullButton.SetActiveRecursively(false);
		
		GLOBAL.deviceModel = "iPad";
		
		
		//special settings for trainingmodus
		trainingStoneCount = 0;
		// Training mode gives every human team 999 bonus points and 999 stones per end, and shows
		// the tutorial button.
		if(GLOBAL.trainingModus == true)
		{
			GLOBAL.scoreBonusT1 = 999;
			GLOBAL.scoreBonusT2 = 999;
			GLOBAL.scoreBonusT3 = 999;
			GLOBAL.scoreBonusT4 = 999;
			GLOBAL.stonesPerEnd = 999;
			tutorialButton.SetActiveRecursively(true);
			
			// Only a saved "Tutorial" preference of exactly 1 turns the tutorial on and opens its
			// first prompt; any other value, including an unset key, shows the button as off.
			if(PlayerPrefs.GetFloat("Tutorial") == 1)
			{
				tutorialButton.guiTexture.texture = tutorialButtonON;
				tutorialPromtBox.SetActiveRecursively(true);
				tutorialPromtText.text = "This tutorial will guide you\nthrough the basic gameplay\nof Curlington.\n\nSelect a Standard Stone in the\nmenu below to get started...";
			}
			else
			{
				tutorialButton.guiTexture.texture = tutorialButtonOFF;
			}
		}
		
		if(GLOBAL.arcadeModus == false)
			JUMP.SetActiveRecursively(false);
			
		
		//specify team Icons
		float T1icon = PlayerPrefs.GetFloat("T1_LOGO");
		// The saved logo index is stored as a float and truncated to an int to index the icon
		// arrays, so an unset key (read as 0) picks the first icon. The same index selects the
		// team's standard stone image, which NewStoneSelector shows later.
		teamOneIcon.texture = PlayerOneIcon[(int)T1icon];
		GLOBAL.newStoneAceIcon = newStoneAce[(int)T1icon];
		
		float T2icon = PlayerPrefs.GetFloat("T2_LOGO");
		teamTwoIcon.texture = PlayerTwoIcon[(int)T2icon];
		GLOBAL.newStoneCharlieIcon = newStoneCharlie[(int)T2icon];
		
		float T3icon = PlayerPrefs.GetFloat("T3_LOGO");
		teamThreeIcon.texture = PlayerThreeIcon[(int)T3icon];
		GLOBAL.newStoneDuffIcon = newStoneDuff[(int)T3icon];
		
		float T4icon = PlayerPrefs.GetFloat("T4_LOGO");
		teamFourIcon.texture = PlayerFourIcon[(int)T4icon];
		GLOBAL.newStoneBakerIcon = newStoneBaker[(int)T4icon];
		
		//specify team Colors
		GLOBAL.teamOneColor = teamOneColor;
		GLOBAL.teamTwoColor = teamTwoColor;
		GLOBAL.teamThreeColor = teamThreeColor;
		GLOBAL.teamFourColor = teamFourColor;
		GLOBAL.teamAIColor = teamAIColor;
		
		// Teams go into arrTeams in a fixed order, T1, T2, T3, T4 and then AI, skipping disabled
		// ones. For example, with teams two and four and the AI enabled, the list is T2, T4, AI.
		// This order decides who plays first and which scoreboard spot each team gets.
		arrTeams = new UnityScript.Lang.Array();
		if(GLOBAL.teamOne == true)
		{
			arrTeams.Add("T1");
			string T1name = PlayerPrefs.GetString("T1_NAME");
			// A saved empty name leaves the label's text as it is in the scene.
			if(T1name != string.Empty)
				GuiNameT1.text = T1name;
		}
		else
		{
			// A disabled human team keeps a nearly transparent icon (alpha 0.05) and loses its
			// name and bonus labels.
			teamOneIcon.color = WithAlpha(teamOneIcon.color, 0.05f);
			GuiBonusT1.enabled = false;
			GuiNameT1.enabled = false;
		}
		if(GLOBAL.teamTwo == true)
		{
			arrTeams.Add("T2");
			string T2name = PlayerPrefs.GetString("T2_NAME");
			if(T2name != string.Empty)
				GuiNameT2.text = T2name;
		}
		else
		{
			teamTwoIcon.color = WithAlpha(teamTwoIcon.color, 0.05f);
			GuiBonusT2.enabled = false;
			GuiNameT2.enabled = false;
		}
		if(GLOBAL.teamThree == true)
		{
			arrTeams.Add("T3");
			string T3name = PlayerPrefs.GetString("T3_NAME");
			if(T3name != string.Empty)
				GuiNameT3.text = T3name;
		}
		else
		{
			teamThreeIcon.color = WithAlpha(teamThreeIcon.color, 0.05f);
			GuiBonusT3.enabled = false;
			GuiNameT3.enabled = false;
		}
		if(GLOBAL.teamFour == true)
		{
			arrTeams.Add("T4");
			string T4name = PlayerPrefs.GetString("T4_NAME");
			if(T4name != string.Empty)
				GuiNameT4.text = T4name;
		}
		else
		{
			teamFourIcon.color = WithAlpha(teamFourIcon.color, 0.05f);
			GuiBonusT4.enabled = false;
			GuiNameT4.enabled = false;
		}
		// A disabled AI has its icon switched off entirely rather than faded.
		if(GLOBAL.teamAI == true)
			arrTeams.Add("AI");
		else
		{
			teamAIIcon.enabled = false;
			GuiBonusAI.enabled = false;
		}
		
		//determine turn and end numbers
		teamCount = arrTeams.length;
		// teamCount includes the AI when the AI is enabled.
		lastActiveTeam = 0;
		
		// More teams push the overview camera further along Z and move the distance text lower on
		// screen: one team gives 27.4 and 0.68, two give 28.6 and 0.624, three give 30 and 0.562,
		// and four give 31 and 0.515.
		if(teamCount == 4)
		{
			overviewCamera.transform.localPosition = WithZ(overviewCamera.transform.localPosition, 31);
			distanceGuiText.transform.localPosition = WithY(distanceGuiText.transform.localPosition, 0.515f);
		}
		if(teamCount == 3)
		{
			overviewCamera.transform.localPosition = WithZ(overviewCamera.transform.localPosition, 30);
			distanceGuiText.transform.localPosition = WithY(distanceGuiText.transform.localPosition, 0.562f);
		}
		if(teamCount == 2)
		{
			overviewCamera.transform.localPosition = WithZ(overviewCamera.transform.localPosition, 28.6f);
			distanceGuiText.transform.localPosition = WithY(distanceGuiText.transform.localPosition, 0.624f);
		}
		if(teamCount == 1)
		{
			overviewCamera.transform.localPosition = WithZ(overviewCamera.transform.localPosition, 27.4f);
			distanceGuiText.transform.localPosition = WithY(distanceGuiText.transform.localPosition, 0.68f);
		}
		
		// The marker steps through rounds two to eight, 0.2 s apart, and then back to one, so it
		// ends on round one.
		ChangeRoundMarker ("two", 2);
		yield return new WaitForSeconds (0.2f);
		ChangeRoundMarker ("three", 3);
		yield return new WaitForSeconds (0.2f);
		ChangeRoundMarker ("four", 4);
		yield return new WaitForSeconds (0.2f);
		ChangeRoundMarker ("five", 5);
		yield return new WaitForSeconds (0.2f);
		ChangeRoundMarker ("six", 6);
		yield return new WaitForSeconds (0.2f);
		ChangeRoundMarker ("seven", 7);
		yield return new WaitForSeconds (0.2f);
		ChangeRoundMarker ("eight", 8);
		yield return new WaitForSeconds (0.2f);
		ChangeRoundMarker ("one", 1);
		
		// With the AI playing, the scoreboard uses two spots: the first listed human team and the
		// AI. The hammer icon goes on spot two.
		if(GLOBAL.teamAI == true)
		{
			if((string)arrTeams[0] == "T1")
				ScoreBoardSpot1.texture = teamOneSpot;
			if((string)arrTeams[0] == "T2")
				ScoreBoardSpot1.texture = teamTwoSpot;
			if((string)arrTeams[0] == "T3")
				ScoreBoardSpot1.texture = teamThreeSpot;
			if((string)arrTeams[0] == "T4")
				ScoreBoardSpot1.texture = teamFourSpot;
				
			ScoreBoardSpot2.texture = teamAISpot;	
			
			ScoreBoardSpot1.enabled = true;
			ScoreBoardSpot2.enabled = true;
			spot1total.enabled = true;
			spot2total.enabled = true;
			HammerSpot1.enabled = false;
			HammerSpot2.enabled = true;
			HammerSpot3.enabled = false;
			HammerSpot4.enabled = false;
		}
		
		if(GLOBAL.teamAI == false)
		{
			// Without the AI, spot n shows the nth listed team, and the hammer icon goes on the
			// last spot in use.
			if(teamCount == 2)
			{
				if((string)arrTeams[0] == "T1")
					ScoreBoardSpot1.texture = teamOneSpot;
				if((string)arrTeams[0] == "T2")
					ScoreBoardSpot1.texture = teamTwoSpot;
				if((string)arrTeams[0] == "T3")
					ScoreBoardSpot1.texture = teamThreeSpot;
				if((string)arrTeams[0] == "T4")
					ScoreBoardSpot1.texture = teamFourSpot;
					
				if((string)arrTeams[1] == "T1")
					ScoreBoardSpot2.texture = teamOneSpot;
				if((string)arrTeams[1] == "T2")
					ScoreBoardSpot2.texture = teamTwoSpot;
				if((string)arrTeams[1] == "T3")
					ScoreBoardSpot2.texture = teamThreeSpot;
				if((string)arrTeams[1] == "T4")
					ScoreBoardSpot2.texture = teamFourSpot;	
				
				ScoreBoardSpot1.enabled = true;
				ScoreBoardSpot2.enabled = true;
				spot1total.enabled = true;
				spot2total.enabled = true;
				HammerSpot1.enabled = false;
				HammerSpot2.enabled = true;
				HammerSpot3.enabled = false;
				HammerSpot4.enabled = false;
			}
			if(teamCount == 3)
			{
				if((string)arrTeams[0] == "T1")
					ScoreBoardSpot1.texture = teamOneSpot;
				if((string)arrTeams[0] == "T2")
					ScoreBoardSpot1.texture = teamTwoSpot;
				if((string)arrTeams[0] == "T3")
					ScoreBoardSpot1.texture = teamThreeSpot;
				if((string)arrTeams[0] == "T4")
					ScoreBoardSpot1.texture = teamFourSpot;
					
				if((string)arrTeams[1] == "T1")
					ScoreBoardSpot2.texture = teamOneSpot;
				if((string)arrTeams[1] == "T2")
					ScoreBoardSpot2.texture = teamTwoSpot;
				if((string)arrTeams[1] == "T3")
					ScoreBoardSpot2.texture = teamThreeSpot;
				if((string)arrTeams[1] == "T4")
					ScoreBoardSpot2.texture = teamFourSpot;
				
				if((string)arrTeams[2] == "T1")
					ScoreBoardSpot3.texture = teamOneSpot;
				if((string)arrTeams[2] == "T2")
					ScoreBoardSpot3.texture = teamTwoSpot;
				if((string)arrTeams[2] == "T3")
					ScoreBoardSpot3.texture = teamThreeSpot;
				if((string)arrTeams[2] == "T4")
					ScoreBoardSpot3.texture = teamFourSpot;
				
				ScoreBoardSpot1.enabled = true;
				ScoreBoardSpot2.enabled = true;
				ScoreBoardSpot3.enabled = true;
				spot1total.enabled = true;
				spot2total.enabled = true;
				spot3total.enabled = true;
				HammerSpot1.enabled = false;
				HammerSpot2.enabled = false;
				HammerSpot3.enabled = true;
				HammerSpot4.enabled = false;
			}
			if(teamCount == 4)
			{
				// Four teams without the AI can only be T1 to T4 in list order, so the textures
				// are assigned directly.
				ScoreBoardSpot1.texture = teamOneSpot;
				ScoreBoardSpot2.texture = teamTwoSpot;
				ScoreBoardSpot3.texture = teamThreeSpot;
				ScoreBoardSpot4.texture = teamFourSpot;
				
				ScoreBoardSpot1.enabled = true;
				ScoreBoardSpot2.enabled = true;
				ScoreBoardSpot3.enabled = true;
				ScoreBoardSpot4.enabled = true;
				spot1total.enabled = true;
				spot2total.enabled = true;
				spot3total.enabled = true;
				spot4total.enabled = true;
				HammerSpot1.enabled = false;
				HammerSpot2.enabled = false;
				HammerSpot3.enabled = false;
				HammerSpot4.enabled = true;
			}
		}
		
		// The running total for each scoreboard spot starts at zero.
		spot1totalScore = 0;
		spot2totalScore = 0;
		spot3totalScore = 0;
		spot4totalScore = 0;
		
		roundCount ++;
		
		// The first listed team plays first, so this read needs at least one enabled team.
		// FindWithTag returns null when no object carries the "ActiveStone" tag.
		GLOBAL.activeTeam = (string) arrTeams[0];
		GLOBAL.overLine = false;
		GLOBAL.activeStone = GameObject.FindWithTag("ActiveStone");
		GLOBAL.roundFinished = true;
		
		// The active team's icon is made fully opaque, which sets it apart from the faded icons of
		// disabled teams.
		if(GLOBAL.activeTeam == "T1")
			teamOneIcon.color = WithAlpha(teamOneIcon.color, 1);
		if(GLOBAL.activeTeam == "T2")
			teamTwoIcon.color = WithAlpha(teamTwoIcon.color, 1);
		if(GLOBAL.activeTeam == "T3")
			teamThreeIcon.color = WithAlpha(teamThreeIcon.color, 1);
		if(GLOBAL.activeTeam == "T4")
			teamFourIcon.color = WithAlpha(teamFourIcon.color, 1);
		if(GLOBAL.activeTeam == "AI")
			teamAIIcon.color = WithAlpha(teamAIIcon.color, 1);
		
		// The help poster and the lit help button are shown for half a second.
		HelpPoster.SetActiveRecursively(true);
		helpButton.texture = helpButtonON;
		
		yield return new WaitForSeconds (0.5f);
		
		HelpPoster.SetActiveRecursively(false);
		helpButton.texture = helpButtonOFF;
		
		// Training mode skips the rounds menu and goes straight to stone selection.
		if(GLOBAL.trainingModus == true)
			NewStoneSelector();
		else
			RoundsSelector();
		
		// Only the two landscape readings are recorded; any other orientation leaves
		// iPadOriantation unchanged.
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			iPadOriantation = "left";
		if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			iPadOriantation = "right";
	}
	
	/// <summary>
	/// Opens the rounds menu; the confirm buttons in it choose how many ends are played.
	/// </summary>
	void RoundsSelector() {
		selectRoundsPoster.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Opens the stone menu for the active team, showing the team's stone on the standard stone
	/// button and its bonus points, which the equipment menu reads back to price its items.
	/// </summary>
	void NewStoneSelector() {
		// stoneInPlay is cleared while the player is choosing a stone.
		stoneInPlay = false;
		selectNewStonePoster.SetActiveRecursively(true);
		selectNewStonePoster.guiTexture.enabled = true;
		// When the active team is "AI", no branch matches, so the standard stone image and the
		// points text keep their previous values.
		if(GLOBAL.activeTeam == "T1")
		{
			selectNewStoneStandard.texture = GLOBAL.newStoneAceIcon;
			BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();
		}
		if(GLOBAL.activeTeam == "T2")
		{
			selectNewStoneStandard.texture = GLOBAL.newStoneCharlieIcon;
			BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();
		}
		if(GLOBAL.activeTeam == "T3")
		{
			selectNewStoneStandard.texture = GLOBAL.newStoneDuffIcon;
			BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();
		}
		if(GLOBAL.activeTeam == "T4")
		{
			selectNewStoneStandard.texture = GLOBAL.newStoneBakerIcon;
			BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();
		}
		// The gadget menu shows the same points text as the equipment menu.
		BonusGadgetPoints.text = BonusEquipmentPoints.text;
	}
	
	/// <summary>
	/// Moves the scoreboard's round marker: plays the marker's clip of that name and writes the
	/// round's number.
	/// </summary>
	void ChangeRoundMarker(string marker, float round) {
		roundMarker.animation.Play(marker);
		// round is compared exactly with 1 to 8; any other value only plays the clip.
		if(round == 1)
			roundMarker.set1();
		if(round == 2)
			roundMarker.set2();
		if(round == 3)
			roundMarker.set3();
		if(round == 4)
			roundMarker.set4();
		if(round == 5)
			roundMarker.set5();
		if(round == 6)
			roundMarker.set6();
		if(round == 7)
			roundMarker.set7();
		if(round == 8)
			roundMarker.set8();
	}
	
	/// <summary>
	/// Vector3 is a struct, so one component of transform.localPosition cannot be assigned in
	/// place. These helpers change a copy, and the caller assigns the result back to the property.
	/// </summary>
	private static Vector3 WithX(Vector3 vector, float x) {
		vector.x = x;
		return vector;
	}
	
	private static Vector3 WithY(Vector3 vector, float y) {
		vector.y = y;
		return vector;
	}
	
	private static Vector3 WithZ(Vector3 vector, float z) {
		vector.z = z;
		return vector;
	}
	
	/// <summary>
	/// Color is a struct too, so an icon's alpha is changed on a copy and the copy is assigned back
	/// to the color property.
	/// </summary>
	private static Color WithAlpha(Color color, float alpha) {
		color.a = alpha;
		return color;
	}
}
