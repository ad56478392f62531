/*
 * Drives one thrown stone: it tints its handles and marker in the active team's colour and offers
 * a function button while it is the active stone past the line. When that function runs, it plays
 * a random clip and sends "loveChock" to nearby stones, which recolour and pass ownership to the
 * active team. Collisions and per-frame position checks move the stone between the string tags
 * "ActiveStone", "InactiveStone", "TakeOutAttempt" and "faultStone". Faults go to the GAMEPLAY or
 * GamePlayRUNWAY scorer, chosen by GLOBAL.RUNWAY, and RemoveFaultStone destroys the stone after a
 * delay. Most shared state lives in static GLOBAL fields such as activeTeam, throwForce and the
 * sparks object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class LoveStone : UnityEngine.MonoBehaviour {
	
	public UnityEngine.GameObject hitSound;
	public UnityEngine.GameObject loveSound;
	public UnityEngine.AudioClip loveAudio1;
	public UnityEngine.AudioClip loveAudio2;
	public UnityEngine.AudioClip loveAudio3;
	/// <summary>
	/// Becomes true once SendLoveStone starts, which stops OnGUI from offering the button again;
	/// Start resets it to false.
	/// </summary>
	public bool loveStatus;
	public UnityEngine.GameObject crackedStone;
	public UnityEngine.GameObject loveFume;
	public UnityEngine.Texture2D loveButton;
	public UnityEngine.GameObject marker;
	/// <summary>
	/// Distance within which "InactiveStone" objects get loveChock; Start sets it to 2, and
	/// SendLoveStone raises it to 4 when GLOBAL.extraSizeWeight is set.
	/// </summary>
	public float loveRadius;
	public UnityEngine.GameObject LowGranitt;
	public UnityEngine.GameObject HighGranitt;
	public UnityEngine.GameObject LowHandle;
	public UnityEngine.GameObject HighHandle;
	private bool statusRemove;
	private bool status2;
	/// <summary>
	/// Set once this stone's take-out has been counted in GLOBAL.glossaryTakeOut; OnCollisionEnter
	/// checks it so a second board hit does not count again.
	/// </summary>
	private bool takeOutStatus;
	
	/// <summary>
	/// Start runs later and overwrites loveRadius with 2, so the 2.5 here does not last past Start.
	/// </summary>
	public LoveStone() {
		loveRadius = 2.5f;
		status2 = true;
	}
	
	/// <summary>
	/// Throw force depends on the device: 1 on iPad, 0.5 on iPhone4 or iPodTouch4Gen, and 1.5
	/// otherwise; extraSizeWeight triples each value to 3, 1.5 or 4.5.
	/// </summary>
	public virtual void Start() {
		if (GLOBAL.deviceModel == "iPad") {
			GLOBAL.throwForce = 1f;
			if (GLOBAL.extraSizeWeight == true) {
				GLOBAL.throwForce = 3f;
			}
		} else if (GLOBAL.deviceGeneration == "iPhone4" || GLOBAL.deviceGeneration == "iPodTouch4Gen") {
			GLOBAL.throwForce = 0.5f;
			if (GLOBAL.extraSizeWeight == true) {
				GLOBAL.throwForce = 1.5f;
			}
		} else {
			GLOBAL.throwForce = 1.5f;
			if (GLOBAL.extraSizeWeight == true) {
				GLOBAL.throwForce = 4.5f;
			}
		}
		loveRadius = 2f;
		takeOutStatus = false;
		// Each team string maps to its own colour; an activeTeam matching none of the five leaves
		// the materials unchanged.
		if (GLOBAL.activeTeam == "T1") {
			LowHandle.renderer.material.color = GLOBAL.teamOneColor;
			HighHandle.renderer.material.color = GLOBAL.teamOneColor;
			marker.renderer.material.color = GLOBAL.teamOneColor;
		}
		if (GLOBAL.activeTeam == "T2") {
			LowHandle.renderer.material.color = GLOBAL.teamTwoColor;
			HighHandle.renderer.material.color = GLOBAL.teamTwoColor;
			marker.renderer.material.color = GLOBAL.teamTwoColor;
		}
		if (GLOBAL.activeTeam == "T3") {
			LowHandle.renderer.material.color = GLOBAL.teamThreeColor;
			HighHandle.renderer.material.color = GLOBAL.teamThreeColor;
			marker.renderer.material.color = GLOBAL.teamThreeColor;
		}
		if (GLOBAL.activeTeam == "T4") {
			LowHandle.renderer.material.color = GLOBAL.teamFourColor;
			HighHandle.renderer.material.color = GLOBAL.teamFourColor;
			marker.renderer.material.color = GLOBAL.teamFourColor;
		}
		if (GLOBAL.activeTeam == "AI") {
			LowHandle.renderer.material.color = GLOBAL.teamAIColor;
			HighHandle.renderer.material.color = GLOBAL.teamAIColor;
			marker.renderer.material.color = GLOBAL.teamAIColor;
		}
		loveStatus = false;
	}
	
	/// <summary>
	/// Shows the low granite and handle and hides the high pair, so only one stone shape renders.
	/// </summary>
	public virtual void SetLow() {
		LowGranitt.renderer.enabled = true;
		LowHandle.renderer.enabled = true;
		HighGranitt.renderer.enabled = false;
		HighHandle.renderer.enabled = false;
	}
	
	public virtual void OnGUI() {
		// OnGUI can run several times a frame, so the marker's rotation is reset on every call;
		// the button is only switched on here, and OnCollisionEnter turns it off when the stone
		// faults.
		marker.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
		if (!loveStatus && GLOBAL.overLine == true && tag == "ActiveStone") {
			GLOBAL.StoneFunctionButton.texture = (UnityEngine.Texture)loveButton;
			GLOBAL.StoneFunctionButton.enabled = true;
		}
	}
	
	/// <summary>
	/// Coroutine for the stone's function: stops the shared sparks, plays a clip, and converts
	/// nearby stones one by one with short random pauses.
	/// </summary>
	public virtual IEnumerator SendLoveStone() {
		loveStatus = true;
		GLOBAL.sparks.particleEmitter.emit = false;
		GLOBAL.sparks.audio.Stop();
		// The integer overload excludes the upper bound, so values run from 1 to 5: 1 or 3 picks
		// loveAudio3, 2 or 5 picks loveAudio2, and 4 picks loveAudio1.
		int RandomAudio = UnityEngine.Random.Range(1, 6);
		if (RandomAudio == 3 || RandomAudio == 6 || RandomAudio == 1) {
			loveSound.audio.clip = loveAudio3;
		}
		if (RandomAudio == 2 || RandomAudio == 5) {
			loveSound.audio.clip = loveAudio2;
		}
		if (RandomAudio == 4) {
			loveSound.audio.clip = loveAudio1;
		}
		loveSound.audio.Play();
		loveFume.particleEmitter.emit = true;
		if (GLOBAL.extraSizeWeight == true) {
			loveRadius = 4;
		}
		UnityEngine.GameObject[] gos = null;
		gos = UnityEngine.GameObject.FindGameObjectsWithTag("InactiveStone");
		// Only stones strictly closer than loveRadius are affected; with radius 2, a stone at
		// exactly 2.0 is skipped. Each hit waits 0.1 to 0.3 s first, so the effect ripples instead
		// of landing all at once.
		foreach (UnityEngine.GameObject x in gos) {
			float dist = UnityEngine.Vector3.Distance(x.transform.position, transform.position);
			if (!(dist >= loveRadius)) {
				float r1 = UnityEngine.Random.Range(0.1f, 0.3f);
				yield return new UnityEngine.WaitForSeconds(r1);
				x.BroadcastMessage("loveChock");
			}
		}
		// Stones already marked as take-out attempts use a fixed 5-unit range instead of
		// loveRadius.
		UnityEngine.GameObject[] gots = null;
		gots = UnityEngine.GameObject.FindGameObjectsWithTag("TakeOutAttempt");
		foreach (UnityEngine.GameObject x in gots) {
			float dist2 = UnityEngine.Vector3.Distance(x.transform.position, transform.position);
			if (!(dist2 >= 5)) {
				float r1 = UnityEngine.Random.Range(0.1f, 0.3f);
				yield return new UnityEngine.WaitForSeconds(r1);
				x.BroadcastMessage("loveChock");
			}
		}
		// The fume keeps emitting for 1.5 s after the last message is sent.
		yield return new UnityEngine.WaitForSeconds(1.5f);
		loveFume.particleEmitter.emit = false;
	}
	
	/// <summary>
	/// Reached by BroadcastMessage from another stone's SendLoveStone. It recolours this stone to
	/// the current active team and hands StoneOwner.stoneOwnerTeam to that team, so later take-out
	/// checks treat it as a friendly stone.
	/// </summary>
	public virtual void loveChock() {
		if (GLOBAL.activeTeam == "T1") {
			LowHandle.renderer.material.color = GLOBAL.teamOneColor;
			HighHandle.renderer.material.color = GLOBAL.teamOneColor;
			marker.renderer.material.color = GLOBAL.teamOneColor;
		}
		if (GLOBAL.activeTeam == "T2") {
			LowHandle.renderer.material.color = GLOBAL.teamTwoColor;
			HighHandle.renderer.material.color = GLOBAL.teamTwoColor;
			marker.renderer.material.color = GLOBAL.teamTwoColor;
		}
		if (GLOBAL.activeTeam == "T3") {
			LowHandle.renderer.material.color = GLOBAL.teamThreeColor;
			HighHandle.renderer.material.color = GLOBAL.teamThreeColor;
			marker.renderer.material.color = GLOBAL.teamThreeColor;
		}
		if (GLOBAL.activeTeam == "T4") {
			LowHandle.renderer.material.color = GLOBAL.teamFourColor;
			HighHandle.renderer.material.color = GLOBAL.teamFourColor;
			marker.renderer.material.color = GLOBAL.teamFourColor;
		}
		if (GLOBAL.activeTeam == "AI") {
			LowHandle.renderer.material.color = GLOBAL.teamAIColor;
			HighHandle.renderer.material.color = GLOBAL.teamAIColor;
			marker.renderer.material.color = GLOBAL.teamAIColor;
		}
		StoneOwner stoneOwner = ((StoneOwner)(GetComponent("StoneOwner")));
		if (GLOBAL.activeTeam == "AI") {
			stoneOwner.stoneOwnerTeam = "AI";
		} else {
			stoneOwner.stoneOwnerTeam = GLOBAL.activeTeam;
		}
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision collision) {
		if (tag == "ActiveStone") {
			// Volume scales with impact speed: a relative speed of 4 gives 0.5, and 8 or more
			// reaches the AudioSource maximum of 1.
			hitSound.audio.volume = collision.relativeVelocity.magnitude / 8;
			hitSound.audio.Play();
			if (collision.gameObject.tag == "InactiveStone" && (bool)collision.gameObject) {
				StoneOwner stoneOwner = ((StoneOwner)(collision.gameObject.GetComponent(typeof(StoneOwner))));
				// Only non-kinematic stones owned by another team become take-out attempts; the
				// first such hit is also recorded in GLOBAL for the scorer.
				if (stoneOwner.stoneOwnerTeam != GLOBAL.activeTeam && !collision.gameObject.rigidbody.isKinematic) {
					collision.gameObject.tag = "TakeOutAttempt";
					GLOBAL.activeTakeOutStone = collision.gameObject;
					GLOBAL.didHitOpponentStone = true;
					print("TakeOutAttempt");
				}
			}
			// Touching the board or stage faults the active stone at once and hides the function
			// button.
			if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage") {
				GLOBAL.StoneFunctionButton.enabled = false;
				tag = "faultStone";
				// Above a relative speed of 26, the stone saves its velocity to GLOBAL, spawns
				// crackedStone at its own pose and destroys itself right away. At exactly 26 it
				// takes the else branch and is removed after the usual delay.
				if (!(collision.relativeVelocity.magnitude <= 26)) {
					GLOBAL.exitVelocityX = rigidbody.velocity.x;
					GLOBAL.exitVelocityY = rigidbody.velocity.y;
					GLOBAL.exitVelocityZ = rigidbody.velocity.z;
					UnityEngine.Object.Instantiate(crackedStone, transform.position, transform.rotation);
					if (!GLOBAL.RUNWAY) {
						GAMEPLAY gamePlay = ((GAMEPLAY)(GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY))));
						gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
					} else {
						GamePlayRUNWAY runwayPlay = ((GamePlayRUNWAY)(GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY))));
						runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
					}
					GLOBAL.sparks.particleEmitter.emit = false;
					GLOBAL.sparks.audio.Stop();
					UnityEngine.Object.Destroy(gameObject);
				} else {
					if (!GLOBAL.RUNWAY) {
						GAMEPLAY gamePlay = ((GAMEPLAY)(GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY))));
						gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
					} else {
						GamePlayRUNWAY runwayPlay = ((GamePlayRUNWAY)(GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY))));
						runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
					}
				}
			}
		}
		// Stones that were already hit pass the take-out mark on to opposing stones they strike,
		// so chain reactions are tracked.
		if (tag == "InactiveStone" || tag == "TakeOutAttempt") {
			if (collision.gameObject.tag == "InactiveStone" && (bool)collision.gameObject) {
				StoneOwner stoneOwner = ((StoneOwner)(collision.gameObject.GetComponent(typeof(StoneOwner))));
				print(stoneOwner.stoneOwnerTeam);
				print(GLOBAL.activeTeam);
				if (stoneOwner.stoneOwnerTeam != GLOBAL.activeTeam && !collision.gameObject.rigidbody.isKinematic) {
					collision.gameObject.tag = "TakeOutAttempt";
					print("TakeOutAttempt");
				}
			}
			if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage") {
				// Only a "TakeOutAttempt" stone counts toward glossaryTakeOut, and takeOutStatus
				// limits that to one count.
				if (!takeOutStatus && tag == "TakeOutAttempt") {
					tag = "faultStone";
					GLOBAL.glossaryTakeOut++;
					takeOutStatus = true;
				}
				// Any such stone reaching the board or stage is removed after a total of 0.5 s.
				if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage") {
					StartCoroutine(RemoveFaultStone(0));
				}
			}
		}
	}
	
	public virtual void Update() {
		// Once a take-out stone comes to rest, its local z decides the outcome: past 90.33 on the
		// runway or 38.50 otherwise it counts as taken out and is removed. Short of that, it
		// reverts to "InactiveStone".
		if (tag == "TakeOutAttempt" && rigidbody.IsSleeping()) {
			if (GLOBAL.RUNWAY == true) {
				if (!(transform.localPosition.z <= 90.33f)) {
					tag = "faultStone";
					GLOBAL.glossaryTakeOut++;
					takeOutStatus = true;
					StartCoroutine(RemoveFaultStone(0));
				}
			} else {
				if (!(transform.localPosition.z <= 38.50f)) {
					tag = "faultStone";
					GLOBAL.glossaryTakeOut++;
					takeOutStatus = true;
					StartCoroutine(RemoveFaultStone(0));
				}
			}
			if (tag == "TakeOutAttempt") {
				tag = "InactiveStone";
			}
		}
		if (tag == "InactiveStone" && audio.isPlaying) {
			audio.Stop();
		}
		// An active stone that passes the same z limit is scored as a fault; the tag change stops
		// this from firing again on later frames.
		if (tag == "ActiveStone") {
			if (GLOBAL.RUNWAY == true) {
				if (!(transform.localPosition.z <= 90.33f)) {
					tag = "faultStone";
					GamePlayRUNWAY runwayPlay = ((GamePlayRUNWAY)(GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY))));
					runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
					StartCoroutine(RemoveFaultStone(1));
				}
			} else {
				if (!(transform.localPosition.z <= 38.50f)) {
					tag = "faultStone";
					GAMEPLAY gamePlay = ((GAMEPLAY)(GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY))));
					gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
					StartCoroutine(RemoveFaultStone(1));
				}
			}
		}
	}
	
	public virtual void OnCollisionStay(UnityEngine.Collision collision) {
		if (collision.gameObject.name == "TrackOneCollider" || collision.gameObject.name == "groundCollider") {
			GLOBAL.sparks.audio.Stop();
			GLOBAL.sparks.particleEmitter.emit = false;
		}
		// While a faulted stone scrapes the stage, the shared sparks follow the first contact
		// point. With z speed 7.5, volume becomes 0.5 and pitch 1.0.
		if (collision.gameObject.tag == "stage" && tag == "faultStone" && collision.gameObject.name != "TrackOneCollider" && collision.gameObject.name != "groundCollider") {
			if (!GLOBAL.sparks.audio.isPlaying) {
				GLOBAL.sparks.audio.Play();
			}
			GLOBAL.sparks.audio.volume = rigidbody.velocity.z / 15;
			GLOBAL.sparks.audio.pitch = 0.5f + rigidbody.velocity.z / 15;
			UnityEngine.ContactPoint contact = collision.contacts[0];
			GLOBAL.sparks.transform.position = contact.point;
			// Particles show only above 4 on z or 3 on x or y; a positive component is required,
			// so motion in the negative direction alone emits nothing.
			if (rigidbody.velocity.z > 4 || rigidbody.velocity.x > 3 || rigidbody.velocity.y > 3) {
				GLOBAL.sparks.particleEmitter.emit = true;
			} else {
				GLOBAL.sparks.particleEmitter.emit = false;
			}
		}
		if (tag == "ActiveStone") {
			// The rolling sound follows forward speed: a z speed of 3 gives volume 0.5 and pitch
			// 1.3.
			audio.volume = rigidbody.velocity.z / 6;
			audio.pitch = 1 + rigidbody.velocity.z / 10;
		} else {
			audio.Stop();
		}
	}
	
	public virtual void OnCollisionExit(UnityEngine.Collision collision) {
		// Silences the rolling sound on any separation; the next OnCollisionStay sets the volume
		// again.
		audio.volume = 0;
	}
	
	/// <summary>
	/// Tags the stone as faulted at once so the Update and collision branches stop acting on it,
	/// then destroys it after param plus 0.5 s.
	/// </summary>
	public virtual IEnumerator RemoveFaultStone(float param) {
		tag = "faultStone";
		yield return new UnityEngine.WaitForSeconds(param);
		statusRemove = true;
		yield return new UnityEngine.WaitForSeconds(0.5f);
		GLOBAL.sparks.particleEmitter.emit = false;
		GLOBAL.sparks.audio.Stop();
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void PlayAudio(object param) {
		// Convert.ToSingle accepts boxed numbers or numeric strings; a non-numeric value throws
		// before the sound plays.
		hitSound.audio.volume = Convert.ToSingle(param);
		hitSound.audio.Play();
	}
}
