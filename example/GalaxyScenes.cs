// The scene table of the galaxy modes: "Aircraft" (GamePlayGalaxy) and "AircraftBowling"
// (GamePlayGalaxyBowling), with the floor the stone slides on, the stone prefab and its chute.
using UnityEngine;

public partial class Host
{
	/// <summary>What both galaxy scenes share: the stone and chute prefabs, the floor, the ship, the posters and texts hidden as the match starts.</summary>
	void Galaxy(MonoBehaviour controller)
	{
		mainCameraName = "mainCamera";
		// The stone rests on its pad at y -0.43, a radius above the floor, and opens its chute once it leaves the floor.
		var stone = Prefab("standardStone", typeof(StandardStoneAircraft), typeof(StoneOwner), typeof(stoneShadow), typeof(SphereCollider));
		stone.tag = "ActiveStone";
		Body(stone, 1);
		stone.GetComponent<SphereCollider>().radius = 0.4f;
		controller.GetType().GetField("standardStone").SetValue(controller, stone);
		Prefab("chute", typeof(Chute), typeof(Rigidbody), typeof(FixedJoint));
		Physics.slidingFriction = 0.88f;
		// The cabin floor, from behind the pad to the open end at z 10, 8 units wide.
		var floor = Obj("floor").AddComponent<BoxCollider>();
		floor.transform.position = new Vector3(0, -1.33f, -4.5f);
		floor.size = new Vector3(8, 1, 29.5f);
		Obj("topScoreMarker").transform.position = new Vector3(0, -0.43f, 2);
		Script<galaxy>("GALAXY");
		// The ship's clip, which the controller plays once the first stone is out, ends with the landing gear's snow.
		Obj("GALAXY").animation.clipLengths["default"] = 3;
		Obj("GALAXY").animation.clipEvents["default"] = "LandingGearSnow";
		Child("GALAXY", "LandingGear");
		Obj("LandingGear").particleEmitter.emit = false;
		// The menu button shows its first texture and waits for Start to switch it on.
		var startMenu = new Texture2D("startMenu");
		controller.GetType().GetField("startMenu").SetValue(controller, startMenu);
		Obj("StartMenuButton").guiTexture.texture = startMenu;
		Child("winnerPoster", "winnerPosterGUI", "WinnerTeamTotalScore", "WinnerTeamTex", "WinnerTeamColorTex");
		Child("winnerSuitcase", "suitcase");
		foreach (var n in new[] { "StartMenuButton", "winnerPosterGUI" }) Obj(n).guiTexture.enabled = false;
		foreach (var n in new[] { "GuiBonusT1", "GuiBonusT2", "GuiBonusT3", "GuiBonusT4", "GuiBonusAI", "GuiNameT1", "GuiNameT2", "GuiNameT3", "GuiNameT4" })
			Obj(n).guiText.enabled = false;
		SetActive("winnerPoster", false);
		SetActive("winnerSuitcase", false);
	}

	static void Aircraft(Host h)
	{
		var game = h.Script<GamePlayGalaxy>("GamePlayGalaxy");
		// The flight has gusts; the bowling lane keeps the inspector's default, none.
		game.turbulense = true;
		h.Galaxy(game);
	}

	static void AircraftBowling(Host h)
	{
		h.Galaxy(h.Script<GamePlayGalaxyBowling>("GamePlayGalaxyBowling"));
		// Ten pins in a triangle whose point faces the stone, just behind the target, side by side on the floor; a pin's sphere
		// is large enough that its middle is near the stone's, so a stone strikes a pin rather than riding over it.
		for (int row = 0, n = 1; row < 4; row++)
			for (int i = 0; i <= row; i++, n++)
			{
				var pin = h.Script<Pin>("Pin" + n).gameObject;
				pin.transform.position = new Vector3((i - row / 2f) * 0.6f, -0.53f, 2.5f + row * 0.6f);
				Body(pin, 0.5f);
				pin.AddComponent<SphereCollider>().radius = 0.3f;
			}
	}
}
