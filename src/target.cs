using UnityEngine;
using System.Collections;

[System.Serializable]
public class target : MonoBehaviour
{

	public TextMesh targetScoreText;
	public AudioClip pickUp1;
	public AudioClip pickUp2;
	public AudioClip pickUp3;
	public AudioClip alert;	
	private int RandomScore;
	private int lastFrameCount = 100;
	private bool isTargetHit; // this is used to make sure that the update bonus points part is only run once 
	
	// Use this for initialization
	public virtual void Start (){
		// The countdown is measured from the frame this target spawned, not from scene start.
		lastFrameCount=Time.frameCount;
		// The upper bound is exclusive, so the starting value is 25 to 49.
		RandomScore=Random.Range(25, 50); // create a random score (this is the way it decreases score over time)
		audio.volume= 0.5f;
		audio.clip= alert;
	    audio.Play();
	}
	
	public virtual void FixedUpdate (){
		// Counting by rendered frames means the score drops one point every 26 frames, so the
		// drain rate follows frame rate.
		if(Time.frameCount>lastFrameCount+25) {
			RandomScore--;
				lastFrameCount=Time.frameCount;
		}
		// The target survives at zero and is removed only once the score reaches -1, which also
		// frees the generator to spawn another.
		if(RandomScore<0 ) { // if the points drop below 0 then destroy te target
			GLOBAL.targetActive=false;
			Destroy (gameObject);		
		}
		targetScoreText.text=RandomScore.ToString(); // update the score in the target
	}
	
	// This function refers to the player. Applied to the whole heap, so any touch will give points to the player
	// All object that stop on the target count for target hit
	public virtual IEnumerator  OnCollisionEnter (Collision collision){ // if an active stone, a fault stone or the effector hits it then give them the score
		// Only these three tags score; the if guarding isTargetHit nests under this condition with
		// no braces.
		if (collision.gameObject.tag == "ActiveStone"|| collision.gameObject.tag == "faultStone" ||collision.gameObject.tag == "targetEffector")
		if(!isTargetHit){
	    	isTargetHit=true; // this is used to make sure that the update bonus points part is only run once 
	    	animation.Play( "targetHit"); // SWITCH TARGET (its a gameobject with an animation). This is not necessary since it get destroyed almost instantaneously
			// The upper bound is exclusive, giving 1, 2 or 3 for the three clips.
			var RandomAudio= Random.Range(1, 4);	// generate a random number for the audio effect of the 3 successs sounds
			
			// Choose the success sound
			if(RandomAudio==1)
		 		audio.clip=pickUp1;
		 	if(RandomAudio==2)
		 		audio.clip=pickUp2;
		 	if(RandomAudio==3)
		 		audio.clip=pickUp3;
			 audio.volume =1;
			 audio.Play( );
		
			 // Waits for the bonus and its one-second glow before continuing, so the target
			 // lingers about two seconds after a hit.
			 yield return StartCoroutine (UpdatePlayerScore());
			 
			
		      print("destroy normal");
				// Cleared before the final wait, so the generator may spawn a new target while
				// this one still plays its sound.
				GLOBAL.targetActive=false;
				yield return new WaitForSeconds (1); // wait for one sec (that is the duration of the sound effect
				Destroy (gameObject); // destroy the targetr
		}
	}	
	
	// SCORE: Before the collsion the tatal player score is saved so that when it updates it is more interesting to the player
	public virtual IEnumerator  UpdatePlayerScore (){
		// The remaining countdown value goes to whichever team is active at the moment of the hit;
		// an unmatched team name awards nothing.
		if(GLOBAL.activeTeam=="T1"){ // find if it is PlayerT1 who did the communication with the target
		 	GLOBAL.scoreBonusT1+=RandomScore; // then update the points of the player
			GLOBAL.GuiBonusT1.text=(GLOBAL.scoreBonusT1).ToString();
			
			GLOBAL.teamOneScoreGlow.SetActiveRecursively(true);
			yield return new WaitForSeconds (1);
			GLOBAL.teamOneScoreGlow.SetActiveRecursively(false);	
		}
			// Do the same for all the rest players
		if(GLOBAL.activeTeam=="T2"){
			GLOBAL.scoreBonusT2+=RandomScore;
			GLOBAL.GuiBonusT2.text=(GLOBAL.scoreBonusT2).ToString();
			
			GLOBAL.teamTwoScoreGlow.SetActiveRecursively(true);
			yield return new WaitForSeconds (1);
			GLOBAL.teamTwoScoreGlow.SetActiveRecursively(false);
		}
		if(GLOBAL.activeTeam=="T3"){
			GLOBAL.scoreBonusT3+=RandomScore;
		 	GLOBAL.GuiBonusT3.text=(GLOBAL.scoreBonusT3).ToString();
			
			GLOBAL.teamThreeScoreGlow.SetActiveRecursively(true);
			yield return new WaitForSeconds (1);
			GLOBAL.teamThreeScoreGlow.SetActiveRecursively(false);
		}
		if(GLOBAL.activeTeam=="T4"){
			GLOBAL.scoreBonusT4+=RandomScore;
		 	GLOBAL.GuiBonusT4.text=(GLOBAL.scoreBonusT4).ToString();
			
			GLOBAL.teamFourScoreGlow.SetActiveRecursively(true);
			yield return new WaitForSeconds (1);
			GLOBAL.teamFourScoreGlow.SetActiveRecursively(false);
		}
		if(GLOBAL.activeTeam=="AI"){
			GLOBAL.scoreBonusAI+=RandomScore;
		 	GLOBAL.GuiBonusAI.text=(GLOBAL.scoreBonusAI).ToString();
			
			GLOBAL.teamAIScoreGlow.SetActiveRecursively(true);
			yield return new WaitForSeconds (1);
			GLOBAL.teamAIScoreGlow.SetActiveRecursively(false);	
		}
	}
}
