// The scene table: for each scene, in build order, the objects its scripts sit on and the scene
// data the scripts do not set themselves (objects that start hidden, parents, inspector flags).
using System;
using UnityEngine;

public partial class Host
{
	public static readonly string[] SceneOrder = { "Title", "Airbase", "PlayStandard", "PlayRunway", "Aircraft", "AircraftBowling" };

	static readonly Action<Host>[] Scenes = { Title, Airbase, PlayStandard, PlayRunway, Aircraft, AircraftBowling };

	static void Title(Host h)
	{
		h.Script<initPlay>("initPlay").iADedition = AdEdition;
		h.Script<init>("init").iAD = AdEdition;
		h.Script<HAND>("HAND").guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
		h.Script<reportAchievements>("reportAchievements");
		h.Inactive("TouchToStart");
	}

	static void Airbase(Host h)
	{
		h.mainCameraName = "mainCamera";
		h.Script<STARTMENU>("STARTMENU").AdMob = AdEdition;
		h.Script<viewFinder>("viewFinder");
		h.Script<oMessageChannel>("oMessageChannel");
		h.Script<GameCenterControl>("GameCenterControl");
		h.Child("selectPlayerMenu", "OnePlayer", "TwoPlayer", "ThreePlayer", "FourPlayer");
		h.Child("alertBubble", "alertBubbleText");
		h.Inactive("selectPlayerMenu", "OnePlayer", "TwoPlayer", "ThreePlayer", "FourPlayer", "alertBubble", "alertBubbleText", "playersBadge", "oMessageButtonObject");
	}

	/// <summary>A rigidbody of that mass on the object; gravity pulls it, as it pulls the engine's unless a script turns it off.</summary>
	static Rigidbody Body(GameObject o, float mass)
	{
		var body = o.AddComponent<Rigidbody>();
		body.mass = mass;
		body.useGravity = true;
		return body;
	}

	/// <summary>A stone prefab: its script, the team that owns it, a rigidbody and a sphere collider.</summary>
	GameObject Stone(string name, Type script, float mass)
	{
		var stone = Prefab(name, script, typeof(StoneOwner), typeof(SphereCollider));
		Body(stone, mass);
		stone.GetComponent<SphereCollider>().radius = 0.4f;
		return stone;
	}

	/// <summary>What both sheet scenes share: the stone prefabs, the posters with their buttons, hidden or disabled as the match starts.</summary>
	void Sheet(MonoBehaviour controller, float stoneMass)
	{
		mainCameraName = "mainCamera";
		Script<RenderWater>("mainCamera");
		Script<CheckComeAround>("ComeAroundChecker");
		Script<inGameMenu>("HelpPoster");
		var stones = new[] { "standardStone", "burningStone", "explosiveStone", "elevatingStone", "loveStone", "wallStone", "cloneStone" };
		var scripts = new[] { typeof(StandardStone), typeof(BurningStone), typeof(ExplosiveStone), typeof(LevitateStone), typeof(LoveStone), typeof(WallStone), typeof(ci) };
		for (int i = 0; i < stones.Length; i++)
			// The burning stone's name must start with "Burning": the other stones test it.
			controller.GetType().GetField(stones[i]).SetValue(controller, Stone(i == 1 ? "BurningStone" : stones[i], scripts[i], stoneMass));
		// The shattered stone the stone scripts put in a crashed stone's place: four bits and the handle fly apart.
		var cracked = Prefab("crackedStone", typeof(CrackedStone));
		foreach (var bit in new[] { "bit1", "bit2", "bit3", "bit4", "handle" })
		{
			var part = new GameObject(bit);
			part.AddComponent<crackBit>();
			part.AddComponent<SphereCollider>().radius = 0.2f;
			part.transform.SetParent(cracked.transform, false);
			typeof(CrackedStone).GetField(bit).SetValue(cracked.GetComponent<CrackedStone>(), Body(part, 1));
		}
		Engine.MakeAsset(cracked);
		// The puff of smoke a burning stone leaves on what it hits and an explosive stone where it blows up.
		Prefab("explodeSmoke", typeof(explodeSmoke));
		// The rink's collider under the ice, its top a stone's radius below the stones' centres: the stones, their bits and
		// the props rest on it, and a levitating stone comes down onto it as it lands.
		var ice = Obj("TrackOneCollider").AddComponent<BoxCollider>();
		ice.transform.position = new Vector3(0, -0.8f, 50);
		ice.size = new Vector3(60, 0.8f, 120);
		Child("selectRoundsPoster", "confirm1", "confirm2", "confirm3", "confirm4", "confirm5", "confirm6", "confirm7", "confirm8", "selectStoneCount", "selectRoundsTime");
		Child("selectNewStonePoster", "selectNewStoneStandard", "selectNewStoneSpecial", "BonusButton");
		Child("gadgetStoneSelector", "selectNewStoneGadget1", "selectNewStoneGadget2", "selectNewStoneGadget3", "selectNewStoneGadget4", "selectNewStoneGadget5", "selectNewStoneGadget6", "selectNewStoneGadget7", "selectNewStoneGadget8", "selectNewStoneGadget9", "BonusGadgetPoints");
		Child("BonusEquipmentPoster", "selectSafeRailGuards", "selectExtraSizeWeight", "selectExtraCurl", "selectLockHatch", "BonusEquipmentPoints");
		Child("scorePoster", "ScorePosterDistance", "ScorePosterGlossary");
		Child("winnerPoster", "winnerPosterGUI");
		Child("winnerSuitcase", "winnerPosterReply");
		Child("tutorialPromtBox", "tutorialPromtText", "tutorialImageHolder");
		foreach (var n in new[] { "confirm1", "confirm2", "confirm3", "confirm4", "confirm5", "confirm6", "confirm7", "confirm8", "BonusButton", "blood" })
			Obj(n).guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		foreach (var n in new[] { "scoreEndButton", "scorePosterButton", "winnerPosterGUI", "StoneFunctionButton", "HELP", "GLOSSARY", "HEAVY", "hammerReminder", "hogMarker", "showAchievementsButton",
			"ScoreBoardSpot1", "ScoreBoardSpot2", "ScoreBoardSpot3", "ScoreBoardSpot4", "HammerSpot1", "HammerSpot2", "HammerSpot3", "HammerSpot4" })
			Obj(n).guiTexture.enabled = false;
		// The scoreboard shows the rows of the teams playing and the cells of the ends played: the controller switches them on.
		for (int row = 1; row <= 4; row++)
		{
			Obj("spot" + row + "total").guiText.enabled = false;
			for (int cell = 0; cell < 10; cell++) Obj("spot" + row + "_" + cell).guiText.enabled = false;
		}
		// The brush button is the lower part of the overview strip, where a finger sweeps.
		Obj("brushButton").guiTexture.pixelInset = new Rect(0, 0, 256, 200);
		foreach (var n in new[] { "selectRoundsPoster", "selectNewStonePoster", "gadgetStoneSelector", "BonusEquipmentPoster", "scorePoster", "winnerPoster", "winnerSuitcase", "tutorialPromtBox" })
			SetActive(n, false);
		Inactive("duellPoster", "HelpPoster", "tutorialButton", "ComeAroundChecker", "teamOneScoreGlow", "teamTwoScoreGlow", "teamThreeScoreGlow", "teamFourScoreGlow", "teamAIScoreGlow");
		// The in-game menu is the help poster with its buttons; the statistics and settings panels and the pause,
		// instructions and rules posters stay hidden until their button is tapped.
		Script<inGameMenu>("HelpPoster").menu = Obj("HelpPoster");
		Child("HelpPoster", "pauseButton", "pauseMessage", "pauseBack", "statsButton", "settingsButton", "instructionsButton", "rulesButton", "endButton", "instructions", "rules");
		Child("statsMain", "gameAchievements", "totalGamesPlayed", "totalStonesPlayed", "totalButtonLandings", "currentGameTime", "currentStonesPlayed");
		for (int team = 1; team <= 4; team++) Child("statsMain", "buttonsT" + team, "bitersT" + team, "takeoutsT" + team, "faultsT" + team);
		Child("settingsMenu", "snowfallButton", "animationButton", "easyAIButton", "mediumAIButton");
		foreach (var n in new[] { "pauseBack", "instructions", "rules" }) Obj(n).guiTexture.enabled = false;
		Obj("pauseMessage").guiText.enabled = false;
		foreach (var n in new[] { "HelpPoster", "statsMain", "settingsMenu" }) SetActive(n, false);
	}

	static void PlayStandard(Host h)
	{
		h.Sheet(h.Script<GAMEPLAY>("GAMEPLAY"), 1.5f);
		h.Script<AIPlayerHangar>("GAMEPLAY");
		h.Script<targetGenerator>("targetGenerator");
		h.Prefab("Target", typeof(target), typeof(SphereCollider)).GetComponent<SphereCollider>().radius = 1f;
		h.Script<Jump>("JUMP");
		Physics.slidingFriction = 0.5f;
		h.Obj("HouseCenter").transform.position = new Vector3(0, 0, 31.5f);
		h.Obj("HOGLINE").transform.position = new Vector3(0, 0, 20.07f);
		h.Obj("ComeAroundChecker").transform.position = new Vector3(0, 0, 20f);
		// The metal board closes the sheet at the back line, where a stone's edge meets it: a sphere so large that its
		// front is nearly flat across the sheet. A barrel and a loose crate stand on the stage beside the sheet.
		h.Script<MetalBoard>("MetalBoard").gameObject.AddComponent<SphereCollider>().radius = 100;
		h.Obj("MetalBoard").transform.position = new Vector3(0, 0, 138.9f);
		foreach (var prop in new[] { h.Script<barrel>("barrel").gameObject, h.Script<general>("crate").gameObject })
		{
			prop.tag = "stage";
			Body(prop, 3);
			prop.AddComponent<SphereCollider>().radius = 0.5f;
			prop.transform.position = new Vector3(prop.name == "barrel" ? -7 : 7, 0.1f, 33);
		}
	}

	static void PlayRunway(Host h)
	{
		h.Sheet(h.Script<GamePlayRUNWAY>("GamePlay"), 1f);
		h.Script<AIPlayerRunway>("GamePlay");
		Physics.slidingFriction = 0.88f;
		h.Obj("mainCamera").camera.rect = new Rect(0.25f, 0, 0.75f, 1);
		h.Obj("overviewCamera").camera.rect = new Rect(0, 0, 0.25f, 1);
		h.Obj("HouseCenter").transform.position = new Vector3(0, 0, 82.85f);
		h.Obj("HOGLINE").transform.position = new Vector3(0, 0, 66.65f);
		h.Obj("ComeAroundChecker").transform.position = new Vector3(0, 0, 64f);
		// The shadow on the ice follows the stone in play.
		h.Script<stoneShadowRunway>("stoneShadow");
		// The jump ramp, hinged on the ice at its back edge, tilts its front up as it opens; touching it starts the jump's measure.
		var ramp = h.Script<Jump>("JUMP").gameObject.AddComponent<BoxCollider>();
		ramp.transform.position = new Vector3(0, -0.4f, 12);
		ramp.center = new Vector3(0, -0.1f, 2);
		ramp.size = new Vector3(3, 0.2f, 4);
		ramp.gameObject.AddComponent<SphereCollider>().radius = 0.5f;
		h.Obj("distanceJumpText").guiText.enabled = false;
		// The metal board closes the runway at its back line (z 90.33), where a stone's edge meets it, as in the hangar.
		h.Script<MetalBoard>("MetalBoard").gameObject.AddComponent<SphereCollider>().radius = 100;
		h.Obj("MetalBoard").transform.position = new Vector3(0, 0, 190.73f);
		// The binoculars' shade, cross hair and overlay show only while zoomed in.
		foreach (var n in new[] { "binocularsSHADE", "crossHair" }) h.Obj(n).guiTexture.enabled = false;
		h.Inactive("binocularsObject");
		// The team register: the panel opens with its text field at the end of its clip and hides itself at the end of the closing one.
		var register = h.Script<usersRegister>("registerUserMenu");
		register.denne = register.gameObject;
		register.T1Icon = h.Obj("teamOneIcon").guiTexture;
		register.T2Icon = h.Obj("teamTwoIcon").guiTexture;
		register.T3Icon = h.Obj("teamThreeIcon").guiTexture;
		register.T4Icon = h.Obj("teamFourIcon").guiTexture;
		register.animation.clipEvents["userRegOpen"] = "ShowInputField";
		register.animation.clipEvents["userRegClose"] = "hideUserReg";
		h.Child("registerUserMenu", "Logo1", "Logo2");
		h.SetActive("registerUserMenu", false);
	}
}
