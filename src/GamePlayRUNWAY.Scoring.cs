using UnityEngine;
using System.Collections;

public partial class GamePlayRUNWAY : MonoBehaviour
{
	/// <summary>
	/// Scores the active stone once it stops. "fault" or a stone short of z 66.65 that hit no
	/// opponent loses a bonus point and is destroyed; otherwise it earns distance points and
	/// glossary words, then showPlayerScore runs.
	/// A stone is scored once: one that breaks on the back board reports its fault from
	/// StandardStone and again from the CrackedStone that replaces it, so calcStatus, set again by
	/// NewStone, lets only the first start through.
	/// </summary>
	public IEnumerator calcScore(string stoneClass)
	{
		if (calcStatus == false) yield break;
		calcStatus = false;
		bool doNotDestroy = false;

		HEAVY.enabled = false;
		HEAVY.animation.Stop();
		brushButton.audio.loop = false;
		brushButton.audio.Pause();
		GLOBAL.initTouchRound = false;

		// && binds tighter than ||, so any "fault" takes this branch whatever its position or
		// hits.
		if (stoneClass == "fault" || GLOBAL.activeStone.transform.position.z < 66.65f && GLOBAL.didHitOpponentStone == false)
		{
			doNotDestroy = true;
			if (GLOBAL.activeTeam == "T1")
			{
				if (GLOBAL.scoreBonusT1 > 0)
				{
					GLOBAL.scoreBonusT1 += -1;
				}
				// faultActivated stays true after this, so only the first fault adds to a team's
				// fault count until something else clears the flag; the bonus point is still taken
				// each time.
				if (GLOBAL.faultActivated == false)
				{
					GLOBAL.faultsT1 += 1;
				}
			}
			if (GLOBAL.activeTeam == "T2")
			{
				if (GLOBAL.scoreBonusT2 > 0)
				{
					GLOBAL.scoreBonusT2 += -1;
				}
				if (GLOBAL.faultActivated == false)
				{
					GLOBAL.faultsT2 += 1;
				}
			}
	
			if (GLOBAL.activeTeam == "T3")
			{
				if (GLOBAL.scoreBonusT3 > 0)
				{
					GLOBAL.scoreBonusT3 += -1;
				}
				if (GLOBAL.faultActivated == false)
				{
					GLOBAL.faultsT3 += 1;
				}
			}
	
			if (GLOBAL.activeTeam == "T4")
			{
				if (GLOBAL.scoreBonusT4 > 0)
				{
					GLOBAL.scoreBonusT4 += -1;
				}
				if (GLOBAL.faultActivated == false)
				{
					GLOBAL.faultsT4 += 1;
				}
			}
	
			// The AI keeps no fault count, only its bonus is reduced.
			if (GLOBAL.activeTeam == "AI")
			{
				if (GLOBAL.scoreBonusAI > 0)
				{
					GLOBAL.scoreBonusAI += -1;
				}
			}
			GLOBAL.faultActivated = true;
		}
		else
		{
			// Cleared here so the next stone's short-of-line check starts fresh.
			GLOBAL.didHitOpponentStone = false;
			// Calculate Score - Closer to the target, higher the stone score
			var stonePosition = Vector3.Distance(HouseCenter.transform.position,GLOBAL.activeStone.transform.position);
			// Points fall as the stone moves away from the centre: at 1.0 units it earns 6, at 4.0
			// it earns 3.
			var distanceFromButton = 7 - stonePosition;
			float scoreEarned = 0f;

			// Beyond 4.769 units the stone scores nothing; the lowest award is about 2.23.
			if (stonePosition < 4.769f)
			{
				scoreEarned = distanceFromButton;
			}

			//BONUS ACHEIVED - audio
			if (stonePosition < 2f)
			{
				// Upper bound is exclusive, so values 0 to 5 each pick one of the six clips.
				var bonusSound = Random.Range(0,6);
				if (bonusSound == 0) {
					audio.clip = bonusMusicOne;
				}
				if (bonusSound == 1) {
					audio.clip = bonusMusicTwo;
				}
				if (bonusSound == 2) {
					audio.clip = bonusMusicThree;
				}
				if (bonusSound == 3) {
					audio.clip = bonusMusicFour;
				}
				if (bonusSound == 4) {
					audio.clip = bonusMusicFive;
				}
				if (bonusSound == 5) {
					audio.clip = bonusMusicSix;
				}
				audio.Play();
				GLOSSARY.audio.Play();
			}

			// The Glossary appears when close to the button, a word appears saying what has been done ie. biter, comearound etc.
			var positionStone = mainCamera.camera.WorldToScreenPoint(GLOBAL.activeStone.transform.position); //convert stone position to screen
			// Smaller screens use a narrower glossary texture, so it is offset by 40 pixels
			// instead of 320 to sit over the stone.
			if (deviceGeneration == "iPodTouch1Gen" || deviceGeneration == "iPodTouch2Gen" || deviceGeneration == "iPhone" || deviceGeneration == "iPhone3G" || deviceGeneration == "iPhone3GS" || deviceGeneration == "iPodTouch3Gen") { //if ipod // mini size glossary
				var glossaryInset = GLOSSARY.guiTexture.pixelInset;
				glossaryInset.x = positionStone.x - 40; // position over the center- the glossary
				GLOSSARY.guiTexture.pixelInset = glossaryInset;
				glossaryInset = GLOSSARY.guiTexture.pixelInset;
				glossaryInset.y = positionStone.y + 10; // position over the center- the glossary
				GLOSSARY.guiTexture.pixelInset = glossaryInset;
			}
			else { // ipad
				var glossaryInset = GLOSSARY.guiTexture.pixelInset;
				glossaryInset.x = positionStone.x - 320; // position over the center- the glossary
				GLOSSARY.guiTexture.pixelInset = glossaryInset;
				glossaryInset = GLOSSARY.guiTexture.pixelInset;
				glossaryInset.y = positionStone.y + 10; // position over the center- the glossary
				GLOSSARY.guiTexture.pixelInset = glossaryInset;
			}

			// The biter ring lies between 4 and 4.769 units, the outer edge of the scoring area.
			if (stonePosition < 4.769f && stonePosition > 4f) { // if biter glossary
				GLOBAL.glossaryBiter = true; // enable biter glossary word for glow
				GLOSSARY.texture = biterTex; 
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
				GLOSSARY.audio.Play();
			}

			if (stonePosition < 1.08f) { // if button glossary
				// Waits so the biter word is seen before the button word replaces it.
				if (GLOBAL.glossaryBiter == true) {
					yield return new WaitForSeconds(1);
				}
				GLOBAL.glossaryButton = true; // enable button glosssary for glow
				GLOSSARY.texture = buttonTex; 
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
				GLOSSARY.audio.Play();
			}

			if (GLOBAL.glossaryTakeOut == 1) {
	
				// Each takeout word waits a second after a biter or button word so the words show
				// in turn.
				if (GLOBAL.glossaryBiter == true || GLOBAL.glossaryButton == true) {
					yield return new WaitForSeconds(1);
				}
				// Disabling before the texture swap restarts the glossary display with the new
				// word.
				GLOSSARY.enabled = false;	
				GLOSSARY.texture = takeoutTex; 
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
			}

			if (GLOBAL.glossaryTakeOut == 2) {

				if (GLOBAL.glossaryBiter == true || GLOBAL.glossaryButton == true) {
					yield return new WaitForSeconds(1);
				}
				GLOSSARY.enabled = false;						
				GLOSSARY.texture = takeoutDoubleTex; 
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
				GLOSSARY.audio.Play();
			}
			
			if (GLOBAL.glossaryTakeOut == 3) {// if takeout triple glossary
			
				if (GLOBAL.glossaryBiter == true || GLOBAL.glossaryButton == true) {
					yield return new WaitForSeconds(1);
				}

				GLOSSARY.enabled = false;						
				GLOSSARY.texture = takeoutTrippleTex; 
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
				audio.Play();
				GLOSSARY.audio.Play();
			}

			//COME AROUND
			var comeAroundLoc = GLOBAL.activeStone.transform.position.x;

			// The checker is moved to the stone's x and enabled briefly; a hit on an
			// "InactiveStone" sets hitObjectNameTag, marking a come around.
			ComeAroundChecker.transform.position = WithX(ComeAroundChecker.transform.position, comeAroundLoc); // set the position of the comearound checker
			yield return new WaitForSeconds(.2f);

	
			// Extra delay lets earlier glossary words finish before the come around word can
			// replace them.
			if (GLOBAL.glossaryTakeOut == 1|| GLOBAL.glossaryTakeOut == 2 || GLOBAL.glossaryTakeOut == 3 || GLOBAL.glossaryBiter == true || GLOBAL.glossaryButton == true) {
				yield return new WaitForSeconds(0.8f);
			}


			ComeAroundChecker.SetActiveRecursively(true);
			yield return new WaitForSeconds(.3f);

			if (GLOBAL.hitObjectNameTag == "InactiveStone") {
				GLOBAL.glossaryComeAround = true;
				GLOSSARY.enabled = false;						
				GLOSSARY.texture = comeAroundTex; 
				GLOSSARY.enabled = true;
				GLOSSARY.animation.Play();
			}

			ComeAroundChecker.SetActiveRecursively(false); // disable comearound checker

			if (GLOBAL.activeTeam == "T1") { // the active team gets the awarded score.
				// Score is cast to int, dropping the fraction: 5.8 earned on a bonus of 2 gives 7.
				GLOBAL.scoreBonusT1 = (int)(GLOBAL.scoreBonusT1 + scoreEarned); // stone score
			}
			if (GLOBAL.activeTeam == "T2") { // the active team gets the awarded score.
				GLOBAL.scoreBonusT2 = (int)(GLOBAL.scoreBonusT2 + scoreEarned); // stone score
			}
			if (GLOBAL.activeTeam == "T3") { // the active team gets the awarded score.
				GLOBAL.scoreBonusT3 = (int)(GLOBAL.scoreBonusT3 + scoreEarned); // stone score
			}
			if (GLOBAL.activeTeam == "T4") { // the active team gets the awarded score.
				GLOBAL.scoreBonusT4 = (int)(GLOBAL.scoreBonusT4 + scoreEarned); // stone score
			}

			if (GLOBAL.activeTeam == "AI") { // the active team gets the awarded score.
				GLOBAL.scoreBonusAI = (int)(GLOBAL.scoreBonusAI + scoreEarned); // stone score
			}

			// Shows only this stone's distance points, truncated the same way as the team score.
			var guiScoreLocalBonus = 0; // dummy variable for display

			guiScoreLocalBonus = (int)(guiScoreLocalBonus + scoreEarned); // detail score
			ScorePosterDistance.text = guiScoreLocalBonus.ToString(); // poster distance text

			//Low? - put the low sign on its back
			if (stonePosition < 34) {
				if (GLOBAL.activeStone) { // if A stone
					GLOBAL.activeStone.BroadcastMessage("SetLow", 0);
				}
			}
		}

		// flag a fault stone and destroy it
		if (GLOBAL.activeStone) {
	
			// Retagged before destruction so later stones and the come around checker treat it as
			// already played.
			GLOBAL.activeStone.tag = "InactiveStone";

			if (doNotDestroy == true) {
				doNotDestroy = false;
				if (stoneClass == "fault") {
					// A fault stone stays two seconds before removal; a short stone only half a
					// second.
					yield return new WaitForSeconds(2); // wait before destroying stone
				}
				else {
					yield return new WaitForSeconds(0.5f); // wait before destroying stone
				}

				Destroy(GLOBAL.activeStone);	
			}	
	
		}

		// Reset before the score display so the next throw starts with an empty power bar.
		forceMeterFill.guiTexture.pixelInset = new Rect (-25,-240,18,0); // reset the power bar
		StartCoroutine (showPlayerScore());  // show the score
	}


	/// <summary>
	/// Adds glossary bonus points for the shot, updates team stats and achievements, clears every
	/// glossary flag, then shows the team score glow for one second.
	/// </summary>
	public IEnumerator showPlayerScore() {

		HELP.enabled = false;
		StoneFunctionButton.enabled = false;
		brush.transform.position = WithX(brush.transform.position, 0); // reset the brush
		brush.transform.position = WithZ(brush.transform.position, 15);
		scorePosterButton.enabled = true;
		scorePoster.SetActiveRecursively(true);
	 
		// count the glossary scores
		var glossaryScore = 0;
		if (GLOBAL.glossaryComeAround == true) {
			glossaryScore += 2;
			// The PlayerPrefs value of 1 marks an achievement already reported, so it is sent only
			// once.
			if (GLOBAL.gameCenterEnabled == true && PlayerPrefs.GetFloat ("CurlBehind") != 1) {
				var reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
				reportAchievementsVar.MyReportAchievement("CurlBehind", 100);
			}
		}
		if (GLOBAL.glossaryBiter == true) {
			glossaryScore += 1;
			if (GLOBAL.activeTeam == "T1") {
				GLOBAL.bitersT1 += 1;
			}
			if (GLOBAL.activeTeam == "T2") {
				GLOBAL.bitersT2 += 1;
			}
			if (GLOBAL.activeTeam == "T3") {
				GLOBAL.bitersT3 += 1;
			}
			if (GLOBAL.activeTeam == "T4") {
				GLOBAL.bitersT4 += 1;
			}			
			
		}
		if (GLOBAL.glossaryDraw == true) {
			glossaryScore += 1;
		}
		if (GLOBAL.glossaryDrawRaise == true) {
			glossaryScore += 1;
		}
		if (GLOBAL.glossaryHeavy == true) {
			glossaryScore += 1;
		}

		if (GLOBAL.glossaryTakeOut == 1) {
			glossaryScore += 1;
			print("takeout score added");
			if (GLOBAL.activeTeam == "T1") {
				GLOBAL.takeoutsT1 += 1;

			}
			if (GLOBAL.activeTeam == "T2") {
				GLOBAL.takeoutsT2 += 1;
				
			}
			if (GLOBAL.activeTeam == "T3") {
				GLOBAL.takeoutsT3 += 1;
				
			}
			if (GLOBAL.activeTeam == "T4") {
				GLOBAL.takeoutsT4 += 1;
				
			}
		}
		if (GLOBAL.glossaryTakeOut == 2) {
			glossaryScore += 2;
			if (GLOBAL.activeTeam == "T1") {
				GLOBAL.takeoutsT1 += 2;
			
			}
			if (GLOBAL.activeTeam == "T2") {
				GLOBAL.takeoutsT2 += 2;
				
			}
			if (GLOBAL.activeTeam == "T3") {
				GLOBAL.takeoutsT3 += 2;
				
			}
			if (GLOBAL.activeTeam == "T4") {
				GLOBAL.takeoutsT4 += 2;
				
			}
			if (GLOBAL.gameCenterEnabled == true && PlayerPrefs.GetFloat ("TheDouble") != 1) {
				var reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
				reportAchievementsVar.MyReportAchievement("TheDouble", 100);
			}
		}
		if (GLOBAL.glossaryTakeOut == 3) {
			glossaryScore += 3;
			if (GLOBAL.activeTeam == "T1") {
				GLOBAL.takeoutsT1 += 3;
			
			}
			if (GLOBAL.activeTeam == "T2") {
				GLOBAL.takeoutsT2 += 3;
				
			}
			if (GLOBAL.activeTeam == "T3") {
				GLOBAL.takeoutsT3 += 3;
			
			}
			if (GLOBAL.activeTeam == "T4") {
				GLOBAL.takeoutsT4 += 3;
			
			}
			if (GLOBAL.gameCenterEnabled == true && PlayerPrefs.GetFloat ("TheTriple") != 1) {
				var reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
				reportAchievementsVar.MyReportAchievement("TheTriple", 100);
			}
		}
	
		if (GLOBAL.glossaryButton == true) {
			glossaryScore += 5;
			// Lifetime count kept in PlayerPrefs across games, reported as progress toward
			// 100Buttons.
			var totalButtonLandings = PlayerPrefs.GetFloat("totalButtonLandings") + 1;
			PlayerPrefs.SetFloat ("totalButtonLandings", totalButtonLandings);
			if (GLOBAL.activeTeam == "T1") {
				GLOBAL.buttonsT1 += 1;

			}
			if (GLOBAL.activeTeam == "T2") {
				GLOBAL.buttonsT2 += 1;
				
			}
			if (GLOBAL.activeTeam == "T3") {
				GLOBAL.buttonsT3 += 1;
				
			}
			if (GLOBAL.activeTeam == "T4") {
				GLOBAL.buttonsT4 += 1;
				
			}
			// achievements
			if (GLOBAL.gameCenterEnabled == true) {
				// Counts buttons across all four teams in this game, not only the active one.
				if (PlayerPrefs.GetFloat ("OnTheButton10") != 1 && GLOBAL.buttonsT1 + GLOBAL.buttonsT2 + GLOBAL.buttonsT3 + GLOBAL.buttonsT4 >= 10) {
					var reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
					reportAchievementsVar.MyReportAchievement("OnTheButton10", 100);
				}
				if (PlayerPrefs.GetFloat ("100Buttons") != 1) {
					var reportAchievementsVar = (reportAchievements)GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
					reportAchievementsVar.MyReportAchievement("100Buttons", totalButtonLandings);
				}
			}
		}
	
		// Flags cleared before the next stone so no word is scored twice.
		GLOBAL.glossaryComeAround = false;
		GLOBAL.glossaryBiter = false;
		GLOBAL.glossaryButton = false; // reset button glossary
		GLOBAL.glossaryDraw = false;
		GLOBAL.glossaryDrawRaise = false;
		GLOBAL.glossaryHeavy = false;
		GLOBAL.glossaryTakeOut = 0;
	

		// A team's bonus may be zero after faults; the glow shows only when it is positive.
		if (GLOBAL.activeTeam == "T1") {
			GLOBAL.scoreBonusT1 += glossaryScore;
			GuiBonusT1.text = GLOBAL.scoreBonusT1.ToString(); // keep count of the glossary achievment/bonus score
			if (GLOBAL.scoreBonusT1 > 0) {
				teamOneScoreGlow.SetActiveRecursively(true); //show score glow
			}
		}
		if (GLOBAL.activeTeam == "T2") {
			GLOBAL.scoreBonusT2 += glossaryScore;
			GuiBonusT2.text = GLOBAL.scoreBonusT2.ToString(); // keep count of the glossary achievment/bonus score
			if (GLOBAL.scoreBonusT2 > 0) {
				teamTwoScoreGlow.SetActiveRecursively(true); //show score glow
			}
		}
	
		if (GLOBAL.activeTeam == "T3") {
			GLOBAL.scoreBonusT3 += glossaryScore;
			GuiBonusT3.text = GLOBAL.scoreBonusT3.ToString(); // keep count of the glossary achievment/bonus score
			if (GLOBAL.scoreBonusT3 > 0) {
				teamThreeScoreGlow.SetActiveRecursively(true); //show score glow
			}
		}
	
		if (GLOBAL.activeTeam == "T4") {
			GLOBAL.scoreBonusT4 += glossaryScore;
			GuiBonusT4.text = GLOBAL.scoreBonusT4.ToString(); // keep count of the glossary achievment/bonus score
			if (GLOBAL.scoreBonusT4 > 0) {
				teamFourScoreGlow.SetActiveRecursively(true); //show score glow
			}
		}
	
		if (GLOBAL.activeTeam == "AI") {
			GLOBAL.scoreBonusAI += glossaryScore;
			GuiBonusAI.text = GLOBAL.scoreBonusAI.ToString(); // keep count of the glossary achievment/bonus score
			if (GLOBAL.scoreBonusAI > 0) {
				teamAIScoreGlow.SetActiveRecursively(true); //show score glow
			}
		}
	
		ScorePosterGlossary.text = glossaryScore.ToString(); // poster glossary score
		// All glows are switched off after a second, whichever team was lit.
		yield return new WaitForSeconds(1);
		teamOneScoreGlow.SetActiveRecursively(false); // kill the glow - score seen
		teamTwoScoreGlow.SetActiveRecursively(false);
		teamThreeScoreGlow.SetActiveRecursively(false);
		teamFourScoreGlow.SetActiveRecursively(false);
		teamAIScoreGlow.SetActiveRecursively(false);
    }
}
