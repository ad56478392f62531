/*
 * Controls one thrown stone from launch to removal. Start sets a global throw force from device
 * checks and tints the handles and marker in the active team's colour. The collision callbacks and
 * Update then move the stone between the tags ActiveStone, InactiveStone, TakeOutAttempt and
 * faultStone, and other code reads those tags. A fault is scored by starting calcScore("fault") on
 * the GAMEPLAY or GamePlayRUNWAY component of GLOBAL.GAMEPLAY, chosen by GLOBAL.RUNWAY. The shared
 * GLOBAL.sparks emitter and its sound run while a faulted stone scrapes a stage and are switched
 * off when the stone is removed.
 */
using System.Collections;
using UnityEngine;
 
[System.Serializable]
public class BurningStone : MonoBehaviour
{
	/// <summary>
	/// Its AudioSource plays impact sounds, and its volume is set before each play.
	/// </summary>
	public GameObject hitSound;
	public GameObject crackedStone;
	public GameObject marker;
	public GameObject explodeSmoke;
	/// <summary>
	/// Low and high model pairs: SetLow shows the low granite and handle and hides the high ones.
	/// </summary>
	public GameObject LowGranitt;
	public GameObject HighGranitt;
	public GameObject LowHandle;
	public GameObject HighHandle;
	private bool statusRemove = false;
	private bool status2 = true;
	/// <summary>
	/// Set once this stone's take-out has been counted. The board-collision branch checks it before
	/// adding to GLOBAL.glossaryTakeOut, and Start resets it.
	/// </summary>
	private bool takeOutStatus = false;
	public virtual void Start()
	{
		// Extra size weight triples the device's base force: 1 becomes 3, 0.5 becomes 1.5 and 1.5
		// becomes 4.5.
		if (GLOBAL.deviceModel == "iPad")
		{
			GLOBAL.throwForce = 1f;
			if (GLOBAL.extraSizeWeight == true)
			{
				GLOBAL.throwForce = 3f;
			}
		}
		else
		{
			if (((GLOBAL.deviceGeneration == "iPhone4") || (GLOBAL.deviceGeneration == "iPodTouch4Gen")))
			{
				GLOBAL.throwForce = 0.50f;
				if (GLOBAL.extraSizeWeight == true)
				{
					GLOBAL.throwForce = 1.5f;
				}
			}
			else
			{
				GLOBAL.throwForce = 1.5f;
				if (GLOBAL.extraSizeWeight == true)
				{
					GLOBAL.throwForce = 4.5f;
				}
			}
		}
		takeOutStatus = false;
		// activeTeam is matched against T1 to T4 and AI; any other value leaves the three
		// materials as they were.
		if (GLOBAL.activeTeam == "T1")
		{
			LowHandle.renderer.material.color = GLOBAL.teamOneColor;
			HighHandle.renderer.material.color = GLOBAL.teamOneColor;
			marker.renderer.material.color = GLOBAL.teamOneColor;
		}
		if (GLOBAL.activeTeam == "T2")
		{
			LowHandle.renderer.material.color = GLOBAL.teamTwoColor;
			HighHandle.renderer.material.color = GLOBAL.teamTwoColor;
			marker.renderer.material.color = GLOBAL.teamTwoColor;
		}
		if (GLOBAL.activeTeam == "T3")
		{
			LowHandle.renderer.material.color = GLOBAL.teamThreeColor;
			HighHandle.renderer.material.color = GLOBAL.teamThreeColor;
			marker.renderer.material.color = GLOBAL.teamThreeColor;
		}
		if (GLOBAL.activeTeam == "T4")
		{
			LowHandle.renderer.material.color = GLOBAL.teamFourColor;
			HighHandle.renderer.material.color = GLOBAL.teamFourColor;
			marker.renderer.material.color = GLOBAL.teamFourColor;
		}
		if (GLOBAL.activeTeam == "AI")
		{
			LowHandle.renderer.material.color = GLOBAL.teamAIColor;
			HighHandle.renderer.material.color = GLOBAL.teamAIColor;
			marker.renderer.material.color = GLOBAL.teamAIColor;
		}
	}
	public virtual void SetLow()
	{
		LowGranitt.renderer.enabled = true;
		LowHandle.renderer.enabled = true;
		HighGranitt.renderer.enabled = false;
		HighHandle.renderer.enabled = false;
	}
	/// <summary>
	/// Repeats Start's tinting for the current team, then records that team on this object's
	/// StoneOwner, which the collision code compares with GLOBAL.activeTeam to find opponent
	/// stones.
	/// </summary>
	public virtual void loveChock()
	{
		if (GLOBAL.activeTeam == "T1")
		{
			LowHandle.renderer.material.color = GLOBAL.teamOneColor;
			HighHandle.renderer.material.color = GLOBAL.teamOneColor;
			marker.renderer.material.color = GLOBAL.teamOneColor;
		}
		if (GLOBAL.activeTeam == "T2")
		{
			LowHandle.renderer.material.color = GLOBAL.teamTwoColor;
			HighHandle.renderer.material.color = GLOBAL.teamTwoColor;
			marker.renderer.material.color = GLOBAL.teamTwoColor;
		}
		if (GLOBAL.activeTeam == "T3")
		{
			LowHandle.renderer.material.color = GLOBAL.teamThreeColor;
			HighHandle.renderer.material.color = GLOBAL.teamThreeColor;
			marker.renderer.material.color = GLOBAL.teamThreeColor;
		}
		if (GLOBAL.activeTeam == "T4")
		{
			LowHandle.renderer.material.color = GLOBAL.teamFourColor;
			HighHandle.renderer.material.color = GLOBAL.teamFourColor;
			marker.renderer.material.color = GLOBAL.teamFourColor;
		}
		if (GLOBAL.activeTeam == "AI")
		{
			LowHandle.renderer.material.color = GLOBAL.teamAIColor;
			HighHandle.renderer.material.color = GLOBAL.teamAIColor;
			marker.renderer.material.color = GLOBAL.teamAIColor;
		}
		StoneOwner stoneOwnerObj = null;
		// The StoneOwner component is looked up by its string name on this same object.
		stoneOwnerObj = (StoneOwner)GetComponent("StoneOwner");
		if (GLOBAL.activeTeam == "AI")
		{
			stoneOwnerObj.stoneOwnerTeam = "AI";
		}
		else
		{
			stoneOwnerObj.stoneOwnerTeam = GLOBAL.activeTeam;
		}
	}
	public virtual void OnCollisionEnter(Collision collision)
	{
		// Contact with anything but the track, rail guard, ground or hangar spawns smoke at the
		// other object's position and plays the hit sound at full volume.
		if (((((collision.gameObject.name != "TrackOneCollider") && (collision.gameObject.name != "railGuardCube")) && (collision.gameObject.name != "groundCollider")) && (collision.gameObject.name != "hangar")))
		{
			Instantiate(explodeSmoke, collision.gameObject.transform.position, this.transform.rotation);
			hitSound.audio.volume = 1f;
			hitSound.audio.Play();
		}
		if (tag == "ActiveStone")
		{
			if (collision.gameObject.name != "railGuardCube")
			{
				// A live stone replays the hit with volume scaled by impact speed: a relative
				// speed of 4 gives 0.5, and 8 or more reaches full volume.
				hitSound.audio.volume = collision.relativeVelocity.magnitude / 8f;
				hitSound.audio.Play();
			}
			// A non-kinematic inactive stone that is struck becomes a take-out attempt and is
			// published through GLOBAL.activeTakeOutStone and GLOBAL.didHitOpponentStone.
			if ((((collision.gameObject.tag == "InactiveStone") && collision.gameObject) && !collision.gameObject.rigidbody.isKinematic))
			{
				collision.gameObject.tag = "TakeOutAttempt";
				GLOBAL.activeTakeOutStone = collision.gameObject;
				GLOBAL.didHitOpponentStone = true;
			}
			// Hitting the metal board or any stage object faults the live stone. Slower hits score
			// the fault and leave removal to RemoveFaultStone after one second.
			if ((collision.gameObject.name == "MetalBoard" || (collision.gameObject.tag == "stage")))
			{
				tag = "faultStone";
				// Above a relative speed of 26 the stone also stores its velocity in the GLOBAL
				// exit fields, spawns the cracked stone and is destroyed at once.
				if (collision.relativeVelocity.magnitude > 26f)
				{

					GLOBAL.exitVelocityX = this.rigidbody.velocity.x;
					GLOBAL.exitVelocityY = this.rigidbody.velocity.y;
					GLOBAL.exitVelocityZ = this.rigidbody.velocity.z;

					Instantiate(crackedStone, this.transform.position, this.transform.rotation);
					if (GLOBAL.RUNWAY == false)
					{
						GAMEPLAY gamePlay;
						gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
						gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1f));
					}
					else
					{
						GamePlayRUNWAY runwayPlay;
						runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1f));
					}
					
					// Destroy follows straight away and ends the RemoveFaultStone coroutine before
					// it reaches its own spark cleanup, so the shared sparks are stopped here.
					GLOBAL.sparks.particleEmitter.emit = false;
					GLOBAL.sparks.audio.Stop();
					Destroy(gameObject);
				}
				else
				{
					if (GLOBAL.RUNWAY == false)
					{
						GAMEPLAY gamePlay;
						gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
						gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1f));
					}
					else
					{
						GamePlayRUNWAY runwayPlay;
						runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1f));
					}
				}
			}
		}
		// A resting or struck stone that hits a non-kinematic inactive stone owned by another team
		// than GLOBAL.activeTeam marks it as a take-out attempt too.
		if ((tag == "InactiveStone" || (tag == "TakeOutAttempt")))
		{
			StoneOwner stoneOwnerObj;
			if (((collision.gameObject.tag == "InactiveStone") && collision.gameObject))
			{
				stoneOwnerObj = (StoneOwner)collision.gameObject.GetComponent(typeof(StoneOwner));
				if (stoneOwnerObj.stoneOwnerTeam != GLOBAL.activeTeam && !collision.gameObject.rigidbody.isKinematic)
				{
					collision.gameObject.tag = "TakeOutAttempt";
				}
			}
			if (collision.gameObject.name == "MetalBoard" || (collision.gameObject.tag == "stage"))
			{
				// An attempt reaching the board or a stage counts one take-out and is removed at
				// once. An inactive stone there is removed without being counted.
				if (!takeOutStatus && tag == "TakeOutAttempt")
				{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut = GLOBAL.glossaryTakeOut + 1;
					takeOutStatus = true;
				}
				if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage")
				{
					StartCoroutine(RemoveFaultStone(0f));
				}
			}
		}
	}
	public virtual void Update()
	{
		// A resting take-out attempt past the back line counts as a take-out and is removed. The
		// threshold is 90.33 on the runway and 38.5 otherwise. One that stays is retagged
		// InactiveStone.
		if ((tag == "TakeOutAttempt" && rigidbody.IsSleeping()))
		{
			if (GLOBAL.RUNWAY == true)
			{
				if (transform.localPosition.z > 90.33f)
				{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut = GLOBAL.glossaryTakeOut + 1;
					takeOutStatus = true;
					StartCoroutine(RemoveFaultStone(0f));
				}
			}
			else
			{
				if (transform.localPosition.z > 38.5f)
				{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut = GLOBAL.glossaryTakeOut + 1;
					takeOutStatus = true;
					StartCoroutine(RemoveFaultStone(0f));
				}
			}
			if (tag == "TakeOutAttempt")
			{
				tag = "InactiveStone";
			}
		}
		// Resting stones keep no sliding sound.
		if ((tag == "InactiveStone" && audio.isPlaying))
		{
			audio.Stop();
		}
		// A live stone past the same line is a fault: it is scored and then removed after 1.5
		// seconds in total. Retagging it faultStone first keeps this branch from firing again on
		// the next frames.
		if (tag == "ActiveStone")
		{
			if (GLOBAL.RUNWAY == true)
			{
				if (transform.localPosition.z > 90.33f)
				{
					tag = "faultStone";
					GamePlayRUNWAY runwayPlay;
					runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
					runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
					StartCoroutine(RemoveFaultStone(1f));
				}
			}
			else
			{
				if (transform.localPosition.z > 38.5f)
				{
					tag = "faultStone";
					GAMEPLAY gamePlay;
					gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
					gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
					StartCoroutine(RemoveFaultStone(1f));
				}
			}
		}
	}
	public virtual void OnCollisionStay(Collision collision)
	{
		// Touching the track or ground silences the shared sparks.
		if ((collision.gameObject.name == "TrackOneCollider" || (collision.gameObject.name == "groundCollider")))
		{
			GLOBAL.sparks.audio.Stop();
			GLOBAL.sparks.particleEmitter.emit = false;
		}
		// A faulted stone grinding on a stage drives the sparks. Volume and pitch follow forward
		// speed, so a z velocity of 7.5 gives volume 0.5 and pitch 1.0. The sparks sit at the
		// first contact point and emit only while z speed exceeds 4 or x or y speed exceeds 3.
		if ((((collision.gameObject.tag == "stage" && tag == "faultStone") && (collision.gameObject.name != "TrackOneCollider")) && (collision.gameObject.name != "groundCollider")))
		{
			if (!GLOBAL.sparks.audio.isPlaying)
			{
				GLOBAL.sparks.audio.Play();
			}
			GLOBAL.sparks.audio.volume = rigidbody.velocity.z / 15f;
			GLOBAL.sparks.audio.pitch = 0.5f + rigidbody.velocity.z / 15f;
			var contact = collision.contacts[0];
			GLOBAL.sparks.transform.position = contact.point;
			if (rigidbody.velocity.z > 4f || (rigidbody.velocity.x > 3f || rigidbody.velocity.y > 3f))
			{
				GLOBAL.sparks.particleEmitter.emit = true;
			}
			else
			{
				GLOBAL.sparks.particleEmitter.emit = false;
			}
		}
		if (tag == "ActiveStone")
		{
			// The live stone's sliding sound follows forward speed: a z velocity of 6 gives volume
			// 1 and pitch 1.6. Any other tag stops it.
			audio.volume = rigidbody.velocity.z / 6f;
			audio.pitch = 1f + rigidbody.velocity.z / 10f;
		}
		else
		{
			audio.Stop();
		}
	}
	public virtual void OnCollisionExit(Collision collision)
	{
		// Leaving a surface mutes the sliding sound without stopping it; OnCollisionStay raises it
		// again on the next contact.
		audio.volume = 0f;
	}
	public virtual IEnumerator RemoveFaultStone(float param)
	{
		// Tagging first keeps Update and the collision code from treating the stone as live or as
		// an attempt during the wait. The total delay is param plus 0.5 seconds, so 1 gives 1.5.
		tag = "faultStone";
		yield return new WaitForSeconds(param);
		statusRemove = true;
		yield return new WaitForSeconds(0.5f);
		GLOBAL.sparks.particleEmitter.emit = false;
		GLOBAL.sparks.audio.Stop();
		Destroy(gameObject);
	}
	public virtual void PlayAudio(object param)
	{
		// param must hold a boxed float; unboxing any other type throws InvalidCastException.
		hitSound.audio.volume = (float)param;
		hitSound.audio.Play();
	}
	public virtual void Main()
	{
	}
}
