/*
 * Plays one-end matches, mostly in the hangar, and checks what happens when stones meet: take-outs
 * and struck stones that stay, faults at the back board, a stone that breaks into bits, the gadget
 * stones bought in arcade mode, the sounds of props and stones, the come-around check and the
 * galaxy stone's shadow. Match and Gadget set up a match through menu taps, and Place puts a stone
 * for a team at an x and z position. Run then throws by dragging, waits simulated seconds and taps
 * buttons. The tests read the active stone, tags, GLOBAL counters and scene objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stones touching each other in the hangar match: take-outs, the back board, the gadget stones, the props' sounds.</summary>
public class StoneTests : GameTest
{
	static GAMEPLAY Game { get { return Script<GAMEPLAY>(); } }
	/// <summary>
	/// Read from GLOBAL on every use, so after each new throw it returns the current stone.
	/// </summary>
	static GameObject Stone { get { return GLOBAL.activeStone; } }
	static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(o => o.name == name); }
	/// <summary>
	/// Counts as shown only if the object is active and its texture is enabled.
	/// </summary>
	static bool Shown(string name) { return Obj(name).active && Obj(name).guiTexture.enabled; }

	/// <summary>A one-player match of one end from the title screen, up to the stone menu; arcade mode sells gadget stones for bonus points.</summary>
	void Match(bool arcade = false, int bonus = 0)
	{
		// The taps differ only in the first slot: a plain match taps selectArcadeButton there,
		// while an arcade match passes null.
		Menu(arcade ? null : "selectArcadeButton", "playersButton", "OnePlayer", "startGameButton");
		// The bonus points are set after the menu and before the two confirm taps that open the
		// stone menu.
		GLOBAL.scoreBonusT1 = bonus;
		Run("tap confirm1", "tap confirm1");
	}

	/// <summary>Buys the gadget stone behind that button of the gadget menu.</summary>
	void Gadget(int button) { Run("tap selectNewStoneSpecial", "tap selectNewStoneGadget" + button); }


	[Fact]
	public void AThrownStoneTakesOutAnOpponentsStoneWhichHitsTheBoardAndGoes()
	{
		Match();
		var guard = Place(Game.standardStone, "AI", 0, 30);
		// The drag from y 100 to 480 throws straight down the middle; the guard at z 30 is struck
		// within five seconds and tagged as a take-out attempt.
		Run("tap selectNewStoneStandard", "drag 500 100 500 480", "wait 5");
		Assert.True(GLOBAL.didHitOpponentStone);
		Assert.Equal("TakeOutAttempt", guard.tag);
		Run("wait 10");
		// A destroyed Unity object compares as false, so this checks that the guard is gone.
		Assert.False(guard);
		Assert.Equal("InactiveStone", Stone.tag);
		Assert.Equal(1, GLOBAL.takeoutsT1);
		Assert.Equal("takeoutTex", Obj("GLOSSARY").guiTexture.texture.name);
		Assert.True(Shown("scorePosterButton"));
	}

	[Fact]
	public void AStruckStoneThatStaysIsScoredWhereItStopsAndTheThrowersOwnStoneIsNoTakeOut()
	{
		Match();
		var opponent = Place(Game.standardStone, "AI", 0.6f, 30.3f);
		var own = Place(Game.standardStone, "T1", -0.6f, 30.3f);
		// The shorter drag to 380 sends the thrown stone between the stones at x ±0.6, pushing
		// them apart.
		Run("tap selectNewStoneStandard", "drag 500 100 500 380", "wait 9.3");
		// The thrown stone rests, but the turn waits for the struck stone.
		Assert.True(Stone.rigidbody.IsSleeping());
		Assert.Equal(new[] { "ActiveStone", "TakeOutAttempt", "InactiveStone" }, new[] { Stone.tag, opponent.tag, own.tag });
		Run("wait 3");
		Assert.Equal("InactiveStone", opponent.tag);
		Assert.True(opponent.transform.position.x > 0.9f && own.transform.position.x < -0.9f);
		Assert.True(Shown("scorePosterButton"));
		// Moving the thrower's own stone does not count, and the opponent's stone stayed in play,
		// so no take-out is scored.
		Assert.Equal(0, GLOBAL.takeoutsT1);
	}

	[Fact]
	public void ALargerStoneThatStrikesAnotherComesBackDownOntoTheIce()
	{
		Match(arcade: true, bonus: 30);
		Place(Game.standardStone, "AI", 0, 30);
		Run("tap BonusButton", "tap selectExtraSizeWeight", "tap selectNewStoneStandard", "drag 500 100 500 380", "wait 12");
		// Half as wide again, it rests with its centre 0.6 above the ice's top at -0.4.
		Assert.Equal(0.2f, Stone.transform.position.y, 3);
	}

	[Fact]
	public void AStoneDrivenPastTheBackLineHitsTheBoardIsAFaultAndGoes()
	{
		Match();
		// The drag to 600 throws past the back line.
		Run("tap selectNewStoneStandard", "drag 500 100 500 600", "wait 5");
		var stone = Stone;
		Assert.Equal("faultStone", stone.tag);
		Assert.Equal(1, GLOBAL.faultsT1);
		// Both sound with the impact speed, the stone at an eighth of it and the board at a sixteenth.
		float board = Obj("MetalBoard").audio.volume;
		Assert.InRange(board, 0.3f, 0.5f);
		// The hit sound at an eighth of the speed is twice the board's sixteenth.
		Assert.Equal(2 * board, Obj("hitSound").audio.volume, 4);
		Run("wait 2");
		Assert.False(stone);
	}

	[Fact]
	public void AStoneThrownHardIntoTheBoardBreaksIntoBitsThatGoAway()
	{
		Match(bonus: 5);
		// The drag to 760 hits the board hard enough that the standard stone is replaced by a
		// cracked stone within 1.5 seconds.
		Run("tap selectNewStoneStandard", "drag 500 100 500 760 3", "wait 1.5");
		Assert.Null(Find("standardStone(Clone)"));
		var cracked = Find("crackedStone(Clone)").GetComponent<CrackedStone>();
		// The handle flies on with the stone's speed, each bit with a random push of its own, and bounces back off the board.
		Assert.InRange(cracked.handle.velocity.z, -40, -30);
		Assert.Equal(1, PlayerPrefs.GetFloat("totalStoneBreaks"));
		// The stone and the cracked stone both report the fault; it is scored once.
		Assert.Equal(new[] { 4, 1 }, new[] { GLOBAL.scoreBonusT1, GLOBAL.faultsT1 });
		Run("wait 5");
		Assert.False(cracked);
	}

	[Fact]
	public void AnExplosiveStoneLitBehindTheLineBlowsUpThereWithSmokeShardsAndTheDamageOverlay()
	{
		Match(arcade: true, bonus: 20);
		Gadget(1);
		var stone = Stone;
		// Lit without being thrown, the stone still exists 4.2 seconds later, with its smoke out
		// and its fuse nearly burnt down; half a second later it is gone.
		Run("tap StoneFunctionButton", "wait 4.2");
		Assert.True(stone && Find("explodeSmoke(Clone)"));
		Assert.True(Obj("fuse").transform.localScale.y < 0.2f);
		Run("wait 0.5");
		Assert.False(stone);
		Assert.NotNull(Find("crackedStone(Clone)"));
		// Blowing up behind the line raises the damage overlay's alpha above zero and counts as
		// both a break and a fault.
		Assert.True(Obj("blood").guiTexture.color.a > 0);
		Assert.Equal(1, PlayerPrefs.GetFloat("totalStoneBreaks"));
		Assert.Equal(1, GLOBAL.faultsT1);
		Run("wait 6");
		Assert.Null(Find("crackedStone(Clone)") ?? Find("explodeSmoke(Clone)"));
	}

	[Fact]
	public void AnExplosiveStoneThrownAfterLightingBlowsUpPastTheLineWithoutDamageAndLoosensTheStonesNearIt()
	{
		Match(arcade: true, bonus: 20);
		var near = Place(Game.standardStone, "AI", 1.5f, 21);
		var far = Place(Game.standardStone, "AI", 1.5f, 30);
		// Both stones are made kinematic, so only the blast can free them; the near one at z 21 is
		// freed, and the one at z 30 is not.
		near.rigidbody.isKinematic = far.rigidbody.isKinematic = true;
		Gadget(1);
		Run("tap StoneFunctionButton", "drag 500 100 500 380", "wait 5");
		Assert.NotNull(Find("crackedStone(Clone)"));
		Assert.Equal(0, Obj("blood").guiTexture.color.a);
		Assert.False(near.rigidbody.isKinematic);
		Assert.True(far.rigidbody.isKinematic);
	}

	[Fact]
	public void AnElevatingStoneHoversIsSteeredByTiltAndLandsOnATap()
	{
		Match(arcade: true);
		Gadget(3);
		Run("drag 500 100 500 380", "wait 4");
		var stone = Stone;
		Assert.True(GLOBAL.elevation && !stone.rigidbody.useGravity);
		Assert.True(stone.transform.position.y > 0.05f);
		// While hovering, the motor is turned and the function button shows the land texture.
		Assert.NotEqual(0, Obj("elevationMotor").transform.eulerAngles.y);
		Assert.Equal("landButton", Obj("StoneFunctionButton").guiTexture.texture.name);
		// A tilt of 0.05 held for one second steers the stone left past x -0.5, and then the tilt
		// is reset.
		Run("tilt 0 0.05 0", "wait 1", "tilt 0 0 0");
		Assert.True(stone.transform.position.x < -0.5f);
		// Tapping land restores gravity and sets the stone down at y 0.
		Run("tap StoneFunctionButton", "wait 1");
		Assert.False(GLOBAL.elevation);
		Assert.True(stone.rigidbody.useGravity);
		Assert.Equal(0, stone.transform.position.y, 3);
		Run("wait 10");
		Assert.Equal("InactiveStone", stone.tag);
		Assert.True(Shown("scorePosterButton"));
	}

	[Fact]
	public void ALoveStoneHandsTheStonesNearItToTheThrowersTeam()
	{
		Match(arcade: true);
		// Two stones near the centre line are handed over, while the one at x 4 keeps its team.
		var near = new[] { Place(Game.standardStone, "AI", 1.1f, 31.5f), Place(Game.standardStone, "AI", -1.2f, 30.4f) };
		var far = Place(Game.standardStone, "AI", 4, 31);
		Gadget(2);
		// The love effect is triggered by a tap nine seconds after the throw, and its fume stops
		// within another 1.5 seconds.
		Run("drag 500 100 500 380", "wait 9", "tap StoneFunctionButton", "wait 1");
		Assert.True(Obj("loveFume").particleEmitter.emit);
		Assert.Equal(new[] { "T1", "T1", "AI" }, near.Concat(new[] { far }).Select(s => s.GetComponent<StoneOwner>().stoneOwnerTeam));
		Run("wait 1.5");
		Assert.False(Obj("loveFume").particleEmitter.emit);
	}

	[Fact]
	public void AWallStoneStopsWhereTheButtonIsTappedAndRaisesItsTower()
	{
		Match(arcade: true, bonus: 50);
		Gadget(4);
		Run("drag 500 100 500 380", "wait 5");
		var stone = Stone;
		Run("tap StoneFunctionButton", "wait 1.5");
		// Tapped five seconds after the throw, the stone stops between z 22 and 24.5.
		Assert.InRange(stone.transform.position.z, 22, 24.5f);
		Assert.True(Obj("wallTower").renderer.enabled);
		Assert.Equal("default", Obj("wallTower").animation.lastClip);
		Assert.False(stone.rigidbody.isKinematic);
		Run("wait 3");
		// The stone turns kinematic only within the next three seconds, after the tower has
		// started rising.
		Assert.True(stone.rigidbody.isKinematic);
		Assert.True(Shown("scorePosterButton"));
		Assert.Equal(0, Obj("iceCracks").transform.localScale.y);
	}

	[Fact]
	public void ACloneStoneSplitsInTwoOnATap()
	{
		Match(arcade: true, bonus: 30);
		Gadget(5);
		Run("drag 500 100 500 380", "wait 3", "tap StoneFunctionButton");
		// Instantiating the already-cloned stone adds a second (Clone) to its name.
		var clone = Find("cloneStone(Clone)(Clone)");
		Assert.Equal("TakeOutAttempt", clone.tag);
		// The clone appears one unit to the right with the same velocity and is tagged as a
		// take-out attempt.
		Assert.Equal(Stone.transform.position + Vector3.right, clone.transform.position);
		Assert.Equal(Stone.rigidbody.velocity, clone.rigidbody.velocity);
		Run("wait 10");
		Assert.Equal("InactiveStone", clone.tag);
		// Exactly two objects carry ci after the turn.
		Assert.Equal(2, Engine.Objects.Count(o => o.GetComponent<ci>()));
		Assert.True(Shown("scorePosterButton"));
	}

	[Fact]
	public void ABurningStoneSetsTheStoneItTouchesBurningWhichFaultsAndGoes()
	{
		Match(arcade: true);
		var struck = Place(Game.standardStone, "AI", 0, 25);
		Gadget(6);
		// By 6.1 seconds the struck stone at z 25 is tagged as a fault with the smoke at its
		// position, and half a second later it is gone.
		Run("drag 500 100 500 380", "wait 6.1");
		Assert.Equal("faultStone", struck.tag);
		Assert.Equal(new Vector3(0, 0, 25), Find("explodeSmoke(Clone)").transform.position);
		Run("wait 0.5");
		Assert.False(struck);
	}

	[Fact]
	public void PropsAndStonesSoundWithTheImpactSpeedAndALooseCrateIsKnockedAway()
	{
		// With animations off the props on the stage stand still until something hits them.
		PlayerPrefs.SetInt("animations", 1);
		Match();
		var crate = Obj("crate");
		Assert.True(crate.rigidbody.isKinematic);
		// The drag ending at x 600 aims right, so the crate is hit, freed and moved from (7, 0.1,
		// 33).
		Run("tap selectNewStoneStandard", "drag 500 100 600 420", "wait 7");
		Assert.False(crate.rigidbody.isKinematic);
		Assert.NotEqual(new Vector3(7, 0.1f, 33), crate.transform.position);
		Assert.InRange(crate.audio.volume, 0.1f, 0.9f);
		// The crate and the hit sound share one volume, set by the impact speed.
		Assert.Equal(crate.audio.volume, Obj("hitSound").audio.volume);
		Assert.Equal(1, GLOBAL.faultsT1);
		// After the score poster, twenty seconds and a second poster tap, the next throw aims left
		// to x 400, at the barrel.
		Run("wait 3", "tap scorePosterButton", "wait 20", "tap scorePosterButton", "tap selectNewStoneStandard", "drag 500 100 400 420", "wait 7");
		Assert.InRange(Obj("barrel").audio.volume, 0.1f, 0.9f);
		Assert.Equal(Obj("barrel").audio.volume, Obj("hitSound").audio.volume);
	}

	[Fact]
	public void TheComeAroundCheckSeesAGuardInFrontOfACurledStone()
	{
		Match();
		Place(Game.standardStone, "AI", 1.9f, 22);
		// A sideways drag one second after the throw curls the stone behind the guard at x 1.9, z
		// 22.
		Run("tap selectNewStoneStandard", "drag 500 100 500 380", "wait 1", "drag 500 300 620 300 2", "wait 14");
		Assert.Equal("InactiveStone", GLOBAL.hitObjectNameTag);
		Assert.Equal("comeAroundTex", Obj("GLOSSARY").guiTexture.texture.name);
		// The glossary shows the come-around texture, with 2 as its text.
		Assert.Equal("2", Obj("ScorePosterGlossary").guiText.text);
	}

	[Fact]
	public void TheGalaxyStonesShadowFollowsItOnTheFloorAndGoesWhenItFliesOff()
	{
		host.Start("Airbase");
		// Loads the Aircraft scene from a two-player menu instead of starting a hangar match.
		Run("wait 1", "tap playersButton", "tap TwoPlayer", "load Aircraft", "wait 1.1", "drag 512 100 512 400", "wait 1");
		var stone = GameObject.FindWithTag("ActiveStone").transform;
		var shadow = Obj("shadow");
		Assert.True(shadow.renderer.enabled);
		// The shadow lies on the floor at y -0.797, under the stone's x and z.
		Assert.Equal(new Vector3(stone.position.x, -0.797f, stone.position.z), shadow.transform.position);
		Run("wait 2");
		// Two seconds later the stone has passed z 10.5 and the shadow is hidden.
		Assert.True(stone.position.z > 10.5f);
		Assert.False(shadow.renderer.enabled);
	}
}
