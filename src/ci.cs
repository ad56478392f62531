/*
 * Controls a thrown stone and its copies, using the object's tag as its state: ActiveStone while
 * in play, InactiveStone at rest, TakeOutAttempt once hit by another team's moving stone, and
 * faultStone once out. Start sets a device-dependent throw force and team colours, and OnGUI
 * offers a one-time clone button. Collisions and Update decide when a stone leaves play, scoring a
 * fault through the gameplay component for the current mode or counting a takeout.
 * RemoveFaultStone deletes fault stones, and a hard exit impact spawns the cracked-stone prefab
 * instead.
 */
using UnityEngine;
using System.Collections;

public class ci : MonoBehaviour {

	public GameObject hitSound;
	/// <summary>
	/// Prefab spawned on a hard exit; it reads the GLOBAL exit velocity in its own Start.
	/// </summary>
	public GameObject crackedStone;
	public GameObject marker;
	public Texture2D cloneButton;
	/// <summary>
	/// Limits each stone to one clone: CloneStone sets it and OnGUI checks it before showing the
	/// button.
	/// </summary>
	public bool cloneStatus;
	public GameObject LowGranitt;
	public GameObject HighGranitt;
	bool statusRemove;
	public GameObject LowHandle;
	public GameObject HighHandle;
	bool status2=true;
	/// <summary>
	/// Keeps a takeout from being counted twice by the collision path and the border check in
	/// Update.
	/// </summary>
	bool takeOutStatus;
	
	// Use this for initialization
	//..................................................
	public void  Start (){
		
		// Throw force by device: iPad 1, iPhone4 or fourth-generation iPod 0.5, anything else 1.5,
		// each tripled when extraSizeWeight is on (1 to 3, 0.5 to 1.5, 1.5 to 4.5).
		if (GLOBAL.deviceModel=="iPad")
		{	
			GLOBAL.throwForce=1f;
			if (GLOBAL.extraSizeWeight==true) GLOBAL.throwForce=3f;	
		}
		else
		if (GLOBAL.deviceGeneration=="iPhone4" || GLOBAL.deviceGeneration=="iPodTouch4Gen") 
		{
			GLOBAL.throwForce=0.5f;
			if (GLOBAL.extraSizeWeight==true) GLOBAL.throwForce=1.5f;
			
		}
		else
		{
			GLOBAL.throwForce=1.5f;
			if (GLOBAL.extraSizeWeight==true) GLOBAL.throwForce=4.5f;
		}
		
		
		
		takeOutStatus=false;
		
		
		// Handles and marker take the active team's colour; a team string that matches none of
		// these leaves them unchanged.
		if (GLOBAL.activeTeam=="T1")
		{
			LowHandle.renderer.material.color=GLOBAL.teamOneColor;
			HighHandle.renderer.material.color=GLOBAL.teamOneColor;
			marker.renderer.material.color=GLOBAL.teamOneColor;
		}
		if (GLOBAL.activeTeam=="T2")
		{
			LowHandle.renderer.material.color=GLOBAL.teamTwoColor;
			HighHandle.renderer.material.color=GLOBAL.teamTwoColor;
			marker.renderer.material.color=GLOBAL.teamTwoColor;
		}		
		if (GLOBAL.activeTeam=="T3")
		{
			LowHandle.renderer.material.color=GLOBAL.teamThreeColor;
			HighHandle.renderer.material.color=GLOBAL.teamThreeColor;
			marker.renderer.material.color=GLOBAL.teamThreeColor;
		}
		if (GLOBAL.activeTeam=="T4")
		{
			LowHandle.renderer.material.color=GLOBAL.teamFourColor;
			HighHandle.renderer.material.color=GLOBAL.teamFourColor;
			marker.renderer.material.color=GLOBAL.teamFourColor;
		}
		if (GLOBAL.activeTeam=="AI")
		{
			LowHandle.renderer.material.color=GLOBAL.teamAIColor;
			HighHandle.renderer.material.color=GLOBAL.teamAIColor;
			marker.renderer.material.color=GLOBAL.teamAIColor;
		}
		cloneStatus=false;
	}
	
	
	
	//..................................................
	public void  SetLow ()
	{
		LowGranitt.renderer.enabled=true;
		LowHandle.renderer.enabled=true;
		HighGranitt.renderer.enabled=false;
		HighHandle.renderer.enabled=false;
	}
	
	public void OnGUI()
	{
		// Runs on every GUI event, so the marker's local rotation is reset continually; this
		// method only ever enables the button.
		marker.transform.localRotation=Quaternion.Euler(0,0,0);
		if (GLOBAL.activeStone && cloneStatus==false && GLOBAL.overLine==true  && this.tag=="ActiveStone")
			{
				 GLOBAL.StoneFunctionButton.texture=cloneButton;
				 GLOBAL.StoneFunctionButton.enabled=true;
			}

	}
	
	public void CloneStone()
	{
	
		cloneStatus=true;
		// The copy appears one unit along x, turned 40 degrees about y, and carries this stone's
		// velocity. It is tagged TakeOutAttempt, so it never gets the clone button and is judged
		// by the border check in Update once it sleeps.
		Vector3 pos = new Vector3(this.transform.position.x+1, this.transform.position.y, this.transform.position.z);
	    Quaternion quat = Quaternion.Euler(0, 40,0 );
		Transform clone;
		clone = Instantiate(this.transform,  pos, quat) as Transform;
		clone.tag="TakeOutAttempt";
		
		clone.rigidbody.velocity=this.transform.rigidbody.velocity;	
		
		
		
	}
	
	/// <summary>
	/// Recolours the handles and marker for the team now active and writes that team into this
	/// stone's StoneOwner. The collision code compares StoneOwner against GLOBAL.activeTeam to tell
	/// opponents' stones apart.
	/// </summary>
	public void loveChock()
	{
		if (GLOBAL.activeTeam=="T1")
		{
			LowHandle.renderer.material.color=GLOBAL.teamOneColor;
			HighHandle.renderer.material.color=GLOBAL.teamOneColor;
			marker.renderer.material.color=GLOBAL.teamOneColor;
		}
		if (GLOBAL.activeTeam=="T2")
		{
			LowHandle.renderer.material.color=GLOBAL.teamTwoColor;
			HighHandle.renderer.material.color=GLOBAL.teamTwoColor;
			marker.renderer.material.color=GLOBAL.teamTwoColor;
		}		
		if (GLOBAL.activeTeam=="T3")
		{
			LowHandle.renderer.material.color=GLOBAL.teamThreeColor;
			HighHandle.renderer.material.color=GLOBAL.teamThreeColor;
			marker.renderer.material.color=GLOBAL.teamThreeColor;
		}
		if (GLOBAL.activeTeam=="T4")
		{
			LowHandle.renderer.material.color=GLOBAL.teamFourColor;
			HighHandle.renderer.material.color=GLOBAL.teamFourColor;
			marker.renderer.material.color=GLOBAL.teamFourColor;
		}
		
		if (GLOBAL.activeTeam=="AI")
		{
			LowHandle.renderer.material.color=GLOBAL.teamAIColor;
			HighHandle.renderer.material.color=GLOBAL.teamAIColor;
			marker.renderer.material.color=GLOBAL.teamAIColor;
		}
	
		//.............assignment...................................
		StoneOwner stoneOwner=null;
		stoneOwner = (StoneOwner) GetComponent("StoneOwner");	
		
		if (GLOBAL.activeTeam=="AI") stoneOwner.stoneOwnerTeam="AI";	
		else
		stoneOwner.stoneOwnerTeam=GLOBAL.activeTeam;	
		
	}
	
	
	//..................hitting other objects.................................
	
	public void OnCollisionEnter(Collision collision)
	{
	
	if (this.tag=="ActiveStone")
		{
			
		
			// Louder for harder hits: relative speed divided by 8, so a speed of 4 gives 0.5 and 8
			// or more gives full volume.
			hitSound.audio.volume=collision.relativeVelocity.magnitude/8;
		
			hitSound.audio.Play();
			
			
			
			//................taking out...........................................
			if (collision.gameObject.tag=="InactiveStone"&& collision.gameObject)
			{
				StoneOwner stoneOwner=null;
				stoneOwner = (StoneOwner) collision.gameObject.GetComponent(typeof(StoneOwner));
				
				// Only another team's non-kinematic stone becomes a takeout candidate; it is
				// stored in GLOBAL together with a flag that an opponent was hit.
				if (stoneOwner.stoneOwnerTeam!=GLOBAL.activeTeam && collision.gameObject.rigidbody.isKinematic==false)
					{
						collision.gameObject.tag="TakeOutAttempt";
						GLOBAL.activeTakeOutStone=collision.gameObject;
						GLOBAL.didHitOpponentStone=true;
					}
			}
		
			
			
			//....................Exiting....................................
			if (collision.gameObject.name=="MetalBoard" || collision.gameObject.tag =="stage")
			{
				// Touching the metal board or anything tagged stage puts the stone out; the new
				// tag also makes the InactiveStone/TakeOutAttempt block below skip this collision.
				this.tag="faultStone";
			
				
				// Above 26 units of relative speed the stone shatters. Its velocity is copied to
				// GLOBAL before Instantiate because the cracked stone launches its pieces from
				// those values.
				if (collision.relativeVelocity.magnitude>26)
				{
					GLOBAL.exitVelocityX=this.rigidbody.velocity.x;
					GLOBAL.exitVelocityY=this.rigidbody.velocity.y;
					GLOBAL.exitVelocityZ=this.rigidbody.velocity.z;
					
					
					
					Instantiate(crackedStone,this.transform.position,this.transform.rotation);
					
					if (GLOBAL.RUNWAY==false) 
					{
						GAMEPLAY GAMEPLAY=(GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
						
						GAMEPLAY.StartCoroutine(GAMEPLAY.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
					}
					else
					{
						GamePlayRUNWAY GAMEPLAYRUNWAY=(GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						
						GAMEPLAYRUNWAY.StartCoroutine(GAMEPLAYRUNWAY.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
					}
					//............turning off magic effects....................
					GLOBAL.sparks.particleEmitter.emit=false;
					GLOBAL.sparks.audio.Stop();
					// Removed at the end of this frame, leaving only the cracked pieces.
					Destroy(this.gameObject);
				}
				else
				{		
					// A softer exit scores the same fault but leaves the stone in place for 1.5
					// seconds through RemoveFaultStone.
					if (GLOBAL.RUNWAY==false) 
					{
						GAMEPLAY GAMEPLAY=(GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
						GAMEPLAY.StartCoroutine(GAMEPLAY.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
					}
					else
					{
						GamePlayRUNWAY GAMEPLAYRUNWAY=(GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						GAMEPLAYRUNWAY.StartCoroutine(GAMEPLAYRUNWAY.calcScore("fault"));						
						StartCoroutine(RemoveFaultStone(1));
					}
				
				
				}
			}
	}
	//...............................................................................
	
	if (this.tag=="InactiveStone" || this.tag=="TakeOutAttempt")
		{
		// A stone already knocked loose passes the takeout on: hitting another team's free
		// inactive stone marks that one too.
		if (collision.gameObject.tag=="InactiveStone"&& collision.gameObject)
			{
			StoneOwner stoneOwner=null;
			stoneOwner = (StoneOwner) collision.gameObject.GetComponent(typeof(StoneOwner));
			
			if (stoneOwner.stoneOwnerTeam!=GLOBAL.activeTeam && collision.gameObject.rigidbody.isKinematic ==false) 
				collision.gameObject.tag="TakeOutAttempt";
				
			} 
		
		
		//.....................taking out OpponentStone into fault stone...............
			if (collision.gameObject.name=="MetalBoard" || collision.gameObject.tag =="stage")
				{
					
					// The first time a takeout candidate reaches the board or stage, it is counted
					// in GLOBAL.glossaryTakeOut; takeOutStatus stops a second count.
					if (takeOutStatus==false && this.tag=="TakeOutAttempt")
					{
						takeOutStatus=true;
						this.tag="faultStone";
						GLOBAL.glossaryTakeOut++;
					} 
				
					// Any stone in this block that touches the board or stage is removed after
					// half a second (zero wait plus 0.5).
					if  (collision.gameObject.name=="MetalBoard" || collision.gameObject.tag =="stage")
					StartCoroutine(RemoveFaultStone(0));
					
				}
		
		}
			
		
	}
	
	
	//.......................................................................
	public void Update()
	{
		// Runway mode uses the 90.33 z border and normal
		// mode uses 38.5.
		//....................Exiting....................................
		if (this.tag=="TakeOutAttempt" && this.rigidbody.IsSleeping())
			{
			//.......checking bow division borders.................
				if (GLOBAL.RUNWAY==true)
				{
					// Judged only once the body sleeps, so a stone still sliding over the line is
					// not counted until it stops. Past the line, it is counted as a takeout and
					// removed after half a second.
					if (this.transform.localPosition.z>=90.33f)
					{
						this.tag="faultStone";
						GLOBAL.glossaryTakeOut++;
						takeOutStatus=true;
						
						StartCoroutine(RemoveFaultStone(0));
					}
				}
				else
				if (this.transform.localPosition.z>=38.5f)
					{
					this.tag="faultStone";
					GLOBAL.glossaryTakeOut++;
					takeOutStatus=true;
					
					StartCoroutine(RemoveFaultStone(0));
					}
				
				
				// A stone that stays inside the border is retagged InactiveStone.
				if (this.tag=="TakeOutAttempt") this.tag="InactiveStone";
			}
		
		//............stopping sound of rolling stones..........
		
		if (this.tag=="InactiveStone" && this.audio.isPlaying) this.audio.Stop();
		
		
	//.......checking bow division borders.................
	if (this.tag=="ActiveStone")
	{
		// An active stone is faulted the moment it crosses the line, without waiting for it to
		// stop; retagging first keeps the next frame from scoring it again.
		if (GLOBAL.RUNWAY==true)
		{
			if (this.transform.localPosition.z>=90.33f)
			{
				this.tag="faultStone";
				GamePlayRUNWAY GAMEPLAYRUNWAY=(GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
				GAMEPLAYRUNWAY.StartCoroutine(GAMEPLAYRUNWAY.calcScore("fault"));
				
				StartCoroutine(RemoveFaultStone(1));
			}
		}
		else
		if (this.transform.localPosition.z>=38.5f)
		{
			this.tag="faultStone";
			GAMEPLAY GAMEPLAY=(GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
			
			GAMEPLAY.StartCoroutine(GAMEPLAY.calcScore("fault"));
			StartCoroutine(RemoveFaultStone(1));
		}
	}
		
	}
	
	
	
	
	
	//......................................................................................
	
	
	public void OnCollisionStay(Collision collision)
	{
		
		
		// Resting on the track or ground silences and stops the sparks.
		if (collision.gameObject.name=="TrackOneCollider" || collision.gameObject.name=="groundCollider") 
		{
			GLOBAL.sparks.audio.Stop();
			GLOBAL.sparks.particleEmitter.emit=false;
		}
		//.................ice friction sound.............................
		
		if (collision.gameObject.tag=="stage" && this.tag=="faultStone" && collision.gameObject.name!="TrackOneCollider" && collision.gameObject.name!="groundCollider")
		{
			if (GLOBAL.sparks.audio.isPlaying==false) GLOBAL.sparks.audio.Play();
			
			
			// Sound follows forward speed: a velocity.z of 7.5 gives volume 0.5 and pitch 1.0.
			GLOBAL.sparks.audio.volume=this.rigidbody.velocity.z/15;
			GLOBAL.sparks.audio.pitch=0.5f+this.rigidbody.velocity.z/15;
			
			// The sparks move to the first contact point and emit only while the stone moves fast
			// enough along positive z, x or y.
			ContactPoint contact = collision.contacts[0];
			GLOBAL.sparks.transform.position=contact.point;
			
			if (this.rigidbody.velocity.z>4 || this.rigidbody.velocity.x>3 || this.rigidbody.velocity.y>3) GLOBAL.sparks.particleEmitter.emit=true;
			else GLOBAL.sparks.particleEmitter.emit=false;
			
			
			
		}
	
	
	
	//...................rolling sound..................................
	if (this.tag=="ActiveStone") 
	{
		
		// Rolling sound for the active stone: a velocity.z of 3 gives volume 0.5 and pitch 1.3;
		// every other tag silences it.
		this.audio.volume=this.rigidbody.velocity.z/6;
		this.audio.pitch=1+this.rigidbody.velocity.z/10;
		
	}
	else this.audio.Stop();
	
	}
			
	
	//...........stop sound............................
	
	public void OnCollisionExit(Collision collision)
	{
		// Muted on losing contact; OnCollisionStay sets the volume again for an active stone when
		// contact resumes.
		this.audio.volume=0;
	}
	//.....................remove fault stone.........................
	
	public IEnumerator RemoveFaultStone(float param)
	{
		// Retags at once so other checks treat the stone as out, then waits param plus 0.5 seconds
		// (1 gives 1.5 seconds) before stopping the sparks and destroying the stone.
		this.tag="faultStone";
		yield return new WaitForSeconds(param);
		statusRemove=true;	
		yield return new WaitForSeconds(0.5f);
		GLOBAL.sparks.particleEmitter.emit=false;
		GLOBAL.sparks.audio.Stop();
		Destroy(this.gameObject);
	}
	
	public void PlayAudio(object param)
	{
		// Convert.ToSingle accepts a number or a numeric string, and a null gives volume 0.
		hitSound.audio.volume=System.Convert.ToSingle(param);
		hitSound.audio.Play();
	}
}
