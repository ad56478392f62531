/*
 * Tests the game's online services from the outside: the timed sign-in of the local player,
 * leaderboard reports when the menu scene loads again, achievement recording, the message image
 * and button that the menu sets from a status file and images in the message folder, and the ad
 * edition's menu. Each test starts the host at a scene and drives it with Run commands such as
 * wait, load and tap. It then checks the text the host wrote to output, saved preferences, GLOBAL
 * flags and scene objects fetched with Obj.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	[Fact]
	public void GameCenterSignsInTwoSecondsAfterStart()
	{
		host.Start("Airbase");
		// The sign-in must land between 1.9 and 2.1 seconds after start, so this wait stays just
		// short of two seconds and the next one just passes it.
		Run("wait 1.9");
		Assert.DoesNotContain("signed in", output.ToString());
		Run("wait 0.2");
		Assert.Contains("Game Center: local player signed in", output.ToString());
		Assert.True(GameCenterBinding.isPlayerAuthenticated());
	}

	[Fact]
	public void LeaderboardsAreReportedWhenTheMenuComesBackAfterTwentySeconds()
	{
		PlayerPrefs.SetFloat("totalButtonLandings", 7);
		PlayerPrefs.SetFloat("LongestJump", 42.9f);
		host.Start("Airbase");
		// Reloading the menu three seconds in must report no scores; the reload below comes at
		// 21.1 seconds in all, past the twenty-second mark.
		Run("wait 3", "load Airbase", "wait 0.1");
		Assert.DoesNotContain("score", output.ToString());
		Run("wait 18", "load Airbase");
		var scores = output.ToString().Split('\n').Where(l => l.StartsWith("Game Center: score")).ToArray();
		// Four score lines are expected: the first carries the 7 button landings and the last the
		// 42.9 longest jump, shown as 42.
		Assert.Equal(4, scores.Length);
		Assert.StartsWith("Game Center: score 7 ", scores[0]);
		Assert.StartsWith("Game Center: score 42 ", scores[3]);
		// The report flag is still set right after the load and clears within a tenth of a second,
		// after which achievements are requested.
		Assert.True(GLOBAL.gamecenterReportInProgress);
		Run("wait 0.1");
		Assert.False(GLOBAL.gamecenterReportInProgress);
		Assert.Contains("Game Center: achievements requested", output.ToString());
	}

	[Fact]
	public void AFinishedAchievementIsRecordedAndNotified()
	{
		host.Start("Title");
		// Signs the player in directly instead of waiting for the timed sign-in.
		GameCenterBinding.authenticateLocalPlayer();
		var reporter = GLOBAL.reportAchievementsObject.GetComponent<reportAchievements>();
		reporter.MyReportAchievement("OnTheButton10", 1);
		Assert.True(GLOBAL.gamecenterReportInProgress);
		// Sent while the first report is still in progress; the output check below shows it is not
		// reported.
		reporter.MyReportAchievement("100Buttons", 10);
		Run("wait 0.1");
		Assert.DoesNotContain("100Buttons", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetFloat("OnTheButton10"));
		Assert.True(GLOBAL.showAchievmentNotification);
		Assert.False(GLOBAL.gamecenterReportInProgress);
		reporter.MyReportAchievement("targetHit", 10);
		Run("wait 0.1");
		// Ten target hits show as 20% of Hit50BonusTargets, and HitABonusTarget is recorded as 1.
		Assert.Contains("achievement Hit50BonusTargets reported at 20%", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetFloat("HitABonusTarget"));
		// The 1000 stones are completed with the 2000 still in progress, and reported once.
		reporter.MyReportAchievement("TotalStonesPlayed", 1500);
		Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetFloat("1000StonesPlayed"));
		Assert.False(GLOBAL.gamecenterReportInProgress);
		// A second count above 1000 must not report the finished achievement again, so exactly one
		// 100% line may appear.
		reporter.MyReportAchievement("TotalStonesPlayed", 1501);
		Assert.Single(output.ToString().Split('\n'), l => l.Contains("1000StonesPlayed reported at 100%"));
	}

	/// <summary>
	/// Writes the given status text and the three message images into the message folder,
	/// optionally deletes one image, sets the count of earlier starts, then starts the menu and
	/// lets it run one second.
	/// </summary>
	void MenuWithStatus(string status, int earlierStarts, string missingImage = null)
	{
		File.WriteAllText(Path.Combine(messageFolder, "oMessageStatus.php"), status);
		foreach (var image in new[] { "oAd_mainV2.png", "oAd_nextV2.png", "oAd_reviewV2.png" })
			File.WriteAllBytes(Path.Combine(messageFolder, image), new byte[] { 137, 80, 78, 71 });
		if (missingImage != null) File.Delete(Path.Combine(messageFolder, missingImage));
		PlayerPrefs.SetFloat("GameStarts", earlierStarts);
		host.Start("Airbase");
		Run("wait 1");
	}

	[Fact]
	public void StatusOneShowsThePromoImageAndHidesTheButton()
	{
		MenuWithStatus("1", 3);
		Assert.Equal("oAd_nextV2.png", Obj("oMessageImage").guiTexture.texture.name);
		Assert.Equal("default", Obj("oMessageImage").animation.lastClip);
		Assert.False(Obj("messageButton").guiTexture.enabled);
	}

	[Fact]
	public void StatusZeroShowsTheImageOnlyAtItsStartCounts()
	{
		MenuWithStatus("0", 2);
		Assert.Equal("oAd_nextV2.png", Obj("oMessageImage").guiTexture.texture.name);
		Assert.True(Obj("messageButton").guiTexture.enabled);
		// At 5 earlier starts the button is still shown at first, and the review image replaces it
		// after 8.5 more seconds, hiding the button.
		MenuWithStatus("0", 5);
		Assert.True(Obj("messageButton").guiTexture.enabled);
		Run("wait 8.5");
		Assert.Equal("oAd_reviewV2.png", Obj("oMessageImage").guiTexture.texture.name);
		Assert.False(Obj("messageButton").guiTexture.enabled);
		// An image that is not there leaves the image as it was, with no error texture.
		MenuWithStatus("0", 2, "oAd_nextV2.png");
		Assert.Null(Obj("oMessageImage").guiTexture.texture);
	}

	[Fact]
	public void AnUnreachableServerLeavesTheButton()
	{
		// The host runs in a process of its own, since a process keeps the proxy of its first download.
		PlayerPrefs.SetFloat("GameStarts", 3);
		var start = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location + " Airbase") { RedirectStandardInput = true, RedirectStandardOutput = true };
		// Set only in the child's environment, so this test process's own proxy setting is left as
		// it is.
		start.Environment["HTTP_PROXY"] = "http://127.0.0.1:1";
		var menu = Process.Start(start);
		menu.StandardInput.Write("wait 1\nshow\n");
		// Closing the input ends the command list, so the child can finish and ReadToEnd can
		// return.
		menu.StandardInput.Close();
		string shown = menu.StandardOutput.ReadToEnd();
		// The show output lists each object with a value after a dash; both objects keep 0.5.
		Assert.Contains("\nmessageButton - 0.5", shown);
		Assert.Contains("\noMessageImage - 0.5", shown);
	}

	[Fact]
	public void AdEditionHidesTheMessagesAndOpensItsOwnLinks()
	{
		// Set for the whole test process; the ad edition hides both message buttons and moves the
		// review button to x 0.07.
		System.Environment.SetEnvironmentVariable("GAME_EDITION", "ad");
		PlayerPrefs.SetFloat("GameStarts", 1);
		host.Start("Airbase");
		Run("wait 1");
		Assert.False(Obj("messagesButton").guiTexture.enabled || Obj("oMessageButton").guiTexture.enabled);
		Assert.Equal(0.07f, Obj("reviewButton").transform.position.x);
		Run("tap mailButton", "tap reviewButton");
		// The mail text carries FREE in URL encoding and the review link its own store id, and no
		// GET request is written to output.
		Assert.Contains("%20FREE%20", output.ToString());
		Assert.Contains("APPSTORE_ID_1", output.ToString());
		Assert.DoesNotContain("GET ", output.ToString());
	}
}
