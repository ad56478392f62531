using UnityEngine;
using System.Collections;

[System.Serializable]
public class StandardStoneAircraft : MonoBehaviour
{
	//stone geometry and color
	public GameObject hitSound;
	public GameObject crackedStone;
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
		// Force values differ from StandardStone, and no heavy-stone multiplier is applied.
		if (GLOBAL.deviceModel==("iPad"))
			GLOBAL.throwForce = 2.5f;	
		else if ((GLOBAL.deviceGeneration==("iPhone4")) || (GLOBAL.deviceGeneration==("iPodTouch4Gen")))
			GLOBAL.throwForce = 1.5f;
		else
			GLOBAL.throwForce = 2f;


		takeOutStatus = false;
		// The colour follows activeTeamAircraft, not activeTeam.
		if (GLOBAL.activeTeamAircraft == "T1")
		{
			LowHandle.renderer.material.color = GLOBAL.teamOneColor;	
			HighHandle.renderer.material.color = GLOBAL.teamOneColor;			
		}
		if (GLOBAL.activeTeamAircraft == "T2")
		{
			LowHandle.renderer.material.color = GLOBAL.teamTwoColor;	
			HighHandle.renderer.material.color = GLOBAL.teamTwoColor;			
		}
		if (GLOBAL.activeTeamAircraft == "T3")
		{
			LowHandle.renderer.material.color = GLOBAL.teamThreeColor;	
			HighHandle.renderer.material.color = GLOBAL.teamThreeColor;			
		}
		if (GLOBAL.activeTeamAircraft == "T4")
		{
			LowHandle.renderer.material.color = GLOBAL.teamFourColor;	
			HighHandle.renderer.material.color = GLOBAL.teamFourColor;			
		}
		if (GLOBAL.activeTeamAircraft == "AI")
		{
			LowHandle.renderer.material.color = GLOBAL.teamAIColor;	
			HighHandle.renderer.material.color = GLOBAL.teamAIColor;			
		}
	}

	// set state low in AAR mode only
	public virtual  void SetLow()
	{
		LowGranitt.renderer.enabled = true;
		LowHandle.renderer.enabled = true;
		
		HighGranitt.renderer.enabled = false;
		HighHandle.renderer.enabled = false;
	}
	
	// Special for Valantine's ... 
	public virtual  void loveChock()
	{
		// The colour is always teamThreeColor, whatever the active team is.
		LowHandle.renderer.material.color = GLOBAL.teamThreeColor;	
		HighHandle.renderer.material.color = GLOBAL.teamThreeColor;	
 		
		StoneOwner stoneOwn = null;
		stoneOwn = GetComponent("StoneOwner") as StoneOwner;
		
		
		// stones are named team even if "AI" is played for them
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

			// Detection of AAR Mode 
			if (collision.gameObject.tag == "InactiveStone")
			if (collision.gameObject)
			{
				StoneOwner stoneOwn = (StoneOwner) collision.gameObject.GetComponent(typeof(StoneOwner));
				
				print(stoneOwn.stoneOwnerTeam);
				print (GLOBAL.activeTeamAircraft);
				
				// Unlike StandardStone, kinematic stones can also be marked as a take-out attempt.
				if (stoneOwn.stoneOwnerTeam!= GLOBAL.activeTeamAircraft)
				{
					collision.gameObject.tag = "TakeOutAttempt";
					print("TakeOutAttempt");
				}
			}
				
			PlayAudio (collision.relativeVelocity.magnitude/8);
			
			// if active stone leaves the stage at the other end,
			// remove the stone, but store its velocity coordinates
			// create a copy of the stone with initial speed
			if (collision.gameObject.name=="MetalBoard" || (collision.gameObject.tag == "stage")) 
			{
				tag = "faultStone";
				// The crack threshold here is 18, lower than StandardStone's 26, and scoring
				// always uses GAMEPLAY with no runway branch.
				if (collision.relativeVelocity.magnitude>18)
				{
					GLOBAL.exitVelocityX = rigidbody.velocity.x;
					GLOBAL.exitVelocityY = rigidbody.velocity.y;
					GLOBAL.exitVelocityZ = rigidbody.velocity.z;
					Instantiate(crackedStone,transform.position, transform.rotation);

					GAMEPLAY gamePlay = (GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
					gamePlay.StartCoroutine( gamePlay.calcScore( "fault" ) );
					StartCoroutine(RemoveFaultStone (1));
					Destroy(gameObject);
				}
				else
				{
					GAMEPLAY gamePlay = (GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
					gamePlay.StartCoroutine( gamePlay.calcScore( "fault" ) );	
					StartCoroutine(RemoveFaultStone (1));
				}
			}
			
		}
		
		if ((tag == "InactiveStone") || (tag == "TakeOutAttempt"))
		{
			// Detection of AAR Mode 
			if (collision.gameObject.tag == "InactiveStone")
			if (collision.gameObject)
			{
				StoneOwner stoneOwn2 = (StoneOwner) collision.gameObject.GetComponent(typeof(StoneOwner));

				print(stoneOwn2.stoneOwnerTeam);
				print (GLOBAL.activeTeamAircraft);
				
				if (stoneOwn2.stoneOwnerTeam!= GLOBAL.activeTeamAircraft)
				{
					collision.gameObject.tag = "TakeOutAttempt";
					print("TakeOutAttempt");
				}
			}
			
			if (collision.gameObject.name=="MetalBoard" || (collision.gameObject.tag == "stage")) 
			{
				if ((takeOutStatus ==false)& (tag == "TakeOutAttempt"))
				{
					tag = "faultStone";
					GLOBAL.glossaryTakeOut ++;
					takeOutStatus = true;
				}
				if (collision.gameObject.name=="MetalBoard" || (collision.gameObject.tag == "stage"))
				StartCoroutine(RemoveFaultStone (0));
			}	
		}
	}
	
	// Remove Take Out Stone if not leaving the stage at the other end
	public virtual  void Update()
	{
		// A sleeping take-out stone is only reset here, so take-outs are counted solely on contact
		// with the board or stage.
		if (((tag == "TakeOutAttempt")& (rigidbody.IsSleeping()))) 
		tag = "InactiveStone";
		
		// Avoid stone sounds playing
		if ((tag == "InactiveStone") && (audio.isPlaying))
			audio.Stop();
	}

	// Sounds
	public virtual  void OnCollisionStay (Collision collision)
	{
        if (tag == "ActiveStone")
        {
            audio.volume = rigidbody.velocity.z / 6;
            audio.pitch = 1 + (rigidbody.velocity.z / 10);
        }
        else audio.Stop();
	}
	
	// Stop Sounds
	public virtual  void OnCollisionExit (Collision collision)
	{
		audio.volume=0;
	}
		
	// Delete Stone Vehicle
	public virtual  IEnumerator RemoveFaultStone (float param)
	{
		tag = "faultStone";
		yield return new WaitForSeconds(param);
		statusRemove = true;
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
	
	// News
	public virtual  void PlayAudio (object param)
	{
		hitSound.audio.volume =System.Convert.ToSingle( param );	
		hitSound.audio.Play();
	}

	public virtual void Main(){}
}
