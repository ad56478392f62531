/*
 * Controls an explosive curling-style stone: device-based throw force, team colours and owner at
 * setup, fault and takeout rules from collisions and position, scraping sound and sparks, and a
 * timed fuse that blows the stone apart. Once tagged "ActiveStone", the stone becomes "faultStone"
 * if it hits the board or stage or passes the back line. Opponent stones it strikes become
 * "TakeOutAttempt", and each such stone is counted once it reaches the board, stage or back line.
 * ExplodeStone starts the fuse, OnGUI burns it down each frame, and the coroutine applies force
 * around the stone. Several objects and flags on GLOBAL are shared.
 */
using System;
using UnityEngine;

[Serializable]
public class ExplosiveStone : MonoBehaviour
{
	public GameObject hitSound;

	public GameObject fuseSound;

	public AudioClip explosionSound;

	public GameObject crackedStone;

	public GameObject explodeSmoke;

	public Texture2D fuseButton;

	public GameObject fuse;

	public GameObject fuseSparkle;

	public GameObject fuseSparkle2;

	/// <summary>
	/// Default blast reach and strength; ExplodeStone replaces them with 60 and 600 when
	/// GLOBAL.extraSizeWeight is set.
	/// </summary>
	public float radius = 5f;

	public float power = 10f;

	/// <summary>
	/// Set by ExplodeStone; it hides the fuse button and lets OnGUI burn the fuse.
	/// </summary>
	public bool explodeStatus;

	public GameObject LowGranitt;

	public GameObject HighGranitt;

	public GameObject LowHandle;

	public GameObject HighHandle;

	public GameObject marker;

	private bool statusRemove;

	private bool status2 = true;

	/// <summary>
	/// Ensures a takeout is only counted once by the collision path; Update sets it too but does
	/// not check it.
	/// </summary>
	private bool takeOutStatus;

	/// <summary>
	/// Frame number of the last fuse burn step, compared in OnGUI.
	/// </summary>
	private int fuseFrame;

	public virtual void Start()
	{
		// Extra size and weight triples the base force in each branch: 1 to 3 on iPad, 0.5 to 1.5
		// on the older devices, 1.5 to 4.5 otherwise.
		if (GLOBAL.deviceModel == "iPad")
		{
			GLOBAL.throwForce = 1f;
			if (GLOBAL.extraSizeWeight == true)
			{
				GLOBAL.throwForce = 3f;
			}
		}
		else if (GLOBAL.deviceGeneration == "iPhone4" || GLOBAL.deviceGeneration == "iPodTouch4Gen")
		{
			GLOBAL.throwForce = 0.5f;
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
		takeOutStatus = false;
		// The handles and marker take the active team's colour; an unknown team string leaves the
		// material colours unchanged.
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
		// Clears any explosion flag left from an earlier stone.
		GLOBAL.explosion = false;
	}

	/// <summary>
	/// Shows only the low granite and handle models and hides the high ones.
	/// </summary>
	public virtual void SetLow()
	{
		LowGranitt.renderer.enabled = true;
		LowHandle.renderer.enabled = true;
		HighGranitt.renderer.enabled = false;
		HighHandle.renderer.enabled = false;
	}

	/// <summary>
	/// Repeats Start's colouring and then records the active team as this stone's owner, so later
	/// collision checks treat it as that team's stone.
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
		StoneOwner stoneOwner = null;
		// The component is looked up by name; if it is missing, the assignments below throw.
		stoneOwner = ((StoneOwner)GetComponent("StoneOwner"));
		if (GLOBAL.activeTeam == "AI")
		{
			stoneOwner.stoneOwnerTeam = "AI";
		}
		else
		{
			stoneOwner.stoneOwnerTeam = GLOBAL.activeTeam;
		}
	}

	public virtual void OnGUI()
	{
		// Resets the marker's local rotation on every GUI call.
		marker.transform.localRotation = Quaternion.Euler(0, 0, 0);
		if (!explodeStatus && !GLOBAL.overLine && tag == "ActiveStone")
		{
			GLOBAL.StoneFunctionButton.texture = fuseButton;
			GLOBAL.StoneFunctionButton.enabled = true;
		}
		// OnGUI runs for several GUI events a frame; the fuse burns on the first of them only.
		if (explodeStatus == true && fuseFrame != Time.frameCount)
		{
			fuseFrame = Time.frameCount;
			if (fuse.transform.localScale.y > 0)
			{
				// The fuse shrinks by 0.22 scale units per second, so over ExplodeStone's 4 s wait
				// it loses about 0.88; the sparkles move down with it at 1/23 unit per second.
				float num = fuse.transform.localScale.y - 0.22f * Time.deltaTime;
				Vector3 vector = fuse.transform.localScale;
				vector.y = num;
				fuse.transform.localScale = vector;
				fuseSparkle.transform.Translate(Vector3.down * Time.deltaTime / 23);
				fuseSparkle2.transform.Translate(Vector3.down * Time.deltaTime / 23);
				fuseSparkle.particleEmitter.emit = true;
				fuseSparkle2.particleEmitter.emit = true;
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (tag == "ActiveStone")
		{
			// Impact loudness grows with relative speed: a hit at 4 units/s plays at volume 0.5.
			hitSound.audio.volume = collision.relativeVelocity.magnitude / 8;
			hitSound.audio.Play();
			if (collision.gameObject.tag == "InactiveStone" && (bool)collision.gameObject)
			{
				StoneOwner stoneOwner = (StoneOwner)collision.gameObject.GetComponent(typeof(StoneOwner));
				// Only a moving stone owned by another team becomes a takeout attempt and is
				// stored as GLOBAL.activeTakeOutStone.
				if (stoneOwner.stoneOwnerTeam != GLOBAL.activeTeam && !collision.gameObject.rigidbody.isKinematic)
				{
					collision.gameObject.tag = "TakeOutAttempt";
					GLOBAL.activeTakeOutStone = collision.gameObject;
					GLOBAL.didHitOpponentStone = true;
					print("TakeOutAttempt");
				}
			}
			if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage")
			{
				GLOBAL.StoneFunctionButton.enabled = false;
				tag = "faultStone";
				// A hard hit faster than 26 shatters the stone at once. Its exit velocity is
				// stored first, a cracked copy is spawned, and the fault is scored before the
				// object is destroyed.
				if (collision.relativeVelocity.magnitude > 26)
				{
					GLOBAL.exitVelocityX = rigidbody.velocity.x;
					GLOBAL.exitVelocityY = rigidbody.velocity.y;
					GLOBAL.exitVelocityZ = rigidbody.velocity.z;
					Instantiate(crackedStone, transform.position, transform.rotation);
					if (!GLOBAL.RUNWAY)
					{
						GAMEPLAY gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
						gamePlay.StartCoroutine_Auto(gamePlay.calcScore("fault"));
						StartCoroutine_Auto(RemoveFaultStone(1));
					}
					else
					{
						GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						runwayPlay.StartCoroutine_Auto(runwayPlay.calcScore("fault"));
						StartCoroutine_Auto(RemoveFaultStone(1));
					}
					GLOBAL.sparks.particleEmitter.emit = false;
					GLOBAL.sparks.audio.Stop();
					UnityEngine.Object.Destroy(gameObject);
				}
				else if (!GLOBAL.RUNWAY)
				{
					GAMEPLAY gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
					gamePlay.StartCoroutine_Auto(gamePlay.calcScore("fault"));
					StartCoroutine_Auto(RemoveFaultStone(1));
				}
				else
				{
					GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
					runwayPlay.StartCoroutine_Auto(runwayPlay.calcScore("fault"));
					StartCoroutine_Auto(RemoveFaultStone(1));
				}
			}
		}
		// The rest of the method concerns stones already at rest or knocked away; an active stone
		// that just faulted is now "faultStone" and leaves here.
		if (!(tag == "InactiveStone") && !(tag == "TakeOutAttempt"))
		{
			return;
		}
		if (collision.gameObject.tag == "InactiveStone" && (bool)collision.gameObject)
		{
			StoneOwner stoneOwner2 = (StoneOwner)collision.gameObject.GetComponent(typeof(StoneOwner));
			print(stoneOwner2.stoneOwnerTeam);
			print(GLOBAL.activeTeam);
			// Takeouts chain: a knocked stone that hits another opponent's moving stone marks it
			// as an attempt too.
			if (stoneOwner2.stoneOwnerTeam != GLOBAL.activeTeam && !collision.gameObject.rigidbody.isKinematic)
			{
				collision.gameObject.tag = "TakeOutAttempt";
				print("TakeOutAttempt");
			}
		}
		if (!(collision.gameObject.name == "MetalBoard") && !(collision.gameObject.tag == "stage"))
		{
			return;
		}
		// A knocked stone that reaches the board or stage is counted once as a takeout. It is then
		// removed without delay.
		if (!takeOutStatus && tag == "TakeOutAttempt")
		{
			tag = "faultStone";
			GLOBAL.glossaryTakeOut++;
			takeOutStatus = true;
		}
		if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage")
		{
			StartCoroutine_Auto(RemoveFaultStone(0));
		}
	}

	public virtual void Update()
	{
		// A knocked stone is judged only after its rigidbody sleeps. Past the back line, which is
		// z 90.33 on the runway and 38.5 otherwise, it counts as a takeout and is removed.
		if (tag == "TakeOutAttempt" && rigidbody.IsSleeping())
		{
			if (GLOBAL.RUNWAY == true)
			{
				if (transform.localPosition.z > 90.33f)
				{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut++;
					takeOutStatus = true;
					StartCoroutine_Auto(RemoveFaultStone(0));
				}
			}
			else if (transform.localPosition.z > 38.5f)
			{
				tag = "faultStone";
				GLOBAL.glossaryTakeOut++;
				takeOutStatus = true;
				StartCoroutine_Auto(RemoveFaultStone(0));
			}
			// A stone that stays inside the back line is an ordinary resting stone again.
			if (tag == "TakeOutAttempt")
			{
				tag = "InactiveStone";
			}
		}
		if (tag == "InactiveStone" && audio.isPlaying)
		{
			audio.Stop();
		}
		// An active stone that slides past the same back line is scored as a fault. It is removed
		// after 1 s.
		if (!(tag == "ActiveStone"))
		{
			return;
		}
		if (GLOBAL.RUNWAY == true)
		{
			if (transform.localPosition.z > 90.33f)
			{
				tag = "faultStone";
				GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
				runwayPlay.StartCoroutine_Auto(runwayPlay.calcScore("fault"));
				StartCoroutine_Auto(RemoveFaultStone(1));
			}
		}
		else if (transform.localPosition.z > 38.5f)
		{
			tag = "faultStone";
			GAMEPLAY gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
			gamePlay.StartCoroutine_Auto(gamePlay.calcScore("fault"));
			StartCoroutine_Auto(RemoveFaultStone(1));
		}
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		// Contact with the track or ground silences the shared sparks, which only sound for
		// scraping on other stage objects.
		if (collision.gameObject.name == "TrackOneCollider" || collision.gameObject.name == "groundCollider")
		{
			GLOBAL.sparks.audio.Stop();
			GLOBAL.sparks.particleEmitter.emit = false;
		}
		if (collision.gameObject.tag == "stage" && (tag == "faultStone") && collision.gameObject.name != "TrackOneCollider" && collision.gameObject.name != "groundCollider")
		{
			if (!GLOBAL.sparks.audio.isPlaying)
			{
				GLOBAL.sparks.audio.Play();
			}
			// Spark sound follows forward speed: at z velocity 7.5 the volume is 0.5 and the pitch
			// 1.0.
			GLOBAL.sparks.audio.volume = rigidbody.velocity.z / 15;
			GLOBAL.sparks.audio.pitch = 0.5f + rigidbody.velocity.z / 15;
			ContactPoint contactPoint = collision.contacts[0];
			GLOBAL.sparks.transform.position = contactPoint.point;
			// Particles emit only above 4 forward or 3 sideways or upward; slower scraping keeps
			// the sound but no sparks.
			if (rigidbody.velocity.z > 4 || rigidbody.velocity.x > 3 || rigidbody.velocity.y > 3)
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
			// Sliding sound for the moving stone: at z velocity 3 it plays at volume 0.5 and pitch
			// 1.3.
			audio.volume = rigidbody.velocity.z / 6;
			audio.pitch = 1 + rigidbody.velocity.z / 10;
		}
		else
		{
			audio.Stop();
		}
	}

	public virtual void OnCollisionExit(Collision collision)
	{
		// Silences the stone's own slide sound as soon as any contact ends.
		audio.volume = 0;
	}

	/// <summary>
	/// Tags the stone as faulted straight away so Update and the collision code stop scoring it.
	/// After param seconds plus 0.5 s, it stops the shared sparks, which would otherwise keep
	/// running, and destroys the stone.
	/// </summary>
	public virtual System.Collections.IEnumerator RemoveFaultStone(float param)
	{
		tag = "faultStone";
		yield return new WaitForSeconds(param);
		statusRemove = true;
		yield return new WaitForSeconds(0.5f);
		GLOBAL.sparks.particleEmitter.emit = false;
		GLOBAL.sparks.audio.Stop();
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// param holds the volume as a boxed number.
	/// </summary>
	public virtual void PlayAudio(object param)
	{
		// Convert.ToSingle accepts any boxed numeric type, and a null param gives volume 0.
		hitSound.audio.volume = System.Convert.ToSingle(param);
		hitSound.audio.Play();
	}

	/// <summary>
	/// Sets the explosion flags and plays the fuse sound after 0.1 s. After a further 4 s the blast
	/// happens, unless the stone has faulted by then.
	/// </summary>
	public virtual System.Collections.IEnumerator ExplodeStone()
	{
		GLOBAL.explosion = true;
		explodeStatus = true;
		yield return new WaitForSeconds(0.1f);
		fuseSound.audio.Play();
		if (GLOBAL.extraSizeWeight == true)
		{
			power = 600;
			radius = 60;
		}
		yield return new WaitForSeconds(4f);
		if (!(tag == "faultStone"))
		{
			Instantiate(explodeSmoke, transform.position, transform.rotation);
			fuseSparkle.particleEmitter.emit = false;
			fuseSparkle2.particleEmitter.emit = false;
			yield return new WaitForSeconds(0.4f);
			// Damage and vibration apply only while GLOBAL.overLine is false.
			if (!GLOBAL.overLine)
			{
				GLOBAL.playerDamage = true;
				iPhoneUtils.Vibrate();
			}
			GLOBAL.sparks.particleEmitter.emit = false;
			GLOBAL.sparks.audio.Stop();
			Instantiate(crackedStone, transform.position, transform.rotation);
			// Destroy takes effect at the end of the frame, so the rigidbody position can still be
			// read below.
			UnityEngine.Object.Destroy(gameObject);
			Vector3 explosionPos = rigidbody.transform.position;
			// Every collider within radius that has a rigidbody is pushed outward with an upward
			// modifier of 3, and kinematic stones are made non-kinematic.
			Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
			int i = 0;
			Collider[] array = colliders;
			for (int length = array.Length; i < length; i++)
			{
				if ((bool)array[i] && (bool)array[i].rigidbody)
				{
					array[i].rigidbody.AddExplosionForce(power, explosionPos, radius, 3f);
					array[i].rigidbody.isKinematic = false;
				}
			}
		}
	}
}
