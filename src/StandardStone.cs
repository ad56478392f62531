/*
 * Drives one stone through its life: Start sets the shared throw force for the device and tints
 * the handles and marker in the active team's colour, and the collision handlers and Update then
 * move the stone between the tags "ActiveStone", "InactiveStone", "TakeOutAttempt" and
 * "faultStone". The tag is the state every handler reads, so a tag set early in a handler changes
 * which later branch of the same call runs. A fault starts calcScore("fault") on the GAMEPLAY or
 * GamePlayRUNWAY component, chosen by GLOBAL.RUNWAY, and then RemoveFaultStone destroys the stone
 * after a delay. Sparks and their sound live on the shared GLOBAL.sparks object, which each stone
 * drives and stops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StandardStone : MonoBehaviour
{
	//stone geometry and color
	public GameObject hitSound;
	public GameObject crackedStone;
	public GameObject marker;
	public GameObject LowGranitt;
	public GameObject HighGranitt;
	public GameObject LowHandle;
	public GameObject HighHandle;

	//checking variables used in routine "RemoveFaultStone", eg. removing faulty stones or those which leave the stage
	bool statusRemove;

	//checking variable used to decide if the collision between stones is to be analyzed or not
	bool status2 = true;

	//For Take Out Handling in AAR
	bool takeOutStatus;

	// Set stone properties
	public virtual void Start ()
	{
		// Writes a global, so the stone whose Start runs last decides the force; extraSizeWeight
		// triples each base value (1 to 3, 0.5 to 1.5, 1.5 to 4.5).
		if (GLOBAL.deviceModel==("iPad"))
		{
			GLOBAL.throwForce = 1;	
			if (GLOBAL.extraSizeWeight==true)
			GLOBAL.throwForce = 3;	
		}
		else if ((GLOBAL.deviceGeneration==("iPhone4")) || (GLOBAL.deviceGeneration==("iPodTouch4Gen")))
		{
			GLOBAL.throwForce = 0.5f;
			if (GLOBAL.extraSizeWeight==true)
			GLOBAL.throwForce = 1.5f;
		}
		else
		{
			GLOBAL.throwForce = 1.5f;
			if (GLOBAL.extraSizeWeight==true)
			GLOBAL.throwForce = 4.5f;
		}
		
		takeOutStatus = false;
		// At most one of these independent checks can match; for any other activeTeam value the
		// handles and marker keep their prefab colours.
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
	
	// set state low in AAR mode only
	public virtual  void SetLow()
	{
		// Only renderers are toggled, so the low and high variants differ in looks here and not in
		// collision.
		LowGranitt.renderer.enabled = true;
		LowHandle.renderer.enabled = true;
		
		HighGranitt.renderer.enabled = false;
		HighHandle.renderer.enabled = false;
	}

	// Special for Valantine's ... 
	public virtual  void loveChock()
	{
		// Repeats the colouring from Start for the current team, then stamps that team as the
		// owner so later hits are judged against it.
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


		// Requires a StoneOwner component on the same object, since its field is written right
		// after.
		StoneOwner stoneOwn = null;
		stoneOwn = GetComponent("StoneOwner") as StoneOwner;
		
		if (GLOBAL.activeTeam=="AI")
			stoneOwn.stoneOwnerTeam = "AI";
		else
			stoneOwn.stoneOwnerTeam = GLOBAL.activeTeam;
	}
	
	// Collision Detection 
	public virtual  void OnCollisionEnter(Collision collision)
	{	
		// for stones leaving the stage at the other end,
		// faultStones of teams playing earlyer , are hitting the active stone,
		// decreasing their points
		// this fault will be ignored in function calcScore
			
		if (tag == "ActiveStone")
		{	
				
			// Handling Burning Stones
			if (collision.gameObject.name.IndexOf("Burning") == 0)
			{
				// IndexOf == 0 means the other object's name starts with "Burning"; such a hit is
				// a fault removed with no delay, and the return skips the hit sound and every
				// later check in this call.
				if (GLOBAL.RUNWAY==false)
				{
					// The coroutine is started on the gameplay component, so scoring keeps running
					// after this stone is destroyed.
					GAMEPLAY gamePlay = (GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
					gamePlay.StartCoroutine( gamePlay.calcScore( "fault" ) );
					StartCoroutine(RemoveFaultStone (0));
				}
				else
				{
					GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
					runwayPlay.StartCoroutine( runwayPlay.calcScore( "fault" ) );	
					StartCoroutine(RemoveFaultStone (0));
				}
				return;
			}

			// Volume grows with impact speed, e.g. a relative speed of 4 gives 0.5; AudioSource
			// clamps values above 1.
			hitSound.audio.volume = collision.relativeVelocity.magnitude/8;			
			hitSound.audio.Play();
			
			// Detection of AAR Mode 
			if (collision.gameObject.tag == "InactiveStone")
			if (collision.gameObject)
			{
				// A hit on another team's non-kinematic stone marks it as a take-out attempt and
				// records it globally; stones of the active team and kinematic stones are left
				// alone.
				StoneOwner stoneOwn = (StoneOwner) collision.gameObject.GetComponent(typeof(StoneOwner));

				if (stoneOwn.stoneOwnerTeam!= GLOBAL.activeTeam)
				if (!collision.gameObject.rigidbody.isKinematic)
				{
					collision.gameObject.tag = "TakeOutAttempt";
					GLOBAL.activeTakeOutStone = collision.gameObject as GameObject;
					GLOBAL.didHitOpponentStone = true;
				}
			}
			
			// if active stone leaves the stage at the other end,
			// remove the stone, but store its velocity coordinates
			// create a copy of the stone with initial speed
			if (collision.gameObject.name=="MetalBoard" || (collision.gameObject.tag == "stage")) 
			{
				// Retagging here means the inactive-stone branch further down no longer applies to
				// this stone in the same call.
				tag = "faultStone";
				// Above a relative speed of 26 the exit velocity is stored, a crackedStone copy is
				// spawned at the same pose and this stone is destroyed at once.
				if (collision.relativeVelocity.magnitude > 26)
				{
					GLOBAL.exitVelocityX = rigidbody.velocity.x;
					GLOBAL.exitVelocityY = rigidbody.velocity.y;
					GLOBAL.exitVelocityZ = rigidbody.velocity.z;

					Instantiate(crackedStone,transform.position, transform.rotation);
					if (GLOBAL.RUNWAY==false)
					{
						GAMEPLAY gamePlay = (GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
						gamePlay.StartCoroutine( gamePlay.calcScore( "fault" ) );
						StartCoroutine(RemoveFaultStone (1));
					}
					else
					{
						GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						runwayPlay.StartCoroutine( runwayPlay.calcScore( "fault" ) );
						StartCoroutine(RemoveFaultStone (1));
					}

					// stop sparks
					GLOBAL.sparks.particleEmitter.emit = false;
					GLOBAL.sparks.audio.Stop();

					// Destroy takes effect at the end of the frame and ends the RemoveFaultStone
					// coroutine with the object, so the one-second delay only matters in the
					// slower branch.
					Destroy(gameObject);
				}
				else
				{
					// A slow contact leaves the stone in place for 1 s plus 0.5 s before
					// RemoveFaultStone destroys it.
					if (GLOBAL.RUNWAY==false)
					{
						GAMEPLAY gamePlay = (GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
						gamePlay.StartCoroutine( gamePlay.calcScore( "fault" ) );	
						StartCoroutine(RemoveFaultStone (1));
					}
					else
					{
						GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						runwayPlay.StartCoroutine( runwayPlay.calcScore( "fault" ) );
						StartCoroutine(RemoveFaultStone (1));
					}
				}
			}
			
		}
		
		// The else below binds to the inner Burning check, so it runs only for InactiveStone or
		// TakeOutAttempt stones that did not hit a Burning object; an ActiveStone skips both.
		if ((tag == "InactiveStone") || (tag == "TakeOutAttempt"))
		if (collision.gameObject.name.IndexOf("Burning") == 0)
		{
			if (GLOBAL.RUNWAY==false)
			{
				GAMEPLAY gamePlay = (GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
				gamePlay.StartCoroutine( gamePlay.calcScore( "fault" ) );
				StartCoroutine(RemoveFaultStone (0));
			}
			else
			{
				GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
				runwayPlay.StartCoroutine( runwayPlay.calcScore( "fault" ) );
				StartCoroutine(RemoveFaultStone (0));
			}



		}
		else
		{
			// Detection of AAR Mode 
			if (collision.gameObject.tag == "InactiveStone")
			if (collision.gameObject)
			{
				// Lets a struck stone pass the take-out mark on to an opponent stone it hits in
				// turn, without touching the global take-out fields.
				StoneOwner stoneOwn2 = (StoneOwner) collision.gameObject.GetComponent(typeof(StoneOwner));
	
				if (stoneOwn2.stoneOwnerTeam!= GLOBAL.activeTeam)
				if (!collision.gameObject.rigidbody.isKinematic)
				{
					collision.gameObject.tag = "TakeOutAttempt";
				}
			}
			
			if (collision.gameObject.name=="MetalBoard" || (collision.gameObject.tag == "stage")) 
			{

				// takeOutStatus makes the first board or stage contact count one take-out, so
				// later contacts and Update do not add it again.
				if ((takeOutStatus ==false)& (tag == "TakeOutAttempt"))
				{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut ++;
					takeOutStatus = true;
				}
				if (collision.gameObject.name=="MetalBoard" || (collision.gameObject.tag == "stage")){
				StartCoroutine(RemoveFaultStone (0));}
			}	
		}
	}
	
	// Remove Take Out Stone if not leaving the stage at the other end
	public virtual  void Update()
	{
		// The take-out is resolved only once physics puts the stone to sleep; a stone that stays
		// is then reset to InactiveStone.
		if (((tag == "TakeOutAttempt")& (rigidbody.IsSleeping()))) 
		{
			// A stone that comes to rest past the far line counts as taken out; the line is z
			// 90.33 on the runway and z 38.5 otherwise.
			if (GLOBAL.RUNWAY == true)
			{
				if (transform.localPosition.z > 90.33f)
				{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut ++;
					takeOutStatus = true;
					StartCoroutine(RemoveFaultStone (0));
				}
			}
			else
			if (transform.localPosition.z > 38.5f)
			{
				tag = "faultStone";
				GLOBAL.glossaryTakeOut ++;
				takeOutStatus = true;
				StartCoroutine(RemoveFaultStone (0));
			}
			// A stone just turned into faultStone above is skipped, so only stones resting short
			// of the line return to InactiveStone.
			if (tag == "TakeOutAttempt")
				tag = "InactiveStone";
		}
		
		// Avoid stone sounds playing
		if ((tag == "InactiveStone") && (audio.isPlaying))
			audio.Stop();

		// To have correct effect in SNOW, faulty stones should 
		// leave the head not the right end
		if (tag == "ActiveStone")
		if (GLOBAL.RUNWAY==true)
		{
			// Switching to faultStone at once stops this check from scoring the same crossing
			// again on the next frames.
			if (transform.localPosition.z > 90.33f)
			{
				tag = "faultStone";
				GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
				runwayPlay.StartCoroutine( runwayPlay.calcScore( "fault" ) );
				StartCoroutine(RemoveFaultStone (1));
			}
		}
		else
		if (transform.localPosition.z > 38.5f)
		{
			tag = "faultStone";
			GAMEPLAY gamePlay = (GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
			gamePlay.StartCoroutine( gamePlay.calcScore( "fault" ) );
			StartCoroutine(RemoveFaultStone (1));
		}
	}

	// Sounds
	public virtual  void OnCollisionStay (Collision collision)
	{
		// Touching the track or ground colliders switches the shared sparks off.
		if ((collision.gameObject.name=="TrackOneCollider") || (collision.gameObject.name=="groundCollider"))
		{
			GLOBAL.sparks.audio.Stop();
			GLOBAL.sparks.particleEmitter.emit = false;
		}
		// start sparks if faulty stone is on ground/stage
		if ((collision.gameObject.tag == "stage") && (tag == "faultStone") )
		if ((collision.gameObject.name!="TrackOneCollider") && (collision.gameObject.name!="groundCollider"))
		{
			// Sparks scale with forward speed: at z velocity 7.5 the volume is 0.5 and the pitch
			// 1.0.
			if (GLOBAL.sparks.audio.isPlaying == false)
			GLOBAL.sparks.audio.Play();
			GLOBAL.sparks.audio.volume = rigidbody.velocity.z/15;	
			GLOBAL.sparks.audio.pitch = 0.5f+rigidbody.velocity.z/15;						
			// The sparks object moves to the first contact point of this collision.
			ContactPoint contact = collision.contacts[0];

			GLOBAL.sparks.transform.position = (Vector3) contact.point;
			
			// Only positive velocity components count, so a stone moving at z -6 makes no sparks.
			if (rigidbody.velocity.z>4||rigidbody.velocity.x>3||rigidbody.velocity.y>3)
				GLOBAL.sparks.particleEmitter.emit = true;
			else
				GLOBAL.sparks.particleEmitter.emit = false;
		}
        if (tag == "ActiveStone")
        {
            // The sliding sound follows forward speed, e.g. z velocity 3 gives volume 0.5 and
            // pitch 1.3; stones with any other tag are silenced.
            audio.volume = rigidbody.velocity.z / 6;
            audio.pitch = 1 + (rigidbody.velocity.z / 10);
        }
        else audio.Stop();
	}

	// Stop Sounds
	public virtual  void OnCollisionExit (Collision collision)
	{
		// Mutes without stopping, so the clip keeps its place while the stone is off contact.
		audio.volume=0;
	}
		
	// Delete Stone Vehicle
	public virtual  IEnumerator RemoveFaultStone (float param)
	{
		// Retagging first takes the stone out of every ActiveStone and TakeOutAttempt branch while
		// it waits; total delay is param plus 0.5 s, e.g. 1 gives 1.5 s.
		tag = "faultStone";
		yield return new WaitForSeconds(param);
		statusRemove = true;
		yield return new WaitForSeconds(0.5f);

		// Stops the shared sparks before the stone goes, so its last effects do not stay on.
		GLOBAL.sparks.particleEmitter.emit = false;
		GLOBAL.sparks.audio.Stop();
		
		Destroy(gameObject);
	}
	
	// News
	public virtual  void PlayAudio (object param)
	{
		// Takes any value System.Convert can turn into a float and uses it directly as the hit
		// volume.
		hitSound.audio.volume = System.Convert.ToSingle( param );
		hitSound.audio.Play();
	}

	public virtual void Main(){}
}
