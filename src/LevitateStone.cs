/*
 * Drives one stone through hovering, landing and collision play, using its tag string
 * ("ActiveStone", "InactiveStone", "TakeOutAttempt", "faultStone") and GLOBAL flags as the shared
 * state between callbacks. Start sets the throw force for the device and turns hovering on. While
 * GLOBAL.elevation holds, OnGUI keeps the active stone floating without gravity. Once it ends,
 * LandStone hands the stone back to physics. Collisions and Update then mark struck opponent
 * stones as take-out attempts, score faults through the game controller chosen by GLOBAL.RUNWAY,
 * and remove stones through RemoveFaultStone.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 

public class LevitateStone  : MonoBehaviour
	{
	public Texture2D landButton;
	public GameObject hitSound;
	public GameObject crackedStone;
	public GameObject LowGranitt;
	public GameObject HighGranitt;
	public GameObject LowHandle;
	public GameObject HighHandle;
	public GameObject elevationMotor;
	public GameObject marker;
	private bool statusRemove= false;
	/// <summary>
	/// Lets OnGUI call LandStone only once, the first time hovering does not apply to this stone.
	/// </summary>
	private bool status = true;
	private bool status2 = true;
	/// <summary>
	/// Set once a take-out has been counted; the board/stage check in OnCollisionEnter tests it so
	/// that path counts a stone at most once.
	/// </summary>
	private bool takeOutStatus;
	private int guiFrame;
	/// <summary>
	/// Device picks the base throw force: iPad 1, iPhone4 or iPodTouch4Gen 0.5, anything else 1.5.
	/// GLOBAL.extraSizeWeight triples it, so an iPad with it gets 3. Leaving elevation true makes
	/// OnGUI start hovering.
	/// </summary>
	public void Start ()
		{
		if (GLOBAL.deviceModel == "iPad") 
			{
			GLOBAL.throwForce = 1f;
			if (GLOBAL.extraSizeWeight == true)
				GLOBAL.throwForce = 3f;

			} 
		else if (GLOBAL.deviceGeneration == "iPhone4" || GLOBAL.deviceGeneration == "iPodTouch4Gen") 
			{
			GLOBAL.throwForce = 0.5f;
			if (GLOBAL.extraSizeWeight == true)
				GLOBAL.throwForce = 1.5f;
			} 
		else 
			{
			GLOBAL.throwForce = 1.5f;
			if (GLOBAL.extraSizeWeight == true)
				GLOBAL.throwForce = 4.5f;

			}
		takeOutStatus = false;
		// An activeTeam matching none of these strings leaves the handle and marker colors as they
		// are.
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

		GLOBAL.explosion = false;
		GLOBAL.elevation = true;
		}
	/// <summary>
	/// Shows only the low granite and low handle and hides the high pair.
	/// </summary>
	public void SetLow () 
		{
		LowGranitt.renderer.enabled = true;
		LowHandle.renderer.enabled = true;
		HighGranitt.renderer.enabled = false;
		HighHandle.renderer.enabled = false;
		}
	/// <summary>
	/// Repaints the handles and marker for the current team, then records that team as the owner.
	/// Both branches store GLOBAL.activeTeam. The object must carry a StoneOwner component.
	/// </summary>
	public void loveChock()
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

		stoneOwner = (StoneOwner)GetComponent ("StoneOwner");
		
		if (GLOBAL.activeTeam == "AI") stoneOwner.stoneOwnerTeam = "AI";
		else stoneOwner.stoneOwnerTeam = GLOBAL.activeTeam;

		}

	public void OnGUI ()
		{		
		// OnGUI runs for several GUI events a frame; the stone is turned and pushed on the first
		// of them only.
		if (guiFrame == Time.frameCount) return;
		guiFrame = Time.frameCount;
		if (GLOBAL.overLine == true && this.tag == "ActiveStone" && GLOBAL.elevation == true)
			{
			GLOBAL.StoneFunctionButton.texture = landButton;
			GLOBAL.StoneFunctionButton.enabled= true;
			}
			// Hover: the motor spins at 750 degrees per second, and a small push per frame keeps
			// the local height inside the 0.9 to 1.3 band. Because of the frame guard above, the
			// push comes once per frame and not once per physics step.
			if (GLOBAL.elevation == true && this.tag == "ActiveStone")
			{
			elevationMotor.transform.Rotate(Vector3.up * (Time.deltaTime * 750));
			rigidbody.useGravity = false;
			if (!(this.transform.localPosition.y >= 0.9f)) rigidbody.AddForce(Vector3.up * 0.02f);
			if (!(this.transform.localPosition.y <= 1.3f)) rigidbody.AddForce(Vector3.down * 0.02f);
			} 
		else 
			{
			// Runs when hovering has ended or this stone is not the active one.
			if(status ==true)
				{
				LandStone();
				status= false;
				}
			}	
		// After landing past the line, a stone whose local height is above 0.4 but below 0.5 gets
		// an upward push of 1.5.
		if (!GLOBAL.elevation && this.tag == "ActiveStone" && GLOBAL.overLine == true) 
			{

			if (!(this.transform.localPosition.y <= 0.4f)) 
				{	
				if (!(this.transform.localPosition.y >= 0.5f)) 
					{
					rigidbody.AddForce(Vector3.up * 1.5f); 
					}
				}
				
			}		
		}
	/// <summary>
	/// Ends hovering for the whole game through the GLOBAL flag, gives the stone gravity and free
	/// rotation, then hides and silences the motor.
	/// </summary>
	public void LandStone () 
		{
		GLOBAL.elevation = false;
		rigidbody.useGravity = true;   
		rigidbody.freezeRotation = false;    
		elevationMotor.renderer.enabled=false; 
		elevationMotor.audio.Stop();
		}

	public void OnCollisionEnter (Collision collision) 
		{
		if(tag == "ActiveStone")
			{
			// Impact volume scales with relative speed, so a 4 unit per second hit plays at 0.5.
			hitSound.audio.volume = collision.relativeVelocity.magnitude/8;
			hitSound.audio.Play();
			if (collision.gameObject.tag == "InactiveStone" && (bool)collision.gameObject)
				{
				StoneOwner stone = null; 
				stone = (StoneOwner)collision.gameObject.GetComponent(typeof(StoneOwner));
			
				// Only a non-kinematic stone of another team becomes a take-out attempt. It is
				// also kept as GLOBAL.activeTakeOutStone.
				if (stone.stoneOwnerTeam != GLOBAL.activeTeam &&!collision.gameObject.rigidbody.isKinematic)
					{
					collision.gameObject.tag = "TakeOutAttempt";
					GLOBAL.activeTakeOutStone = collision.gameObject;
					GLOBAL.didHitOpponentStone = true;
					print ("TakeOutAttempt");
					}
				}
	
			// Touching the metal board or the stage makes the active stone a fault. Either way a
			// fault score runs through the controller GLOBAL.RUNWAY selects. Above 26 units per
			// second of relative speed, a cracked stone is left in its place and the exit velocity
			// is stored first.
			if (collision.gameObject.name == "MetalBoard" ||collision.gameObject.tag=="stage")
				{
				GLOBAL.StoneFunctionButton.enabled = false;
				tag = "faultStone";

				if (collision.relativeVelocity.magnitude > 26f)
					{ 

					GLOBAL.exitVelocityX = this.rigidbody.velocity.x;
					GLOBAL.exitVelocityY = this.rigidbody.velocity.y;
					GLOBAL.exitVelocityZ = this.rigidbody.velocity.z;

					Instantiate(crackedStone, this.transform.position, this.transform.rotation);
					
					if (!GLOBAL.RUNWAY)
						{
						GAMEPLAY gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));		
						gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
						}
					else
						{
						GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));	
						StartCoroutine(RemoveFaultStone(1));
						}	
					GLOBAL.sparks.particleEmitter.emit = false;
					GLOBAL.sparks.audio.Stop();
					Object.Destroy(this.gameObject);
					}
				else
					{
					if (!GLOBAL.RUNWAY)
						{
						GAMEPLAY gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));		
						gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
						}
					else
						{
						GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
						runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
						StartCoroutine(RemoveFaultStone(1));
						}	
					}
				}
			}
		// Resting stones and stones already under attack pass the attempt on to any opponent stone
		// they strike, so one throw can chain through several stones.
		if (tag == "InactiveStone" || tag == "TakeOutAttempt") 
			{
			if (collision.gameObject.tag == "InactiveStone" && (bool)collision.gameObject) 
				{
				StoneOwner stone = null; 
				stone = (StoneOwner)collision.gameObject.GetComponent(typeof(StoneOwner));
				print (stone.stoneOwnerTeam);
				print (GLOBAL.activeTeam);
				if (stone.stoneOwnerTeam != GLOBAL.activeTeam &&!collision.gameObject.rigidbody.isKinematic)
					{
					collision.gameObject.tag = "TakeOutAttempt";
					print ("TakeOutAttempt");
					}
				}
			if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag=="stage")
				{
				LandStone();

				// Only a stone that was an attempt and has not yet been counted adds to
				// glossaryTakeOut. It is retagged so it cannot count again.
				if (takeOutStatus == false && tag == "TakeOutAttempt")
					{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut ++;
					takeOutStatus = true;
					}
				// This repeats the outer test, so every board or stage contact removes the stone
				// with no delay.
				if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag=="stage")	StartCoroutine(RemoveFaultStone(0));
				}
			}
		}
	public void Update ()
		{
		// A take-out attempt is judged only after the struck stone comes to rest. Past the end
		// line (z above 90.33 on the runway, 38.5 otherwise) it counts as taken out; otherwise it
		// is tagged InactiveStone again.
		if (tag == "TakeOutAttempt" && rigidbody.IsSleeping())
			{
			if (GLOBAL.RUNWAY == true)
				{
				if (!(this.transform.localPosition.z <= 90.33f)) 
					{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut ++;
					takeOutStatus =true;
					StartCoroutine(RemoveFaultStone(0));
					}
				}
				
			else 
				{
				if (!(this.transform.localPosition.z <= 38.5f)) 
					{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut ++;
					takeOutStatus = true;
					StartCoroutine(RemoveFaultStone(0));
					}
				}
			// A resting stone that stayed inside the line goes back to being an ordinary inactive
			// stone.
			if (tag == "TakeOutAttempt") tag = "InactiveStone";
			}

		if (tag == "InactiveStone" && audio.isPlaying) audio.Stop();
		// The else below belongs to the RUNWAY test, so both field lengths apply only to the
		// active stone. Passing the end line scores a fault and removes the stone after one
		// second.
		if (tag=="ActiveStone") if(GLOBAL.RUNWAY == true)
			{
			if (!(this.transform.localPosition.z <= 90.33f))
				{
				tag="faultStone";
				GamePlayRUNWAY runwayPlay = (GamePlayRUNWAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));		
				runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
				StartCoroutine(RemoveFaultStone(1));
				}
			}
		else
			{
			if (!(this.transform.localPosition.z <= 38.5f)) 
				{
				tag="faultStone";
				GAMEPLAY gamePlay = (GAMEPLAY)GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));		
				gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
				StartCoroutine(RemoveFaultStone(1));
				}
			}	
		}
	/// <summary>
	/// Contact with TrackOneCollider or groundCollider shuts the shared sparks off.
	/// </summary>
	public void OnCollisionStay (Collision collision) 
		{      
		if( collision.gameObject.name == "TrackOneCollider" || collision.gameObject.name == "groundCollider")
			{
			GLOBAL.sparks.audio.Stop();
			GLOBAL.sparks.particleEmitter.emit = false;
			}

		if( collision.gameObject.tag == "stage" && tag == "faultStone" && 
		    collision.gameObject.name != "TrackOneCollider" && 
		    collision.gameObject.name != "groundCollider")
				{
				// The braces below form a plain block, not the body of the if, so volume and pitch
				// follow the forward speed on every call. At 7.5 units per second, volume is 0.5
				// and pitch is 1.0.
				if (!GLOBAL.sparks.audio.isPlaying) GLOBAL.sparks.audio.Play();
					{
					GLOBAL.sparks.audio.volume = rigidbody.velocity.z/15;
					GLOBAL.sparks.audio.pitch = 0.5f + (rigidbody.velocity.z/15);
					}

				// Sparks move to the first contact point. They emit while forward speed is over 4,
				// sideways speed over 3 or vertical speed over 3.
				ContactPoint contact = collision.contacts[0];
				GLOBAL.sparks.transform.position = contact.point;
				if (rigidbody.velocity.z > 4 || rigidbody.velocity.x > 3 || !(rigidbody.velocity.y <= 3)) 
					{	
					GLOBAL.sparks.particleEmitter.emit = true;
					}
				else GLOBAL.sparks.particleEmitter.emit = false;
				}
			// Sliding sound for the active stone follows forward speed: at 6 units per second,
			// volume is 1 and pitch is 1.6. Any other stone is silenced.
			if (tag == "ActiveStone")
				{
				audio.volume = rigidbody.velocity.z/6;
				audio.pitch = 1 + rigidbody.velocity.z/10;
				}
			else audio.Stop();
		}
	public void OnCollisionExit (Collision collision)
		{
		audio.volume = 0f;

		}
	/// <summary>
	/// Retagging at once stops Update and the collision handlers from treating the stone as active
	/// or as an attempt. Destruction then waits param plus 0.5 seconds, so a call with 1 removes it
	/// after 1.5 seconds, with the sparks stopped first.
	/// </summary>
	public IEnumerator RemoveFaultStone(float param)
		{	
		tag = "faultStone";
		yield return new WaitForSeconds(param);
		statusRemove = true;
		yield return new WaitForSeconds(0.5f);
		GLOBAL.sparks.particleEmitter.emit = false;
		GLOBAL.sparks.audio.Stop();
		Object.Destroy(this.gameObject);
		}

	/// <summary>
	/// Takes the volume as a boxed value and converts it with Convert.ToSingle, so a double such as
	/// 0.5 works as well as a float.
	/// </summary>
	public void PlayAudio(object param)
		{
		hitSound.audio.volume = System.Convert.ToSingle(param);
		hitSound.audio.Play();
		}
	}
