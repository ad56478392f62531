using UnityEngine;
using Xunit;

/// <summary>The runway match, loaded by name after the menu's choice of teams: its own lines and house, the AI, the
/// team register, the binoculars, the jump ramp and the achievements its scoring reports.</summary>
public class RunwayTests : GameTest
{
	static GamePlayRUNWAY Game { get { return Script<GamePlayRUNWAY>(); } }
	static string Text(string name) { return Obj(name).guiText.text; }
	static string Tex(string name) { return Obj(name).guiTexture.texture.name; }
	static bool Shown(string name) { return Obj(name).active && Obj(name).guiTexture.enabled; }
	static Vector3 At(GameObject stone) { return stone.transform.position; }
	string Log { get { return output.ToString(); } }

	/// <summary>From the title screen: the players chosen in the main menu, arcade extras off unless asked, then the
	/// runway by name and a match of one end, at the stone menu.</summary>
	void OneEnd(string players = "OnePlayer", bool arcade = false)
	{
		Menu(arcade ? null : "selectArcadeButton", "playersButton", players);
		Run("load PlayRunway", "wait 2", "tap confirm1", "tap confirm1");
	}

	/// <summary>The player takes a standard stone and swipes it up the runway: 528 pixels draw it to the button.</summary>
	void Throw(int pixels) { Run("tap selectNewStoneStandard", "drag 500 100 500 " + (100 + pixels)); }

	/// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
	void Until(System.Func<bool> condition, float seconds = 40)
	{
		for (int i = 0; i < seconds * 20 && !condition(); i++) Run("wait 0.05");
	}

	static bool RampOpen { get { return Quaternion.Dot(Obj("JUMP").transform.rotation, Quaternion.identity) < 0.9999f; } }


	[Fact]
	public void ADrawToTheButtonScoresWithTheRunwaysHouseAndTheAIAnswersWhereOnlyPastTheTeeLineItMayBeSwept()
	{
		OneEnd();
		Assert.True(GLOBAL.RUNWAY && Shown("selectNewStonePoster"));
		Assert.False(Obj("JUMP").active);
		Throw(528);
		Run("wait 16");
		var stone = GLOBAL.activeStone;
		Assert.InRange(At(stone).z, 82.85f - 1.08f, 82.85f + 1.08f);
		Assert.Equal("InactiveStone", stone.tag);
		Assert.Equal(new[] { "6", "5", "11" }, new[] { Text("ScorePosterDistance"), Text("ScorePosterGlossary"), Text("GuiBonusT1") });
		Assert.Equal("buttonTex", Tex("GLOSSARY"));
		Assert.StartsWith("bonusMusic", Game.audio.clip.name);
		Assert.True(Obj("scorePoster").active && Shown("scorePosterButton"));
		Run("tap scorePosterButton");
		Assert.Equal("AI", GLOBAL.activeTeam);
		var ai = GLOBAL.activeStone;
		// The player's brush acts on the AI's stone only past the house centre.
		Until(() => At(ai).z > 60);
		Run("drag 250 100 10 100");
		Assert.Equal(0.5f, Obj("brushButton").audio.pitch);
		Until(() => At(ai).z > 82.85f);
		Run("drag 250 100 10 100");
		Assert.True(Obj("brushButton").audio.pitch > 0.5f);
		Until(() => Shown("scorePosterButton"));
		Assert.Equal("AI", ai.GetComponent<StoneOwner>().stoneOwnerTeam);
		Assert.True(Vector3.Distance(At(ai), Obj("HouseCenter").transform.position) < 4.769f);
		// It took the player's stone out.
		Assert.False(stone);
		Run("tap scorePosterButton");
		Assert.Equal("T1", GLOBAL.activeTeam);
		Assert.True(Shown("selectNewStonePoster"));
	}

	[Fact]
	public void StonesShortOfTheHogLineOrPastTheBackLineAreFaultsAndAnEndOfFaultsEndsInADuel()
	{
		OneEnd("TwoPlayer");
		GLOBAL.scoreBonusT1 = 5;
		Throw(600);
		var stone = GLOBAL.activeStone;
		// At the back line its edge meets the board, and it bounces back.
		Until(() => stone.rigidbody.velocity.z < 0, 15);
		Run("wait 0.1");
		Assert.Equal("faultStone", stone.tag);
		Assert.True(Obj("MetalBoard").audio.isPlaying);
		Assert.InRange(At(stone).z, 89, 90.33f);
		Run("wait 3");
		Assert.False(stone);
		Assert.Equal(new[] { 4, 1 }, new[] { GLOBAL.scoreBonusT1, GLOBAL.faultsT1 });
		string order = "";
		for (int turn = 1; turn < 8; turn++)
		{
			Run("tap scorePosterButton");
			order += GLOBAL.activeTeam + " ";
			Throw(460);
			stone = GLOBAL.activeStone;
			Run("wait 14");
			Assert.InRange(At(stone).z, 50, 66.65f);
		}
		Assert.Equal("T2 T1 T2 T1 T2 T1 T2 ", order);
		Assert.Equal(new[] { 4, 4 }, new[] { GLOBAL.faultsT1, GLOBAL.faultsT2 });
		Assert.Empty(GameObject.FindGameObjectsWithTag("InactiveStone"));
		Run("tap scorePosterButton");
		Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { Text("spot1_7"), Text("spot2_7"), Text("spot1total"), Text("spot2total") });
		Run("tap scoreEndButton");
		Assert.True(GLOBAL.duell && Obj("duellPoster").active);
		Assert.False(GLOBAL.gameFinished);
		Run("tap duellPoster", "wait 3");
		Assert.False(GLOBAL.duell);
		Assert.True(Obj("selectRoundsPoster").active);
	}

	[Fact]
	public void AfterTheEndTheWinnerPosterLeadsToTheSuitcaseAndTheRunwayIsPlayedAgain()
	{
		OneEnd();
		string order = "";
		for (int turn = 0; turn < 4; turn++)
		{
			order += GLOBAL.activeTeam + " ";
			Throw(528);
			Run("wait 16", "tap scorePosterButton");
			order += GLOBAL.activeTeam + " ";
			Run("wait 25", "tap scorePosterButton");
		}
		Assert.Equal("T1 AI T1 AI T1 AI T1 AI ", order);
		Assert.Equal(8, GLOBAL.ends);
		Assert.Equal("0", Text("spot1_7"));
		Assert.Equal(Text("spot2_7"), Text("spot2total"));
		Assert.NotEqual("0", Text("spot2total"));
		Run("tap scoreEndButton");
		Assert.True(GLOBAL.gameFinished && Shown("winnerPosterGUI"));
		Run("tap winnerPosterGUI", "drag 400 300 600 300", "wait 0.5");
		Assert.True(Obj("winnerSuitcase").active && Obj("goldLight").animation.isPlaying);
		Assert.NotEqual(0, Obj("suitcase").transform.eulerAngles.y);
		Run("tap winnerPosterReply", "wait 3");
		Assert.False(GLOBAL.gameFinished);
		Assert.True(Obj("selectRoundsPoster").active);
	}

	[Fact]
	public void ATwoFingerSlideCurlsOnlyBeforeZ40AndACurledStoneComesAroundAGuard()
	{
		OneEnd("TwoPlayer");
		Assert.False(Shown("showAchievementsButton"));
		var guard = Place(Game.standardStone, "T2", 2.6f, 70);
		Throw(528);
		Run("wait 1", "drag 500 300 620 300 2");
		Assert.Equal(1f, Game.curlRotation, 2);
		var stone = GLOBAL.activeStone;
		// It is scored as soon as it stops, well before the turn's 2000-frame safety stop.
		Until(() => Shown("scorePosterButton"), 19);
		Assert.True(Shown("scorePosterButton") && At(stone).x > 2);
		Assert.Equal("InactiveStone", guard.tag);
		Assert.Equal("comeAroundTex", Tex("GLOSSARY"));
		Assert.Contains("Game Center: achievement CurlBehind reported at 100%", Log);
		// Its record shows the achievements button, which opens Game Center's list.
		Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetFloat("CurlBehind"));
		Assert.True(Shown("showAchievementsButton"));
		Run("tap showAchievementsButton");
		Assert.Contains("Game Center: achievements shown", Log);
		Assert.False(Shown("showAchievementsButton"));
		// Past z 40 a slide no longer curls; the brush sweeps the stone on past the house centre.
		Run("tap scorePosterButton");
		Throw(528);
		Run("wait 4.5");
		Assert.True(At(GLOBAL.activeStone).z > 40);
		Run("drag 500 300 620 300 2", "drag 250 100 10 100", "drag 250 100 10 100");
		Assert.Equal(0, Game.curlRotation);
		stone = GLOBAL.activeStone;
		Until(() => Shown("scorePosterButton"));
		Assert.Equal(0, At(stone).x);
		Assert.True(At(stone).z > 83.5f);
	}

	[Fact]
	public void ButtonLandingsAreCountedAndReportedToGameCenter()
	{
		PlayerPrefs.SetFloat("totalButtonLandings", 4);
		OneEnd();
		Throw(528);
		Run("wait 16");
		Assert.Equal(5, PlayerPrefs.GetFloat("totalButtonLandings"));
		Assert.Contains("Game Center: achievement 100Buttons reported at 5%", Log);
		// The stone taken counts towards the stones-played achievements.
		Assert.Contains("Game Center: achievement 1000StonesPlayed reported at 0.1%", Log);
		Assert.Contains("Game Center: achievement 2000StonesPlayed reported at 0.05%", Log);
		Run("tap scorePosterButton", "wait 25", "tap scorePosterButton");
		// The tenth button of the game completes an achievement.
		GLOBAL.buttonsT1 = 9;
		Throw(528);
		Run("wait 16");
		Assert.Contains("Game Center: achievement OnTheButton10 reported at 100%", Log);
	}

	[Fact]
	public void InTrainingTheTutorialStepsFromTheStoneMenuThroughTheDragAndTheReleaseToTheCurl()
	{
		Menu("trainingButton");
		Run("load PlayRunway", "wait 2", "tap tutorialButton");
		Run("tap selectNewStoneStandard");
		Assert.StartsWith("GREAT!", Text("tutorialPromtText"));
		Run("drag 500 100 520 130", "wait 1");
		Assert.StartsWith("Good!", Text("tutorialPromtText"));
		Run("drag 500 100 500 628", "wait 1");
		Assert.StartsWith("immediately", Text("tutorialPromtText"));
		Run("drag 500 300 620 300 2");
		Assert.Equal(4, GLOBAL.tutorialPhase);
	}

	[Fact]
	public void ATeamIconOpensTheRegisterWhoseSavedNameAndLogoShowAtOnceAndInTheNextMatches()
	{
		OneEnd("TwoPlayer");
		Run("tap teamTwoIcon");
		Assert.True(Obj("registerUserMenu").active);
		// The text field shows once the panel's opening clip has played.
		Run("type Owls", "wait 1", "type Hawks", "tap Logo2");
		Assert.Equal("PlayerTwoIcon_1", Tex("teamTwoIcon"));
		Run("touch 815 441");
		Assert.Equal(new[] { "Hawks", "Hawks" }, new[] { Text("GuiNameT2"), PlayerPrefs.GetString("T2_NAME") });
		Assert.Equal(1, PlayerPrefs.GetFloat("T2_LOGO"));
		Run("wait 1.1");
		Assert.False(Obj("registerUserMenu").active || Obj("Logo1").active);
		// Cancel keeps the saved name and logo.
		Run("tap teamTwoIcon", "wait 1", "type Owls", "tap Logo1", "touch 720 441", "wait 1.1");
		Assert.Equal(new[] { "Hawks", "Hawks" }, new[] { Text("GuiNameT2"), PlayerPrefs.GetString("T2_NAME") });
		Assert.Equal(1, PlayerPrefs.GetFloat("T2_LOGO"));
		Assert.Equal("PlayerTwoIcon_1", Tex("teamTwoIcon"));
		Assert.False(Obj("registerUserMenu").active);
		// Back to the menu, then a hangar match, a runway match and the galaxy mode.
		Run("tap helpButton", "tap endButton", "tap endButton", "wait 2", "tap playersButton", "tap TwoPlayer", "tap startGameButton", "wait 2");
		Assert.Equal(new[] { "Hawks", "PlayerTwoIcon_1" }, new[] { Text("GuiNameT2"), Tex("teamTwoIcon") });
		Run("load PlayRunway", "wait 1");
		Assert.Equal(new[] { "Hawks", "PlayerTwoIcon_1" }, new[] { Text("GuiNameT2"), Tex("teamTwoIcon") });
		Run("load Aircraft", "wait 2");
		Assert.Equal(new[] { "Hawks", "teamTwoIcon_1" }, new[] { Text("GuiNameT2"), Tex("teamTwoIconGUI") });
		Assert.True(Obj("GuiNameT2").guiText.enabled);
	}

	[Fact]
	public void ASavedNameIsRubbedOutWithBackspacesAndTypedOver()
	{
		PlayerPrefs.SetString("T2_NAME", "Owls");
		OneEnd("TwoPlayer");
		Run("tap teamTwoIcon", "wait 1", @"type \b\b\b\bHawks", "touch 815 441");
		Assert.Equal("Hawks", PlayerPrefs.GetString("T2_NAME"));
	}

	[Fact]
	public void TheBinocularsZoomInWithTheCrossHairWhileTheStoneIsFarAndOutAgain()
	{
		OneEnd();
		var view = Obj("mainCamera").camera;
		Run("tap binoculars");
		Assert.Equal(25, view.fieldOfView);
		Assert.True(Shown("binocularsSHADE") && Shown("crossHair"));
		Assert.True(Obj("binocularsObject").active && Obj("binocularsObject").audio.isPlaying);
		Throw(528);
		Run("wait 3");
		Assert.True(Shown("crossHair"));
		Assert.Equal(7, view.transform.eulerAngles.x, 1);
		Run("wait 8");
		Assert.False(Shown("crossHair"));
		Run("tap binoculars");
		Assert.Equal(75, view.fieldOfView);
		Assert.False(Shown("binocularsSHADE") || Shown("crossHair") || Obj("binocularsObject").active);
	}

	[Fact]
	public void TheRampOpensAndClosesAndAStoneThatJumpsOffItHasItsLengthRecorded()
	{
		OneEnd("TwoPlayer", arcade: true);
		Until(() => RampOpen);
		Throw(528);
		var stone = GLOBAL.activeStone;
		float top = 0;
		for (int i = 0; i < 30; i++) { Run("wait 0.1"); top = System.Math.Max(top, At(stone).y); }
		Assert.True(top > 1);
		// Longer than the 5 m a stone covers in the half second before the measure starts, as over the closed ramp.
		float best = PlayerPrefs.GetFloat("LongestJump");
		Assert.InRange(best, 8, 20);
		Assert.Equal("NEW BEST LENGTH: " + best + " m", Text("distanceJumpText"));
		Assert.DoesNotContain("AirAce100", Log);
		Until(() => !RampOpen);
		Assert.False(RampOpen);
		// A jump of a hundred metres, further than the runway is long (the board stops a stone at its end): the stone is
		// carried aside while in the air.
		Until(() => Shown("scorePosterButton"));
		Run("tap scorePosterButton");
		Until(() => RampOpen);
		Throw(528);
		stone = GLOBAL.activeStone;
		Until(() => GLOBAL.jumpStatus, 5);
		stone.transform.position = At(stone) + new Vector3(100, 0, 0);
		Run("wait 1");
		Assert.True(PlayerPrefs.GetFloat("LongestJump") >= 100);
		Assert.Contains("Game Center: achievement AirAce100 reported at 100%", Log);
	}
}
