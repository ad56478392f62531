/*
 * Sets up a curling game scene when it loads. The Start coroutine first clears the per-game
 * counters held in the static GLOBAL class. It then tunes the cameras, fonts and HUD layout for
 * the device generation and hands scene objects to GLOBAL so other scripts can reach them. Next it
 * builds arrTeams, the ordered list of teams in play, which sets both the scoreboard spots and the
 * first active team. After a timed sweep of the round marker and a short help poster, it opens
 * either the stone menu (training) or the rounds menu, and those menus drive the rest of play.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class GamePlayRUNWAY : MonoBehaviour
{
	/// <summary>
	/// Unity runs Start as a coroutine because it returns IEnumerator, so each yield below pauses
	/// setup for real time while the scene keeps rendering.
	/// </summary>
	private IEnumerator Start()
	{
		// GLOBAL fields are static and survive scene loads, so the counts from a previous game
		// must be zeroed here before play starts.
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

		// The generation enum is turned into its name string, and every device branch below
		// compares against that text.
		deviceModel = iPhoneSettings.model;
		deviceGeneration = iPhoneSettings.generation.ToString();

		GLOBAL.deviceModel = deviceModel;
		GLOBAL.deviceGeneration = deviceGeneration;

		// An iPad that reports an Unknown generation is treated as an iPad1Gen, both locally and
		// in GLOBAL, so it takes the iPad1Gen branch and is shown that way in tiltText.
		if (deviceModel == "iPad" && deviceGeneration == "Unknown")
		{
			GLOBAL.deviceGeneration = "iPad1Gen";
			deviceGeneration = "iPad1Gen";
		}
		if (deviceGeneration == "iPodTouch1Gen" || deviceGeneration == "iPodTouch2Gen" || deviceGeneration == "iPhone" || deviceGeneration == "iPhone3G")
		{
			// On the oldest generations, the water reflection component and the ice reflection
			// object are switched off, the distance text uses the small font, and quality drops to
			// Fastest.
			RenderWater renderWater = (RenderWater)mainCamera.GetComponent(typeof(RenderWater));
			renderWater.enabled = false;
			iceReflection.active = false;
			distanceGuiText.font = distanceFontSmall;
			distanceGuiText.material = distanceMaterialSmall;
			QualitySettings.currentLevel = QualityLevel.Fastest;
		}
		else if (deviceGeneration == "iPhone3GS" || deviceGeneration == "iPodTouch3Gen")
		{
			// On the 3GS and third-generation iPod the game uses a single view: the main camera
			// fills the screen and the overview camera gets a zero-sized rect.
			distanceGuiText.font = distanceFont;
			distanceGuiText.material = distanceMaterial;
			QualitySettings.currentLevel = QualityLevel.Fast;
			activeCamera = mainCamera.camera;
			mainCamera.camera.rect = new Rect(0, 0, 1, 1);
			// Vector3 is a struct, so each position or angle is copied out, changed on one axis,
			// and written back; setting transform.localPosition.x directly would only change a
			// temporary copy.
			Vector3 cameraAngles = mainCamera.transform.localEulerAngles;
			cameraAngles.x = 8;
			mainCamera.transform.localEulerAngles = cameraAngles;
			mainCamera.camera.fieldOfView = 32;
			// A rect of width and height 0 leaves the overview camera with no screen area, so it
			// draws nothing even though its size and position are still set.
			overviewCamera.camera.rect = new Rect(0, 0, 0, 0);
			overviewCamera.orthographicSize = 9.4f;
			Vector3 overviewPosition = overviewCamera.transform.localPosition;
			overviewPosition.z = 29;
			overviewCamera.transform.localPosition = overviewPosition;
			Vector3 scoreBoardPosition = ScoreBoard.transform.localPosition;
			scoreBoardPosition.x = 0.1f;
			ScoreBoard.transform.localPosition = scoreBoardPosition;
			// The position is read again after the x write so that the y change starts from the
			// updated vector.
			scoreBoardPosition = ScoreBoard.transform.localPosition;
			scoreBoardPosition.y = 1.12f;
			ScoreBoard.transform.localPosition = scoreBoardPosition;
			warningStripeOne.enabled = true;
			warningStripeTwo.enabled = true;
			Vector3 stonePosterPosition = selectNewStonePoster.transform.localPosition;
			stonePosterPosition.y = 0.5f;
			selectNewStonePoster.transform.localPosition = stonePosterPosition;
			Vector3 bonusPosterPosition = BonusEquipmentPoster.transform.localPosition;
			bonusPosterPosition.y = 0.5f;
			BonusEquipmentPoster.transform.localPosition = bonusPosterPosition;
			bonusPosterPosition = BonusEquipmentPoster.transform.localPosition;
			bonusPosterPosition.z = 10;
			BonusEquipmentPoster.transform.localPosition = bonusPosterPosition;
			Vector3 railGuardsPosition = selectSafeRailGuards.transform.localPosition;
			railGuardsPosition.z = 11;
			selectSafeRailGuards.transform.localPosition = railGuardsPosition;
			Vector3 lockHatchPosition = selectLockHatch.transform.localPosition;
			lockHatchPosition.z = 11;
			selectLockHatch.transform.localPosition = lockHatchPosition;
			Vector3 extraCurlPosition = selectExtraCurl.transform.localPosition;
			extraCurlPosition.z = 11;
			selectExtraCurl.transform.localPosition = extraCurlPosition;
			Vector3 sizeWeightPosition = selectExtraSizeWeight.transform.localPosition;
			sizeWeightPosition.z = 11;
			selectExtraSizeWeight.transform.localPosition = sizeWeightPosition;
			Vector3 bonusPointsPosition = BonusEquipmentPoints.transform.localPosition;
			bonusPointsPosition.z = 11;
			BonusEquipmentPoints.transform.localPosition = bonusPointsPosition;
			// The force meter and all its children are hidden on this device class.
			forceMeter.SetActiveRecursively(false);
			Vector3 startMenuPosition = StartMenuButton.transform.localPosition;
			startMenuPosition.x = 0.963f;
			StartMenuButton.transform.localPosition = startMenuPosition;
			Vector3 helpPosition = helpButton.transform.localPosition;
			helpPosition.x = 1;
			helpButton.transform.localPosition = helpPosition;
			helpPosition = helpButton.transform.localPosition;
			helpPosition.y = 0.33f;
			helpButton.transform.localPosition = helpPosition;
			Vector3 teamOnePosition = teamOneIcon.transform.localPosition;
			teamOnePosition.x = 0.136f;
			teamOneIcon.transform.localPosition = teamOnePosition;
			teamOnePosition = teamOneIcon.transform.localPosition;
			teamOnePosition.y = 0.965f;
			teamOneIcon.transform.localPosition = teamOnePosition;
			Vector3 teamTwoPosition = teamTwoIcon.transform.localPosition;
			teamTwoPosition.x = 0.32f;
			teamTwoIcon.transform.localPosition = teamTwoPosition;
			teamTwoPosition = teamTwoIcon.transform.localPosition;
			teamTwoPosition.y = 0.965f;
			teamTwoIcon.transform.localPosition = teamTwoPosition;
			Vector3 teamThreePosition = teamThreeIcon.transform.localPosition;
			teamThreePosition.x = 0.508f;
			teamThreeIcon.transform.localPosition = teamThreePosition;
			teamThreePosition = teamThreeIcon.transform.localPosition;
			teamThreePosition.y = 0.965f;
			teamThreeIcon.transform.localPosition = teamThreePosition;
			Vector3 teamFourPosition = teamFourIcon.transform.localPosition;
			teamFourPosition.x = 0.696f;
			teamFourIcon.transform.localPosition = teamFourPosition;
			teamFourPosition = teamFourIcon.transform.localPosition;
			teamFourPosition.y = 0.965f;
			teamFourIcon.transform.localPosition = teamFourPosition;
			Vector3 teamAIPosition = teamAIIcon.transform.localPosition;
			teamAIPosition.x = 0.942f;
			teamAIIcon.transform.localPosition = teamAIPosition;
			teamAIPosition = teamAIIcon.transform.localPosition;
			teamAIPosition.y = 0.965f;
			teamAIIcon.transform.localPosition = teamAIPosition;
			// All five team icons get the same pixel inset, 90 by 45 pixels, offset by -64 and -32
			// from their anchor points.
			teamOneIcon.pixelInset = new Rect(-64, -32, 90, 45);
			teamTwoIcon.pixelInset = new Rect(-64, -32, 90, 45);
			teamThreeIcon.pixelInset = new Rect(-64, -32, 90, 45);
			teamFourIcon.pixelInset = new Rect(-64, -32, 90, 45);
			teamAIIcon.pixelInset = new Rect(-64, -32, 90, 45);
			// Bonus texts for T1, T2 and AI are anchored upper-left with offset -55. Those for T3
			// and T4 are anchored upper-right with offset 16, so the labels sit on opposite sides
			// of their icons.
			GuiBonusT1.anchor = TextAnchor.UpperLeft;
			GuiBonusT1.alignment = TextAlignment.Left;
			GuiBonusT1.pixelOffset = new Vector2(-55, 1);
			GuiBonusT2.anchor = TextAnchor.UpperLeft;
			GuiBonusT2.alignment = TextAlignment.Left;
			GuiBonusT2.pixelOffset = new Vector2(-55, 1);
			GuiBonusT3.anchor = TextAnchor.UpperRight;
			GuiBonusT3.alignment = TextAlignment.Right;
			GuiBonusT3.pixelOffset = new Vector2(16, 1);
			GuiBonusT4.anchor = TextAnchor.UpperRight;
			GuiBonusT4.alignment = TextAlignment.Right;
			GuiBonusT4.pixelOffset = new Vector2(16, 1);
			GuiBonusAI.anchor = TextAnchor.UpperLeft;
			GuiBonusAI.alignment = TextAlignment.Left;
			GuiBonusAI.pixelOffset = new Vector2(-55, 1);
		}
		else if (deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen")
		{
			// On iPhone4-class devices the screen is split. The overview camera takes the left
			// part, from 0 to 0.267 of the width. The main camera starts at x = 0.27 and is 0.73
			// wide, so it reaches exactly the right edge.
			Vector3 cameraAngles = mainCamera.transform.localEulerAngles;
			cameraAngles.x = 12;
			mainCamera.transform.localEulerAngles = cameraAngles;
			mainCamera.camera.fieldOfView = 45;
			mainCamera.camera.rect = new Rect(0.27f, 0, 0.73f, 1);
			overviewCamera.orthographicSize = 12.5f;
			overviewCamera.camera.rect = new Rect(0f, 0, 0.267f, 1);
			distanceGuiText.font = distanceFont;
			distanceGuiText.material = distanceMaterial;
			StartMenuButton.pixelInset = new Rect(-64, -64, 128, 128);
			Vector3 startMenuPosition = StartMenuButton.transform.localPosition;
			startMenuPosition.x = 0.85f;
			StartMenuButton.transform.localPosition = startMenuPosition;
			startMenuPosition = StartMenuButton.transform.localPosition;
			startMenuPosition.y = 0.95f;
			StartMenuButton.transform.localPosition = startMenuPosition;
			// Portrait autorotation is turned off so the split layout stays in landscape.
			iPhoneKeyboard.autorotateToPortrait = false;
		}
		else if (deviceGeneration == "iPad1Gen")
		{
			// The first iPad keeps the scene's camera rects and only gets a wider field of view
			// and a larger overview size. A generation that matches no branch keeps the scene's
			// settings.
			mainCamera.camera.fieldOfView = 75;
			overviewCamera.orthographicSize = 15;
			distanceGuiText.font = distanceFont;
			distanceGuiText.material = distanceMaterial;
			iPhoneKeyboard.autorotateToPortrait = false;
			iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		}
		// The text shows the generation, which may be the iPad1Gen substitute, followed by the
		// model.
		tiltText.text = GLOBAL.deviceGeneration + " - " + GLOBAL.deviceModel;
		GLOBAL.selectedTeamReg = string.Empty;
		// References to these scene objects are published in GLOBAL so that code outside this
		// component can reach them.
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
		// All bonus points start at 0. In training mode the four human teams are raised to 999
		// further down, but the AI's bonus is not.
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
		// These flags mark a fresh game: no end is finished, no duel is running, and the turn and
		// end counts start from zero.
		GLOBAL.RUNWAY = true;
		GLOBAL.GAMEPLAY = gameObject;
		GLOBAL.StoneFunctionButton = StoneFunctionButton;
		GLOBAL.sparks = sparks;
		// The current frame number is stored as a starting reference for GLOBAL.lastFrameCount.
		GLOBAL.lastFrameCount = Time.frameCount;
		GLOBAL.tutorialPhase = 0;
		// When AdMob is enabled, the download button is shown and the binoculars are moved to
		// 0.15, 0.25 to make room.
		if (GLOBAL.AdMobEnabled == true)
		{
			downloadFullButton.SetActiveRecursively(true);
			Vector3 binocularsPosition = binoculars.transform.localPosition;
			binocularsPosition.x = 0.15f;
			binoculars.transform.localPosition = binocularsPosition;
			binocularsPosition = binoculars.transform.localPosition;
			binocularsPosition.y = 0.25f;
			binoculars.transform.localPosition = binocularsPosition;
		}
		else
		{
			downloadFullButton.SetActiveRecursively(false);
		}
		// Training mode gives each human team 999 bonus points and 999 stones per end. The saved
		// Tutorial value must be exactly 1 to show the tutorial prompt and the ON button texture.
		trainingStoneCount = 0;
		if (GLOBAL.trainingModus == true)
		{
			GLOBAL.scoreBonusT1 = 999;
			GLOBAL.scoreBonusT2 = 999;
			GLOBAL.scoreBonusT3 = 999;
			GLOBAL.scoreBonusT4 = 999;
			GLOBAL.stonesPerEnd = 999;
			tutorialButton.SetActiveRecursively(true);
			if (PlayerPrefs.GetFloat("Tutorial") == 1)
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
		// The JUMP object is only kept outside arcade mode's opposite; it is hidden whenever
		// arcadeModus is false.
		if (!GLOBAL.arcadeModus)
			JUMP.SetActiveRecursively(false);
		// Logo choices are stored as floats and cast to an int index. A missing key reads as 0,
		// which gives the first icon. The value must stay within the length of both icon arrays.
		float teamOneLogo = PlayerPrefs.GetFloat("T1_LOGO");
		teamOneIcon.texture = PlayerOneIcon[(int)teamOneLogo];
		GLOBAL.newStoneAceIcon = newStoneAce[(int)teamOneLogo];
		float teamTwoLogo = PlayerPrefs.GetFloat("T2_LOGO");
		teamTwoIcon.texture = PlayerTwoIcon[(int)teamTwoLogo];
		GLOBAL.newStoneCharlieIcon = newStoneCharlie[(int)teamTwoLogo];
		float teamThreeLogo = PlayerPrefs.GetFloat("T3_LOGO");
		teamThreeIcon.texture = PlayerThreeIcon[(int)teamThreeLogo];
		GLOBAL.newStoneDuffIcon = newStoneDuff[(int)teamThreeLogo];
		float teamFourLogo = PlayerPrefs.GetFloat("T4_LOGO");
		teamFourIcon.texture = PlayerFourIcon[(int)teamFourLogo];
		GLOBAL.newStoneBakerIcon = newStoneBaker[(int)teamFourLogo];
		GLOBAL.teamOneColor = teamOneColor;
		GLOBAL.teamTwoColor = teamTwoColor;
		GLOBAL.teamThreeColor = teamThreeColor;
		GLOBAL.teamFourColor = teamFourColor;
		GLOBAL.teamAIColor = teamAIColor;
		// Teams are added in the fixed order T1, T2, T3, T4, AI, so the first selected team always
		// opens play. The list order also sets which scoreboard spot each team gets.
		arrTeams = new UnityScript.Lang.Array();
		if (GLOBAL.teamOne == true)
		{
			arrTeams.Add("T1");
			string teamOneName = PlayerPrefs.GetString("T1_NAME");
			// A saved name replaces the label only when it is not empty; otherwise the label keeps
			// its text from the scene.
			if (teamOneName != string.Empty) GuiNameT1.text = teamOneName;
		}
		else
		{
			// An unselected team's icon is faded to alpha 0.05, and its bonus and name texts are
			// hidden.
			teamOneIcon.color = WithAlpha(teamOneIcon.color, 0.05f);
			GuiBonusT1.enabled = false;
			GuiNameT1.enabled = false;
		}
		if (GLOBAL.teamTwo == true)
		{
			arrTeams.Add("T2");
			string teamTwoName = PlayerPrefs.GetString("T2_NAME");
			if (teamTwoName != string.Empty) GuiNameT2.text = teamTwoName;
		}
		else
		{
			teamTwoIcon.color = WithAlpha(teamTwoIcon.color, 0.05f);
			GuiBonusT2.enabled = false;
			GuiNameT2.enabled = false;
		}
		if (GLOBAL.teamThree == true)
		{
			arrTeams.Add("T3");
			string teamThreeName = PlayerPrefs.GetString("T3_NAME");
			if (teamThreeName != string.Empty) GuiNameT3.text = teamThreeName;
		}
		else
		{
			teamThreeIcon.color = WithAlpha(teamThreeIcon.color, 0.05f);
			GuiBonusT3.enabled = false;
			GuiNameT3.enabled = false;
		}
		if (GLOBAL.teamFour == true)
		{
			arrTeams.Add("T4");
			string teamFourName = PlayerPrefs.GetString("T4_NAME");
			if (teamFourName != string.Empty) GuiNameT4.text = teamFourName;
		}
		else
		{
			teamFourIcon.color = WithAlpha(teamFourIcon.color, 0.05f);
			GuiBonusT4.enabled = false;
			GuiNameT4.enabled = false;
		}
		if (GLOBAL.teamAI == true)
			arrTeams.Add("AI");
		else
		{
			teamAIIcon.enabled = false;
			GuiBonusAI.enabled = false;
		}
		// teamCount includes the AI entry. For example, T1 plus AI gives 2.
		teamCount = arrTeams.length;
		lastActiveTeam = 0;
		// On iPhone4-class devices, the overview camera's z and the distance text's y depend on
		// team count. For example, 3 teams put z at 30 and y at 0.555. Counts outside 1 to 4 leave
		// both positions unchanged.
		if (deviceGeneration == "iPhone4" || deviceGeneration == "iPodTouch4Gen")
		{
			if (teamCount == 4)
			{
				Vector3 overviewPosition = overviewCamera.transform.localPosition;
				overviewPosition.z = 31;
				overviewCamera.transform.localPosition = overviewPosition;
				Vector3 distancePosition = distanceGuiText.transform.localPosition;
				distancePosition.y = 0.514f;
				distanceGuiText.transform.localPosition = distancePosition;
			}
			if (teamCount == 3)
			{
				Vector3 overviewPosition = overviewCamera.transform.localPosition;
				overviewPosition.z = 30;
				overviewCamera.transform.localPosition = overviewPosition;
				Vector3 distancePosition = distanceGuiText.transform.localPosition;
				distancePosition.y = 0.555f;
				distanceGuiText.transform.localPosition = distancePosition;
			}
			if (teamCount == 2)
			{
				Vector3 overviewPosition = overviewCamera.transform.localPosition;
				overviewPosition.z = 28.6f;
				overviewCamera.transform.localPosition = overviewPosition;
				Vector3 distancePosition = distanceGuiText.transform.localPosition;
				distancePosition.y = 0.61f;
				distanceGuiText.transform.localPosition = distancePosition;
			}
			if (teamCount == 1)
			{
				Vector3 overviewPosition = overviewCamera.transform.localPosition;
				overviewPosition.z = 27.4f;
				overviewCamera.transform.localPosition = overviewPosition;
				Vector3 distancePosition = distanceGuiText.transform.localPosition;
				distancePosition.y = 0.66f;
				distanceGuiText.transform.localPosition = distancePosition;
			}
		}
		// The marker steps through rounds 2 to 8 with a 0.2 second pause after each step, about
		// 1.4 seconds in all, then returns to round 1 for the start of play.
		ChangeRoundMarker("two", 2);
		yield return new WaitForSeconds(0.2f);
		ChangeRoundMarker("three", 3);
		yield return new WaitForSeconds(0.2f);
		ChangeRoundMarker("four", 4);
		yield return new WaitForSeconds(0.2f);
		ChangeRoundMarker("five", 5);
		yield return new WaitForSeconds(0.2f);
		ChangeRoundMarker("six", 6);
		yield return new WaitForSeconds(0.2f);
		ChangeRoundMarker("seven", 7);
		yield return new WaitForSeconds(0.2f);
		ChangeRoundMarker("eight", 8);
		yield return new WaitForSeconds(0.2f);
		ChangeRoundMarker("one", 1);
		// In a game against the AI, spot 1 shows the first listed team and spot 2 shows the AI. If
		// the AI is the only team, arrTeams[0] is AI, so spot 1 keeps whatever texture it already
		// has.
		if (GLOBAL.teamAI == true)
		{
			if (object.Equals(arrTeams[0], "T1")) ScoreBoardSpot1.texture = teamOneSpot;
			if (object.Equals(arrTeams[0], "T2")) ScoreBoardSpot1.texture = teamTwoSpot;
			if (object.Equals(arrTeams[0], "T3")) ScoreBoardSpot1.texture = teamThreeSpot;
			if (object.Equals(arrTeams[0], "T4")) ScoreBoardSpot1.texture = teamFourSpot;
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
		// Without the AI, the hammer mark goes to the last used spot, for example spot 3 with
		// three teams. A single human team matches none of these cases, so no spot is enabled.
		if (GLOBAL.teamAI == false)
		{
			if (teamCount == 2)
			{
				if (object.Equals(arrTeams[0], "T1")) ScoreBoardSpot1.texture = teamOneSpot;
				if (object.Equals(arrTeams[0], "T2")) ScoreBoardSpot1.texture = teamTwoSpot;
				if (object.Equals(arrTeams[0], "T3")) ScoreBoardSpot1.texture = teamThreeSpot;
				if (object.Equals(arrTeams[0], "T4")) ScoreBoardSpot1.texture = teamFourSpot;
				if (object.Equals(arrTeams[1], "T1")) ScoreBoardSpot2.texture = teamOneSpot;
				if (object.Equals(arrTeams[1], "T2")) ScoreBoardSpot2.texture = teamTwoSpot;
				if (object.Equals(arrTeams[1], "T3")) ScoreBoardSpot2.texture = teamThreeSpot;
				if (object.Equals(arrTeams[1], "T4")) ScoreBoardSpot2.texture = teamFourSpot;
				ScoreBoardSpot1.enabled = true;
				ScoreBoardSpot2.enabled = true;
				spot1total.enabled = true;
				spot2total.enabled = true;
				HammerSpot1.enabled = false;
				HammerSpot2.enabled = true;
				HammerSpot3.enabled = false;
				HammerSpot4.enabled = false;
			}
			if (teamCount == 3)
			{
				if (object.Equals(arrTeams[0], "T1")) ScoreBoardSpot1.texture = teamOneSpot;
				if (object.Equals(arrTeams[0], "T2")) ScoreBoardSpot1.texture = teamTwoSpot;
				if (object.Equals(arrTeams[0], "T3")) ScoreBoardSpot1.texture = teamThreeSpot;
				if (object.Equals(arrTeams[0], "T4")) ScoreBoardSpot1.texture = teamFourSpot;
				if (object.Equals(arrTeams[1], "T1")) ScoreBoardSpot2.texture = teamOneSpot;
				if (object.Equals(arrTeams[1], "T2")) ScoreBoardSpot2.texture = teamTwoSpot;
				if (object.Equals(arrTeams[1], "T3")) ScoreBoardSpot2.texture = teamThreeSpot;
				if (object.Equals(arrTeams[1], "T4")) ScoreBoardSpot2.texture = teamFourSpot;
				if (object.Equals(arrTeams[2], "T1")) ScoreBoardSpot3.texture = teamOneSpot;
				if (object.Equals(arrTeams[2], "T2")) ScoreBoardSpot3.texture = teamTwoSpot;
				if (object.Equals(arrTeams[2], "T3")) ScoreBoardSpot3.texture = teamThreeSpot;
				if (object.Equals(arrTeams[2], "T4")) ScoreBoardSpot3.texture = teamFourSpot;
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
			if (teamCount == 4)
			{
				// With four teams, arrTeams is always T1 to T4 in order, so each spot's texture is
				// set directly without comparing entries.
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
		// Spot totals are zeroed and roundCount is advanced before the first team is chosen.
		spot1totalScore = 0;
		spot2totalScore = 0;
		spot3totalScore = 0;
		spot4totalScore = 0;
		roundCount++;
		// The first listed team starts. arrTeams needs at least one entry, or indexing [0] fails.
		// The element is cast to a string because the array holds untyped objects.
		GLOBAL.activeTeam = (string)arrTeams[0];
		GLOBAL.overLine = false;
		// The active stone is looked up by its tag, and roundFinished starts as true so the first
		// turn begins as a fresh round.
		GLOBAL.activeStone = GameObject.FindWithTag("ActiveStone");
		GLOBAL.roundFinished = true;
		// The active team's icon is made fully opaque, which undoes the 0.05 fade if it had one.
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
		// The help poster is shown for half a second with the help button lit, then both are
		// turned back off.
		HelpPoster.SetActiveRecursively(true);
		helpButton.texture = helpButtonON;
		yield return new WaitForSeconds(0.5f);
		HelpPoster.SetActiveRecursively(false);
		helpButton.texture = helpButtonOFF;
		// Training skips the rounds menu and goes straight to stone selection, because
		// stonesPerEnd has already been set above.
		if (GLOBAL.trainingModus == true)
			NewStoneSelector();
		else
			RoundsSelector();
		// Only the two landscape orientations are recorded. Face-up, portrait and unknown readings
		// leave iPadOriantation unchanged.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			iPadOriantation = "left";
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			iPadOriantation = "right";
	}

	/// <summary>
	/// Opens the rounds menu; its confirm buttons choose how many ends are played.
	/// </summary>
	public virtual void RoundsSelector()
	{
		selectRoundsPoster.SetActiveRecursively(true);
	}

	/// <summary>
	/// Opens the stone menu for the active team: its stone on the standard stone button and its
	/// bonus points, which the bonus menu reads back to price its items.
	/// </summary>
	public virtual void NewStoneSelector()
	{
		// stoneInPlay is cleared so the game treats the time the menu is open as having no stone
		// in motion.
		stoneInPlay = false;
		selectNewStonePoster.SetActiveRecursively(true);
		// The poster's GUI texture is switched on explicitly as well as activating the poster and
		// its children.
		selectNewStonePoster.guiTexture.enabled = true;
		// Only T1 to T4 have branches here. When AI is the active team, the standard stone icon
		// and points text keep their previous values.
		if (GLOBAL.activeTeam == "T1")
		{
			selectNewStoneStandard.texture = GLOBAL.newStoneAceIcon;
			BonusEquipmentPoints.text = GLOBAL.scoreBonusT1.ToString();
		}
		if (GLOBAL.activeTeam == "T2")
		{
			selectNewStoneStandard.texture = GLOBAL.newStoneCharlieIcon;
			BonusEquipmentPoints.text = GLOBAL.scoreBonusT2.ToString();
		}
		if (GLOBAL.activeTeam == "T3")
		{
			selectNewStoneStandard.texture = GLOBAL.newStoneDuffIcon;
			BonusEquipmentPoints.text = GLOBAL.scoreBonusT3.ToString();
		}
		if (GLOBAL.activeTeam == "T4")
		{
			selectNewStoneStandard.texture = GLOBAL.newStoneBakerIcon;
			BonusEquipmentPoints.text = GLOBAL.scoreBonusT4.ToString();
		}
		// The gadget menu shows the same points string that was just set for the equipment menu.
		BonusGadgetPoints.text = BonusEquipmentPoints.text;
	}

	/// <summary>
	/// Moves the scoreboard's round marker: plays its clip of that name and shows the round's
	/// number.
	/// </summary>
	public virtual void ChangeRoundMarker(string marker, float round)
	{
		// The clip with the given name is played. The float round is then compared exactly with 1
		// to 8, so any other value plays the clip without changing the number shown.
		roundMarker.animation.Play(marker);
		if (round == 1) roundMarker.set1();
		if (round == 2) roundMarker.set2();
		if (round == 3) roundMarker.set3();
		if (round == 4) roundMarker.set4();
		if (round == 5) roundMarker.set5();
		if (round == 6) roundMarker.set6();
		if (round == 7) roundMarker.set7();
		if (round == 8) roundMarker.set8();
	}
}
