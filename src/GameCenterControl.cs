/*
 * Authenticates the local player with Game Center two seconds after start and, on later enables,
 * reports four totals saved in PlayerPrefs as leaderboard scores. Reporting needs more than 20
 * seconds of game time and an authenticated player. It raises a shared in-progress flag, which the
 * finish handler clears before fetching achievements.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameCenterControl : MonoBehaviour
{
public string[] achievementID;
public string[] leaderboardID;
private bool UIStatus;

	
	// Use this for initialization
	public IEnumerator  Start (){
		this.UIStatus = false;
		yield return new WaitForSeconds(2);
		if( GLOBAL.gameCenterEnabled == true && GameCenterBinding.isGameCenterAvailable() ) { 
			GameCenterBinding.authenticateLocalPlayer();
		}
	}
	
	public void OnEnable (){
		if( GLOBAL.gameCenterEnabled == true && !(Time.time <= 20) && GameCenterBinding.isPlayerAuthenticated() && GameCenterBinding.isGameCenterAvailable() ) { 
			GLOBAL.gamecenterReportInProgress = true;
			Debug.Log("Reporting Scores...");
			float buttonLanding = PlayerPrefs.GetFloat("totalButtonLandings");
			// The checked cast drops any fraction (12.9 reports 12) and throws OverflowException
			// if a stored total is outside int range.
			GameCenterBinding.reportScore( checked((int)buttonLanding), "CurlingtonHD_OnTheButtons" );
			float gamesPlayed = PlayerPrefs.GetFloat("totalGamesPlayed");
			GameCenterBinding.reportScore( checked((int)gamesPlayed), "CurlingtonHD_TotalGames" );
			float totalGameTime = PlayerPrefs.GetFloat("totalGameTimePlayed");
			GameCenterBinding.reportScore( checked((int)totalGameTime), "CurlingtonHD_TotalTime" );
			float longestJump = PlayerPrefs.GetFloat("LongestJump");
			GameCenterBinding.reportScore( checked((int)longestJump), "CurlingtonHD_LongestJumps" );
			// This handler is added on every qualifying enable and removes itself when the report
			// finishes.
			GameCenterManager.reportScoreFinished += reportScoreFinished;
		}
	}

	public void OnGUI(){ 
	}
	
	public void reportScoreFinished (){
		Debug.Log("Updated LeaderBoards");
		GameCenterManager.reportScoreFinished -= reportScoreFinished;
		GLOBAL.gamecenterReportInProgress = false;
		// Achievements are requested only after the score report has finished.
		GameCenterBinding.getAchievements();
	}
}
