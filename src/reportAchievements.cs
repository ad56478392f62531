/*
 * Sends Game Center achievement progress and completion reports and handles one completion at a
 * time. MyReportAchievement turns an event name and a count into either a progress percentage or a
 * report of 100. A report of 100 sets the shared flag GLOBAL.gamecenterReportInProgress, stores
 * the name in activeAchievement and subscribes reportAchievementFinished to
 * GameCenterManager.reportAchievementFinished. When that event fires, the handler marks the name
 * as done in PlayerPrefs, raises the notification flag and clears the in-progress flag so later
 * calls are accepted again. Awake keeps the object across scene loads and publishes it through
 * GLOBAL.reportAchievementsObject.
 */
using System;
using UnityEngine;

[Serializable]
public class reportAchievements : MonoBehaviour
{
	/// <summary>
	/// Name of the achievement whose completion report is pending. reportAchievementFinished uses
	/// it as the PlayerPrefs key, and the progress branches compare against it to decide whether to
	/// detach the handler. It is not cleared after completion.
	/// </summary>
	private string activeAchievement = String.Empty;

	private Boolean reportUI;

	public virtual void Awake()
	{
		// The object survives scene loads, so a completion handler that is still subscribed can
		// run after the scene changes.
		UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
		GLOBAL.reportAchievementsObject = gameObject;
	}

	public virtual void MyReportAchievement(string param, float param2)
	{
		reportUI = false;
		// Unauthenticated players return here before any report is sent or any flag changes.
		if (((GameCenterBinding.isPlayerAuthenticated() == false)))
		{
			return;
		}
		// Only one completion report is handled at a time. While the flag is set, every call is
		// dropped, progress reports included, and the report in progress keeps its handler.
		if (((GLOBAL.gamecenterReportInProgress == false)))
		{
			// Any earlier subscription is removed first, so the handler is attached only by a
			// block below that starts a report of 100.
			GameCenterManager.reportAchievementFinished -= reportAchievementFinished;
			if (((param == "targetHit")))
			{
				// PlayerPrefs holds 1 only after reportAchievementFinished has run for that key.
				// Where this check is present, a finished achievement is not reported again.
				if (((param2 >= 1) && ((PlayerPrefs.GetFloat("HitABonusTarget") != 1))))
				{
					GLOBAL.gamecenterReportInProgress = true;
					GameCenterBinding.reportAchievement("HitABonusTarget", 100);
					Debug.Log("Reporting HitABonusTarget...");
					activeAchievement = "HitABonusTarget";
					GameCenterManager.reportAchievementFinished += reportAchievementFinished;
					print("check 1");
				}
				if (((param2 <= 49)))
				{
					if (((activeAchievement != "HitABonusTarget")))
					{
						GameCenterManager.reportAchievementFinished -= reportAchievementFinished;
					}
					// Progress is sent as a percentage by doubling the count. For example, 20 hits
					// gives 20 / 0.5 = 40.
					GameCenterBinding.reportAchievement("Hit50BonusTargets", param2 / 0.5f);
					Debug.Log("Reporting Hit50BonusTargets Incr...");
				}
				else
				{
					if (((param2 >= 50) && ((PlayerPrefs.GetFloat("Hit50BonusTargets") != 1))))
					{
						GLOBAL.gamecenterReportInProgress = true;
						GameCenterBinding.reportAchievement("Hit50BonusTargets", 100);
						Debug.Log("Reporting Hit50BonusTargets FINAL...");
						activeAchievement = "Hit50BonusTargets";
						GameCenterManager.reportAchievementFinished += reportAchievementFinished;
						print("check 2");
					}
				}
			}
			// Single-event achievements report 100 with no PlayerPrefs check, so each matching
			// call reports them again.
			if (((param == "OnTheButton10")))
			{
				GLOBAL.gamecenterReportInProgress = true;
				GameCenterBinding.reportAchievement("OnTheButton10", 100);
				Debug.Log("Reporting OnTheButton10...");
				activeAchievement = "OnTheButton10";
				GameCenterManager.reportAchievementFinished += reportAchievementFinished;
				print("check 3");
			}
			if (((param == "100Buttons")))
			{
				if (((param2 <= 99)))
				{
					GameCenterManager.reportAchievementFinished -= reportAchievementFinished;
					// The count is passed straight through as the percentage. For example, 42
					// presses report 42.
					GameCenterBinding.reportAchievement("100Buttons", param2);
					Debug.Log("Reporting 100Buttons Incr...");
				}
				else
				{
					if (((param2 >= 100)))
					{
						GLOBAL.gamecenterReportInProgress = true;
						GameCenterBinding.reportAchievement("100Buttons", 100);
						Debug.Log("Reporting 100Buttons FINAL...");
						activeAchievement = "100Buttons";
						GameCenterManager.reportAchievementFinished += reportAchievementFinished;
						print("check 4");
					}
				}
			}
			if (((param == "AirAce100")))
			{
				GLOBAL.gamecenterReportInProgress = true;
				GameCenterBinding.reportAchievement("AirAce100", 100);
				Debug.Log("Reporting AirAce100...");
				activeAchievement = "AirAce100";
				GameCenterManager.reportAchievementFinished += reportAchievementFinished;
				print("check 5");
			}
			if (((param == "CurlBehind")))
			{
				GLOBAL.gamecenterReportInProgress = true;
				GameCenterBinding.reportAchievement("CurlBehind", 100);
				Debug.Log("Reporting CurlBehind...");
				activeAchievement = "CurlBehind";
				GameCenterManager.reportAchievementFinished += reportAchievementFinished;
				print("check 6");
			}
			if (((param == "TheDouble")))
			{
				GLOBAL.gamecenterReportInProgress = true;
				GameCenterBinding.reportAchievement("TheDouble", 100);
				Debug.Log("Reporting TheDouble...");
				activeAchievement = "TheDouble";
				GameCenterManager.reportAchievementFinished += reportAchievementFinished;
				print("check 7");
			}
			if (((param == "TheTriple")))
			{
				GLOBAL.gamecenterReportInProgress = true;
				GameCenterBinding.reportAchievement("TheTriple", 100);
				Debug.Log("Reporting TheTriple...");
				activeAchievement = "TheTriple";
				GameCenterManager.reportAchievementFinished += reportAchievementFinished;
				print("check 8");
			}
			if (((param == "ShapingUp")))
			{
				if (((param2 <= 249)))
				{
					GameCenterManager.reportAchievementFinished -= reportAchievementFinished;
					// Goal of 250 as a percentage. For example, 100 gives 40, and 249 gives 99.6.
					GameCenterBinding.reportAchievement("ShapingUp", param2 / 2.5f);
					Debug.Log("Reporting ShapingUp Incr...");
				}
				else
				{
					if (((param2 >= 250)))
					{
						GLOBAL.gamecenterReportInProgress = true;
						GameCenterBinding.reportAchievement("ShapingUp", 100);
						Debug.Log("Reporting ShapingUp FINAL...");
						activeAchievement = "ShapingUp";
						GameCenterManager.reportAchievementFinished += reportAchievementFinished;
						print("check 9");
					}
				}
			}
			if (((param == "Smasher5")))
			{
				if (((param2 <= 4)))
				{
					GameCenterManager.reportAchievementFinished -= reportAchievementFinished;
					// Each of the five counts adds 20 percent. For example, 3 gives 60.
					GameCenterBinding.reportAchievement("Smasher5", param2 * 20);
					Debug.Log("Reporting Smasher5 Incr...");
				}
				else
				{
					if (((param2 >= 5)))
					{
						GLOBAL.gamecenterReportInProgress = true;
						GameCenterBinding.reportAchievement("Smasher5", 100);
						Debug.Log("Reporting Smasher5 FINAL...");
						activeAchievement = "Smasher5";
						GameCenterManager.reportAchievementFinished += reportAchievementFinished;
						print("check 10");
					}
				}
			}
			if (((param == "TotalStonesPlayed")))
			{
				if (((param2 <= 999)))
				{
					GameCenterManager.reportAchievementFinished -= reportAchievementFinished;
					// Dividing float by int keeps the fraction. For example, 555 gives 55.5.
					GameCenterBinding.reportAchievement("1000StonesPlayed", param2 / 10);
					Debug.Log("Reporting 1000StonesPlayed Incr...");
				}
				else
				{
					if (((param2 >= 1000) && ((PlayerPrefs.GetFloat("1000StonesPlayed") != 1))))
					{
						GLOBAL.gamecenterReportInProgress = true;
						GameCenterBinding.reportAchievement("1000StonesPlayed", 100);
						Debug.Log("Reporting 1000StonesPlayed FINAL...");
						activeAchievement = "1000StonesPlayed";
						GameCenterManager.reportAchievementFinished += reportAchievementFinished;
						print("check 11");
					}
				}
				// Both stone achievements are checked on the same count. A final report from the
				// first block can be followed by a progress report here, which keeps its handler.
				if (((param2 <= 1999)))
				{
					if (((activeAchievement != "1000StonesPlayed")))
					{
						GameCenterManager.reportAchievementFinished -= reportAchievementFinished;
					}
					// Goal of 2000 as a percentage. For example, 1500 / 20 gives 75.
					GameCenterBinding.reportAchievement("2000StonesPlayed", param2 / 20);
					Debug.Log("Reporting 2000StonesPlayed Incr...");
				}
				else
				{
					if (((param2 >= 2000) && ((PlayerPrefs.GetFloat("2000StonesPlayed") != 1))))
					{
						GLOBAL.gamecenterReportInProgress = true;
						GameCenterBinding.reportAchievement("2000StonesPlayed", 100);
						Debug.Log("Reporting 2000StonesPlayed FINAL...");
						activeAchievement = "2000StonesPlayed";
						GameCenterManager.reportAchievementFinished += reportAchievementFinished;
						print("check 12");
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs when GameCenterManager raises reportAchievementFinished. If a single call started two
	/// reports of 100, only the name assigned last is in activeAchievement and gets recorded.
	/// </summary>
	public virtual void reportAchievementFinished()
	{
		// A value of 1 is the completion marker that the PlayerPrefs guards in MyReportAchievement
		// test.
		PlayerPrefs.SetFloat(activeAchievement, 1);
		Debug.Log("NOTIFICATION (popup/clickToView/fadedown): " + activeAchievement + " Completed!");
		GLOBAL.showAchievmentNotification = true;
		// Clearing the flag reopens MyReportAchievement to new calls.
		GLOBAL.gamecenterReportInProgress = false;
	}

	public virtual void Main()
	{
	}
}
