// The scene table: for each scene, in build order, the objects its scripts sit on and the scene
// data the scripts do not set themselves (objects that start hidden, parents, inspector flags).
using System;
using UnityEngine;

public partial class Host
{
	public static readonly string[] SceneOrder = { "Title", "Airbase", "PlayStandard", "PlayRunway", "Aircraft", "AircraftBowling" };

	static readonly Action<Host>[] Scenes = { Title, Airbase };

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
		h.Inactive("selectPlayerMenu", "OnePlayer", "TwoPlayer", "ThreePlayer", "FourPlayer", "alertBubble", "playersBadge", "oMessageButtonObject");
	}
}
