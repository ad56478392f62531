/*
 * Opens the in-game menu with helpButton during a hangar match and checks its buttons. It reads
 * pause state from GLOBAL.gamePaused, Time.timeScale and AudioListener.pause, and it also checks
 * saved PlayerPrefs and the ON/OFF names of button textures. Match and StartFromMenu bring a
 * one-player match with arcade off to the stone menu. StartFromMenu is used again after the end
 * button has returned to the menu. Some panels pause the game while they are open and resume it on
 * closing, while settings leaves it running. The ad test checks the captured output log instead of
 * the scene.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The in-game menu on the help poster: pause, statistics, settings, instructions, rules, the end of the match and the ad banner.</summary>
public class InGameMenuTests : GameTest
{
	static bool Shown(string name) { return Obj(name).active && Obj(name).guiTexture.enabled; }
	static string Tex(string name) { return Obj(name).guiTexture.texture.name; }
	static string Text(string name) { return Obj(name).guiText.text; }

	/// <summary>From the title screen to a one-player hangar match without arcade extras, one end, at the stone menu.</summary>
	void Match()
	{
		Menu("selectArcadeButton");
		StartFromMenu();
	}

	/// <summary>The player chooses one player in the main menu and starts.</summary>
	void StartFromMenu() { Run("tap playersButton", "tap OnePlayer", "tap startGameButton", "wait 2", "tap confirm1", "tap confirm1"); }

	/// <summary>
	/// Collects the rigidbodies of every object tagged stage and skips those that have none.
	/// </summary>
	static Rigidbody[] StageBodies() { return GameObject.FindGameObjectsWithTag("stage").Select(o => o.rigidbody).Where(r => r != null).ToArray(); }

	[Fact]
	public void TheHelpButtonOpensTheMenuThePauseButtonHoldsTheStoneAndClosingResumes()
	{
		Match();
		Assert.False(Obj("HelpPoster").active || Obj("pauseButton").active);
		// The stone gets half a second to move before the menu opens, so the pause has motion to
		// hold.
		Run("tap selectNewStoneStandard", "drag 500 100 500 380", "wait 0.5", "tap helpButton");
		Assert.True(Obj("HelpPoster").active && Shown("pauseButton") && Shown("endButton"));
		Assert.Equal("helpButtonON", Tex("helpButton"));
		Run("tap pauseButton");
		Assert.True(GLOBAL.gamePaused && AudioListener.pause);
		// A time scale of 0 freezes physics, so the stone keeps its exact position through the 1 s
		// wait.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Obj("pauseMessage").guiText.enabled && Shown("pauseBack"));
		var held = GLOBAL.activeStone.transform.position;
		Run("wait 1");
		Assert.Equal(held, GLOBAL.activeStone.transform.position);
		// The other buttons wait while the pause button holds the game; the help button still closes the menu.
		Run("tap statsButton");
		Assert.False(Obj("statsMain").active);
		Run("tap helpButton");
		Assert.False(Obj("HelpPoster").active || GLOBAL.gamePaused || AudioListener.pause);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("helpButtonOFF", Tex("helpButton"));
		Run("wait 0.5");
		// Closing the menu puts the time scale back to 1, and the stone moves on.
		Assert.True(GLOBAL.activeStone.transform.position.z > held.z);
	}

	[Fact]
	public void StatisticsShowTheSavedTotalsAndThisGamesCountsWhilePaused()
	{
		PlayerPrefs.SetFloat("totalGamesPlayed", 7);
		PlayerPrefs.SetFloat("totalButtonLandings", 3);
		Match();
		// A minute passes before the throw, so currentGameTime is expected to read 1. The
		// 380-pixel throw counts as a button landing.
		Run("wait 60", "tap selectNewStoneStandard", "drag 500 100 500 380", "wait 15");
		// Per-team counters are set directly to check that the stats panel shows them as they are.
		GLOBAL.bitersT2 = 2;
		GLOBAL.takeoutsT3 = 4;
		GLOBAL.faultsT4 = 1;
		Run("tap helpButton");
		Assert.False(Obj("statsMain").active);
		Run("tap statsButton");
		Assert.True(Obj("statsMain").active && GLOBAL.gamePaused);
		Assert.Equal(0, Time.timeScale);
		// The saved 3 landings become 4, and both the stones played and T1's buttons read 1 after
		// the single throw.
		Assert.Equal(new[] { "7", "1", "4", "1", "1", "1", "2", "4", "1", "0" }, new[] { "totalGamesPlayed", "totalStonesPlayed", "totalButtonLandings",
			"currentGameTime", "currentStonesPlayed", "buttonsT1", "bitersT2", "takeoutsT3", "faultsT4", "faultsT1" }.Select(Text));
		Assert.Equal("statsButtonON", Tex("statsButton"));
		// Closing stats resumes the game but leaves the help menu open.
		Run("tap statsButton");
		Assert.False(Obj("statsMain").active || GLOBAL.gamePaused);
		Assert.True(Obj("HelpPoster").active);
	}

	[Fact]
	public void AnimationsAndTheAILevelAreSavedAndTheNextMatchUsesThem()
	{
		Match();
		Run("tap helpButton", "tap settingsButton");
		// Settings, unlike stats, does not pause the game.
		Assert.True(Obj("settingsMenu").active && !GLOBAL.gamePaused);
		Assert.Equal(new[] { "animationButtonON", "easyAIButtonOFF", "mediumAIButtonON" }, new[] { "animationButton", "easyAIButton", "mediumAIButton" }.Select(Tex));
		// Tapping animations saves 1 and turns animations off. Tapping medium while it is on
		// switches the level to easy.
		Run("tap animationButton", "tap mediumAIButton");
		Assert.Equal(1, PlayerPrefs.GetInt("animations"));
		Assert.Equal("easy", PlayerPrefs.GetString("AI"));
		Assert.True(GLOBAL.easyAI && !GLOBAL.mediumAI && !GLOBAL.animations);
		Assert.NotEmpty(StageBodies());
		// With animations off, every stage body is kinematic.
		Assert.All(StageBodies(), r => Assert.True(r.isKinematic));
		// Snow falls only on the runway: here its button changes nothing.
		Run("tap snowfallButton");
		Assert.Equal(0, PlayerPrefs.GetInt("snowfall"));
		// The next match, after the game is started anew.
		GLOBAL.easyAI = false;
		GLOBAL.mediumAI = GLOBAL.animations = true;
		// The first end tap arms the button, and the second goes back to the menu.
		Run("tap endButton", "tap endButton", "wait 2");
		StartFromMenu();
		Assert.True(GLOBAL.easyAI && !GLOBAL.animations);
		Assert.All(StageBodies(), r => Assert.True(r.isKinematic));
		Run("tap selectNewStoneStandard", "drag 500 100 500 380", "wait 15", "tap scorePosterButton", "wait 5");
		// The AI's private aiLevel is read through reflection once its turn has begun. It must lie
		// near 1 but not be exactly 1.
		var aiLevel = (float)typeof(AIPlayerHangar).GetField("aiLevel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Script<AIPlayerHangar>());
		Assert.InRange(aiLevel, 0.9f, 1.1f);
		Assert.NotEqual(1f, aiLevel);
	}

	[Fact]
	public void SnowfallIsSwitchedInTheRunwayMatchAndStaysOffInTheNext()
	{
		Menu("playersButton", "OnePlayer");
		Run("load PlayRunway", "wait 3");
		Assert.True(Obj("SNOW").active);
		// The runway is loaded by name after the menu, where the snow object starts active.
		Run("tap helpButton", "tap settingsButton", "tap snowfallButton");
		Assert.False(Obj("SNOW").active);
		// Switching snow off saves 1, and switching it back on saves 2.
		Assert.Equal(1, PlayerPrefs.GetInt("snowfall"));
		Assert.Equal("snowfallButtonOFF", Tex("snowfallButton"));
		Run("load PlayRunway", "wait 3");
		Assert.False(Obj("SNOW").active);
		Run("tap helpButton", "tap settingsButton", "tap snowfallButton");
		Assert.True(Obj("SNOW").active);
		Assert.Equal(2, PlayerPrefs.GetInt("snowfall"));
	}

	[Fact]
	public void InstructionsAndRulesOpenOneAtATimeAndClose()
	{
		Match();
		Run("tap helpButton");
		Assert.False(Shown("instructions") || Shown("rules"));
		Run("tap instructionsButton");
		// Instructions and rules both pause the game, and opening one hides the other.
		Assert.True(Shown("instructions") && GLOBAL.gamePaused);
		Run("tap rulesButton");
		Assert.True(Shown("rules") && !Shown("instructions") && GLOBAL.gamePaused);
		Assert.Equal(new[] { "instructionsButtonOFF", "rulesButtonON" }, new[] { "instructionsButton", "rulesButton" }.Select(Tex));
		Run("tap rulesButton");
		Assert.False(Shown("rules") || GLOBAL.gamePaused);
		Run("tap instructionsButton", "tap helpButton");
		// The help button closes the open panel along with the menu and resumes the game.
		Assert.False(Obj("HelpPoster").active || Shown("instructions") || GLOBAL.gamePaused);
	}

	[Fact]
	public void EndMatchArmsOnTheFirstTapAndOnTheSecondAddsTheGameTimeAndGoesToTheMenu()
	{
		// Ten minutes are already saved so that the test can check the sum.
		PlayerPrefs.SetFloat("totalGameTimePlayed", 10);
		Match();
		Run("wait 30", "tap helpButton", "tap statsButton", "tap endButton");
		Assert.Equal("endButtonON", Tex("endButton"));
		// The first tap only arms the end button: it shows ON, closes stats, unpauses the game and
		// keeps the scene.
		Assert.False(Obj("statsMain").active || GLOBAL.gamePaused);
		Assert.Equal("PlayStandard", host.Scene);
		// The minutes are read just before the second tap. After the 30 s wait they are over 0.5,
		// and the saved total must become 10 plus that amount.
		float minutes = Time.timeSinceLevelLoad / 60;
		Run("tap endButton");
		Assert.Equal("Airbase", host.Scene);
		Assert.Equal(10 + minutes, PlayerPrefs.GetFloat("totalGameTimePlayed"), 2);
		Assert.True(minutes > 0.5f);
	}

	[Fact]
	public void InTheAdEditionAPanelRemovesTheBannerAndClosingShowsItAgain()
	{
		System.Environment.SetEnvironmentVariable("GAME_EDITION", "ad");
		Match();
		Run("tap helpButton", "tap statsButton");
		// Each check reads the last output line: opening a panel removes the banner, and closing
		// it shows the banner again at 266,660.
		Assert.EndsWith("ad banner removed", output.ToString().Trim());
		Run("tap helpButton");
		Assert.EndsWith("ad banner shown at 266,660", output.ToString().Trim());
		Run("tap helpButton", "tap rulesButton");
		Assert.EndsWith("ad banner removed", output.ToString().Trim());
		Run("tap rulesButton");
		Assert.EndsWith("ad banner shown at 266,660", output.ToString().Trim());
	}
}
