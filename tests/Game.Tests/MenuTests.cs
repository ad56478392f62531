/*
 * Starts the title screen and the main menu (the Airbase scene) directly through host.Start. It
 * checks when taps count, which GLOBAL flags and PlayerPrefs each button sets, and which scene is
 * loaded next. The title tests time the delay from a touch to the menu, the spin after a swipe,
 * the ad manager's switch by GAME_EDITION and the fading hand. StartMenu saves a GameStarts count
 * first, so the menu treats the run as a later start and must wait out its arming delay. With no
 * count saved, the menu takes taps at once and turns the tutorial on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void TouchAfterTheFirstMomentLoadsTheMenuAfterItsWait()
	{
		host.Start("Title");
		// The touch at the very start is ignored, so the title is still shown 1.5 s later.
		Run("touch 500 400", "wait 1.5");
		Assert.Equal("Title", host.Scene);
		// After a later touch the menu loads between 0.9 s and 1.1 s on.
		Run("touch 500 400", "wait 0.9");
		Assert.Equal("Title", host.Scene);
		Run("wait 0.2");
		Assert.Equal("Airbase", host.Scene);
		Assert.NotNull(Script<HAND>());
	}

	[Fact]
	public void HorizontalSwipeSpeedsUpTheSpin()
	{
		host.Start("Title");
		// slow is how far the stone turns in 0.1 s with no input. After a 300-pixel horizontal
		// drag, the logo must turn more than ten times that in the next 0.1 s.
		float before = Obj("goldenStone").transform.eulerAngles.y;
		Run("wait 0.1");
		float slow = before - Obj("goldenStone").transform.eulerAngles.y;
		Run("drag 100 400 400 400");
		before = Obj("logo").transform.eulerAngles.y;
		Run("wait 0.1");
		Assert.True(before - Obj("logo").transform.eulerAngles.y > 10 * slow);
	}

	[Fact]
	public void InitSwitchesTheAdManagerByItsFlag()
	{
		host.Start("Title");
		Run("wait 0.1");
		Assert.False(Obj("AdManagerPrefab").active);
		// The edition variable is set between two starts. The ad manager is active only in the
		// second start, which also sets iAdEnabled.
		System.Environment.SetEnvironmentVariable("GAME_EDITION", "ad");
		host.Start("Title");
		Run("wait 0.1");
		Assert.True(Obj("AdManagerPrefab").active);
		Assert.True(GLOBAL.iAdEnabled);
	}

	[Fact]
	public void HandFollowsTheFingerAndFades()
	{
		host.Start("Title");
		var hand = Obj("HAND").guiTexture;
		// A touch in the Began phase is added directly. After 0.2 s the hand shows at alpha 0.3 at
		// the touch's x.
		Input.Touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(300, 200) });
		Run("wait 0.2");
		Assert.Equal(0.3f, hand.color.a, 2);
		Assert.Equal(300, hand.pixelInset.x);
		Run("drag 300 200 600 250");
		Assert.Equal(new[] { 600f, 250f }, new[] { hand.pixelInset.x, hand.pixelInset.y });
		// Once the finger is lifted, the hand fades to alpha 0 or below and is disabled.
		Run("wait 0.2");
		Assert.False(hand.enabled);
		Assert.True(hand.color.a <= 0);
		// A tap that ends before the hand has faded in.
		Run("touch 300 200", "wait 0.3");
		Assert.False(hand.enabled);
	}
}

public class MainMenuTests : GameTest
{
	/// <summary>A menu start after the first one, armed after its 0.8 s wait.</summary>
	void StartMenu(int earlierStarts = 1)
	{
		PlayerPrefs.SetFloat("GameStarts", earlierStarts);
		host.Start("Airbase");
		Run("wait 1");
	}

	[Fact]
	public void TapsAreIgnoredUntilTheIntroArmsTheMenu()
	{
		PlayerPrefs.SetFloat("GameStarts", 1);
		host.Start("Airbase");
		// A tap right after the start is ignored; after 0.8 s the same tap opens the player menu.
		// The start count goes from 1 to 2.
		Run("tap playersButton");
		Assert.False(Obj("selectPlayerMenu").active);
		Run("wait 0.8", "tap playersButton");
		Assert.True(Obj("selectPlayerMenu").active);
		Assert.Equal(2, PlayerPrefs.GetFloat("GameStarts"));
	}

	[Fact]
	public void FirstStartTurnsOnTheTutorialAndTakesTapsAtOnce()
	{
		host.Start("Airbase");
		Run("tap playersButton");
		Assert.True(Obj("selectPlayerMenu").active);
		// With no saved start count, the tap works at once and Tutorial is saved as 1.
		Assert.Equal(1, PlayerPrefs.GetFloat("Tutorial"));
	}

	[Fact]
	public void PlayersButtonOpensAndClosesThePlayerMenu()
	{
		StartMenu();
		Run("tap playersButton");
		Assert.True(Obj("OnePlayer").active);
		Assert.Equal("playersON", Obj("playersButton").guiTexture.texture.name);
		Run("tap playersButton");
		Assert.False(Obj("selectPlayerMenu").active);
		Assert.False(Obj("OnePlayer").active);
	}

	[Fact]
	public void PlayerCountsSetTheTeamsAndShowTheBadge()
	{
		StartMenu();
		Run("tap playersButton", "tap OnePlayer");
		Assert.True(GLOBAL.teamOne && GLOBAL.teamAI && !GLOBAL.teamTwo);
		Assert.Equal("oneBadge", Obj("playersBadge").guiTexture.texture.name);
		Assert.True(Obj("playersBadge").active);
		Assert.False(Obj("selectPlayerMenu").active);
		// Reopening the player menu hides the badge until a new count is chosen.
		Run("tap playersButton");
		Assert.False(Obj("playersBadge").active);
		Run("tap FourPlayer");
		Assert.True(GLOBAL.teamOne && GLOBAL.teamTwo && GLOBAL.teamThree && GLOBAL.teamFour && !GLOBAL.teamAI);
		Assert.Equal("fourBadge", Obj("playersBadge").guiTexture.texture.name);
	}

	[Fact]
	public void StonesPerEndToggleBetweenFourAndEight()
	{
		StartMenu();
		// The first tap gives 8 stones per end and the second gives 4 again.
		Run("tap selectStonesEnd");
		Assert.Equal(8, GLOBAL.stonesPerEnd);
		Run("tap selectStonesEnd");
		Assert.Equal(4, GLOBAL.stonesPerEnd);
	}

	[Fact]
	public void ArcadeModeIsSavedAndReadAtTheNextStart()
	{
		StartMenu();
		Assert.True(GLOBAL.arcadeModus);
		Run("tap selectArcadeButton");
		Assert.False(GLOBAL.arcadeModus);
		Assert.Equal(1, PlayerPrefs.GetInt("arcade"));
		// The flag is set back to true before the restart, so only the saved preference can turn
		// it off again.
		GLOBAL.arcadeModus = true;
		host.Start("Airbase");
		Run("wait 0.1");
		Assert.False(GLOBAL.arcadeModus);
		Assert.Equal("arcadeOffTex", Obj("selectArcadeButton").guiTexture.texture.name);
	}

	[Fact]
	public void StartWithoutPlayersPromptsForThem()
	{
		StartMenu();
		Run("tap startGameButton", "wait 0.5");
		Assert.Equal("SELECT\nPLAYERS", Obj("alertBubbleText").guiText.text);
		Assert.True(Obj("selectPlayerMenu").active && Obj("alertBubble").active);
		Assert.Equal("Airbase", host.Scene);
		// Closing the player menu hides the bubble with its prompt.
		Run("tap playersButton");
		Assert.False(Obj("alertBubbleText").active);
	}

	[Fact]
	public void StartWithPlayersLoadsTheHangarMatch()
	{
		StartMenu();
		Run("tap playersButton", "tap OnePlayer", "tap startGameButton");
		Assert.True(GLOBAL.startGame && GLOBAL.teamAI);
		Assert.Equal("PlayStandard", host.Scene);
	}

	[Fact]
	public void TrainingLoadsTheHangarInTrainingMode()
	{
		StartMenu();
		Run("tap trainingButton");
		Assert.True(GLOBAL.trainingModus && GLOBAL.teamOne && !GLOBAL.teamAI);
		Assert.Equal("PlayStandard", host.Scene);
	}

	[Fact]
	public void InfoButtonTogglesThePoster()
	{
		StartMenu();
		var poster = Obj("gameInfoPoster").animation;
		Run("tap gameInfoButton");
		Assert.Equal("gameInfoON", poster.lastClip);
		Run("tap gameInfoButton");
		Assert.Equal("gameInfoOFF", poster.lastClip);
	}

	[Fact]
	public void LinkButtonsOpenTheirPages()
	{
		StartMenu();
		Run("tap mailButton", "tap reviewButton", "tap viewAppsButton");
		// Only the output lines starting with "open URL " are kept, one for each button in tap
		// order.
		var urls = output.ToString().Split('\n').Where(l => l.StartsWith("open URL ")).ToArray();
		Assert.Equal(3, urls.Length);
		Assert.StartsWith("open URL mailto:", urls[0]);
		Assert.Contains("APPSTORE_ID_2", urls[1]);
		Assert.Contains("APPSTORE_ID_5", urls[2]);
		// The review button also saves that it was pressed.
		Assert.Equal(1, PlayerPrefs.GetFloat("ReviewButtonPressen"));
	}

	[Fact]
	public void SavedSettingsAreRead()
	{
		// The settings are saved before the menu starts, so the menu has to read them.
		PlayerPrefs.SetInt("animations", 1);
		PlayerPrefs.SetString("AI", "easy");
		StartMenu();
		Assert.False(GLOBAL.animations);
		Assert.True(GLOBAL.easyAI && !GLOBAL.mediumAI);
	}

	[Fact]
	public void TiltingPansTheMenuCamera()
	{
		StartMenu();
		var cam = Obj("mainCamera").transform;
		// Three seconds of tilt one way and then the other must move the camera more than 10 units
		// along x.
		Run("tilt 0 0.3 0", "wait 3");
		float right = cam.position.x;
		Run("tilt 0 -0.3 0", "wait 3");
		Assert.True(right - cam.position.x > 10);
	}
}
