/*
 * Holds game-wide settings and match state as public static fields, shared by every script and
 * kept for the whole run, not per instance or per scene. No method here guards them, so any
 * component may read or change any value at any time. Chute, for example, writes
 * calcStatusAircract.
 */
using System;
using UnityEngine;

[Serializable]
public class GLOBAL : MonoBehaviour {

	public static bool animations = true;
	public static bool mediumAI = true;
	public static bool gameCenterEnabled = true;
	public static string activeTeam = "";
	public static int stonesPerEnd = 4;
	public static bool arcadeModus = true;
	public static int selectedGame = 1;
	/// <summary>
	/// From here on, a field with no initializer starts at its C# default: false, 0, 0f, null, or a
	/// Color with all four channels 0.
	/// </summary>
	public static bool appInBackground;
	public static bool gamePaused;
	public static bool easyAI;
	public static bool iAdEnabled;
	public static bool AdMobEnabled;
	/// <summary>
	/// A static GameObject reference outlives the object it points to; once the object is
	/// destroyed, Unity's equality check makes the reference compare equal to null.
	/// </summary>
	public static GameObject adManagerObject;
	public static int lastFrameCount;
	public static float worldJumpRecord;
	public static bool showAchievmentNotification;
	public static GameObject reportAchievementsObject;
	public static bool gamecenterReportInProgress;
	/// <summary>
	/// Per-team values are separate fields for teams one to four plus an AI team, so code must pick
	/// a field by its name rather than by an index.
	/// </summary>
	public static Color teamOneColor;
	public static Color teamTwoColor;
	public static Color teamThreeColor;
	public static Color teamFourColor;
	public static Color teamAIColor;
	public static bool teamOne;
	public static bool teamTwo;
	public static bool teamThree;
	public static bool teamFour; 
	public static bool teamAI;
	public static bool trainingModus;
	public static int tutorialPhase;
	public static GameObject activeTakeOutStone;
	public static bool didHitOpponentStone;
	public static GameObject activeStone;
	public static string activeStoneType = "normal";
	public static bool initTouchRound;
	public static bool overLine;
	public static bool roundFinished;
	public static bool inactiveStoneMotion;
	public static bool jumpStatus;
	public static int jumpLength;
	/// <summary>
	/// The exit velocity is kept as three separate floats rather than a Vector3, so a writer must
	/// set all three to leave a consistent value.
	/// </summary>
	public static float exitVelocityX;
	public static float exitVelocityY;
	public static float exitVelocityZ;
	public static bool miniStatus;
	public static float throwForce = 1.0f;
	public static bool spycam;
	public static bool elevation;
	public static bool explosion;
	public static bool playerDamage;
	public static bool startGame;
	public static string deviceModel = "";
	public static string deviceGeneration = "";
	public static bool RUNWAY;
	public static GameObject GAMEPLAY;
	public static GUITexture StoneFunctionButton;
	public static GameObject sparks;
	public static int turns;
	public static int ends;
	public static bool gameFinished;
	public static bool duell;
	public static string selectedTeamReg = "";
	/// <summary>
	/// UnityScript.Lang.Array is untyped, so its elements come out as object and need casts; the
	/// field stays null until something assigns it.
	/// </summary>
	public static UnityScript.Lang.Array duellTeams;
	public static GameObject teamOneScoreGlow;
	public static GameObject teamTwoScoreGlow;
	public static GameObject teamThreeScoreGlow;
	public static GameObject teamFourScoreGlow;
	public static GameObject teamAIScoreGlow;
	public static int scoreBonusT1;
	public static int scoreBonusT2;
	public static int scoreBonusT3;
	public static int scoreBonusT4;
	public static int scoreBonusAI;
	public static GUIText GuiBonusT1;
	public static GUIText GuiBonusT2;
	public static GUIText GuiBonusT3;
	public static GUIText GuiBonusT4;
	public static GUIText GuiBonusAI;
	public static string hitObjectNameTag = "init";
	public static bool targetActive;
	public static Texture2D newStoneAceIcon;
	public static Texture2D newStoneCharlieIcon;
	public static Texture2D newStoneDuffIcon;
	public static Texture2D newStoneBakerIcon;
	public static bool glossaryComeAround;
	public static bool glossaryBiter;
	public static bool glossaryButton;
	public static bool glossaryDraw;
	public static bool glossaryDrawRaise;
	public static bool glossaryHeavy;
	public static int glossaryTakeOut;
	public static int currentStonesPlayed;
	/// <summary>
	/// These tallies cover teams one to four only; unlike the colors, glows and bonuses, they have
	/// no AI field.
	/// </summary>
	public static int buttonsT1;
	public static int buttonsT2;
	public static int buttonsT3;
	public static int buttonsT4;
	public static int bitersT1;
	public static int bitersT2;
	public static int bitersT3;
	public static int bitersT4;
	public static int takeoutsT1;
	public static int takeoutsT2;
	public static int takeoutsT3;
	public static int takeoutsT4;
	public static int faultsT1;
	public static int faultsT2;
	public static int faultsT3;
	public static int faultsT4;
	public static bool faultActivated;
	public static string activeTeamAircraft = "";
	/// <summary>
	/// Starts true. Chute sets it true again three seconds after joining a stone, or at once when
	/// no stone is tagged ActiveStone.
	/// </summary>
	public static bool calcStatusAircract = true;
	public static bool lockFloorHatch;
	public static bool extraCurlEffect;
	public static bool extraSizeWeight;
	public static bool safeRailGuards;

	public virtual void Main () {}
} 
