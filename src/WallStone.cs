/*
 * Drives one curling stone through team colouring, sounds, sparks, wall building, takeouts and
 * removal as a fault. The stone's state lives in its tag: "ActiveStone" while thrown,
 * "InactiveStone" at rest, "TakeOutAttempt" once struck as another team's stone, "wallStoneDone"
 * once built and "faultStone" once it is to be removed. Each Unity callback branches on that tag.
 * BuildWallStone raises drag and arms kinematicStatus, OnGUI waits for the stone to settle and
 * runs TowerUp, and faults are scored through the GAMEPLAY or GamePlayRUNWAY component on
 * GLOBAL.GAMEPLAY before RemoveFaultStone destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WallStone : MonoBehaviour {

    private bool         status2 = true;
    public  GameObject   hitSound;
    public  GameObject   wallTower;

    public  GameObject   iceCracks;

    private bool         statusRemove;

    public  GameObject   buildSound;

    public  bool         buildStatus;

    private bool         takeOutStatus;

    public  GameObject   crackedStone;

    public  Texture2D    buildButton;

    private bool         kinematicStatus;

    public  GameObject   marker;

    public  GameObject   LowGranitt;
    public  GameObject   HighGranitt;

    public  GameObject   LowHandle;
    public  GameObject   HighHandle;


	/// <summary>
	/// Sets the shared GLOBAL.throwForce by device: 1.0 on iPad, 0.5 on the two named older
	/// generations and 1.5 on anything else. Each value is tripled when GLOBAL.extraSizeWeight is
	/// set, for example 0.5 becomes 1.5. The handles and marker then take the colour of
	/// GLOBAL.activeTeam, and a team name matching none of the five tests leaves the colours
	/// unchanged.
	/// </summary>
	public virtual void Start () {
        if (GLOBAL.deviceModel == "iPad") {
            GLOBAL.throwForce = 1.0f;
            if (GLOBAL.extraSizeWeight == true) GLOBAL.throwForce = 3.0f;
        }
        else if (GLOBAL.deviceGeneration == "iPhone4" || GLOBAL.deviceGeneration == "iPodTouch4Gen") {
            GLOBAL.throwForce = 0.5f;
            if (GLOBAL.extraSizeWeight == true) GLOBAL.throwForce = 1.5f;
        }
        else {
            GLOBAL.throwForce = 1.5f;
            if (GLOBAL.extraSizeWeight == true) GLOBAL.throwForce = 4.5f;
        }
        takeOutStatus = false;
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
        buildStatus = false;
    }

    /// <summary>
    /// Shows the low granite and handle models and hides the high ones. Nothing here switches back
    /// to the high set.
    /// </summary>
    public virtual void SetLow () {
        LowGranitt.renderer.enabled = true;
        LowHandle.renderer.enabled = true;
        HighGranitt.renderer.enabled = false;
        HighHandle.renderer.enabled = false;
    }

// DISPLAY CLIVE BUTTON *****************************
  public virtual void OnGUI () {
    // Resets the marker's local rotation on every GUI event, so a rotation applied to it elsewhere
    // lasts at most until the next event.
    marker.transform.localRotation = Quaternion.Euler(0, 0, 0);
    // The build button is offered only for the thrown stone, once it is past the line and before
    // building has started.
    if (buildStatus == false && GLOBAL.overLine == true && this.tag == "ActiveStone") {
        GLOBAL.StoneFunctionButton.texture = buildButton;
        GLOBAL.StoneFunctionButton.enabled = true;
    }
    // TowerUp can start in two ways: the stone sleeps past the line, or its z speed falls under
    // 0.1. OnGUI can run several times per frame, and clearing kinematicStatus straight after each
    // StartCoroutine keeps TowerUp from starting twice.
    if (GLOBAL.overLine == true && this.rigidbody.IsSleeping() && buildStatus == true && kinematicStatus == true) {
        StartCoroutine(TowerUp());
        kinematicStatus = false;
    }
    if (kinematicStatus == true) {
      // This is only an upper bound, so a stone at z speed 0.05, or one sliding back toward
      // negative z, passes it and is frozen.
      if (this.rigidbody.velocity.z < 0.1f) {
          this.rigidbody.Sleep();
          StartCoroutine(TowerUp());
          kinematicStatus = false;
      }
    }
  }

// BUILD P/G WALL *****************************    
       public virtual void BuildWallStone () {
       print("BUILD");
       buildStatus = true;
       kinematicStatus = true;
       if (GLOBAL.extraSizeWeight == true) this.rigidbody.drag = 6;
       else this.rigidbody.drag = 2;
   }

// TOWER UP!!!!! *****************************
	public virtual IEnumerator TowerUp () {
       	// Retagging first takes the stone out of every "ActiveStone" branch in OnGUI, Update and
       	// OnCollisionEnter while the tower animation plays.
       	this.tag = "wallStoneDone";
       	GLOBAL.sparks.particleEmitter.emit = false;
       	GLOBAL.sparks.audio.Stop();
		buildSound.audio.Play();
       	wallTower.renderer.enabled = true;
       	wallTower.animation.Play();
       	this.rigidbody.Sleep();
       	// After three seconds the stone is made kinematic so it no longer moves. The ice cracks
       	// are levelled, flattened to zero y scale and unparented, so later changes to the stone no
       	// longer carry them along.
       	yield return new WaitForSeconds(3);
       	this.rigidbody.Sleep();
       	this.rigidbody.isKinematic = true;
       	iceCracks.transform.rotation = Quaternion.Euler(0, 0, 0);
       	Vector3 crackScale = iceCracks.transform.localScale;
       	crackScale.y = 0;
       	iceCracks.transform.localScale = crackScale;
       	iceCracks.transform.parent = null;
   }


// DETECT COLISION *****************************
	public virtual void OnCollisionEnter (Collision collision) {

       //MOVING STONE_____________________________________________________________________
       if(this.tag == "ActiveStone") {
           // Volume follows impact speed, so a 4 m/s hit plays at 0.5 and any hit of 8 or more
           // plays at full volume.
           hitSound.audio.volume = collision.relativeVelocity.magnitude / 8;
           hitSound.audio.Play();
                   
           //DETECT OPPONENT TAKEOUT
           if (collision.gameObject.tag == "InactiveStone" && collision.gameObject) {
               // Only another team's stone that is not kinematic is marked; a finished wall stone
               // is kinematic after TowerUp and is left alone. The struck stone is kept in
               // GLOBAL.activeTakeOutStone.
               StoneOwner stoneOwner = collision.gameObject.GetComponent<StoneOwner>();
               if (stoneOwner.stoneOwnerTeam != GLOBAL.activeTeam && collision.gameObject.rigidbody.isKinematic != true) {
                   collision.gameObject.tag = "TakeOutAttempt";
                   GLOBAL.activeTakeOutStone = collision.gameObject;
                   GLOBAL.didHitOpponentStone = true;
                   print ("TakeOutAttempt");
               }
           }

           //DETECT MARGIN COLISION
           if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage") {
               GLOBAL.StoneFunctionButton.enabled = false;
               this.tag = "faultStone";
               // Above a relative speed of 26 the stone is replaced by the crackedStone shards,
               // and its velocity is copied into GLOBAL first. Destroy runs in the same call,
               // which also stops the RemoveFaultStone coroutine just started on this object.
               if (collision.relativeVelocity.magnitude > 26) { // Stone violently hit outside of curling rink, replace with shards model
                   GLOBAL.exitVelocityX = this.rigidbody.velocity.x;
                   GLOBAL.exitVelocityY = this.rigidbody.velocity.y;
                   GLOBAL.exitVelocityZ = this.rigidbody.velocity.z;
                
                   Instantiate(crackedStone, this.transform.position, this.transform.rotation);
                   if (GLOBAL.RUNWAY == false) {
                       GAMEPLAY gamePlay = GLOBAL.GAMEPLAY.GetComponent<GAMEPLAY>();
                       gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
                       StartCoroutine(RemoveFaultStone(1));
                   }
                   else {
                       GamePlayRUNWAY runwayPlay = GLOBAL.GAMEPLAY.GetComponent<GamePlayRUNWAY>();
                       runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
                       StartCoroutine(RemoveFaultStone(1));
                   }
                   GLOBAL.sparks.particleEmitter.emit = false;
                   GLOBAL.sparks.audio.Stop();
                   Destroy (this.gameObject);
               }
               else {
                   // A slower hit on the board or stage still scores a fault, and the stone is
                   // removed 1.5 s later.
                   if (GLOBAL.RUNWAY == false) {
                       GAMEPLAY gamePlay = GLOBAL.GAMEPLAY.GetComponent<GAMEPLAY>();
                       gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
                       StartCoroutine(RemoveFaultStone(1));
                   }
                   else {
                       GamePlayRUNWAY runwayPlay = GLOBAL.GAMEPLAY.GetComponent<GamePlayRUNWAY>();
                       runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
                       StartCoroutine(RemoveFaultStone(1));
                   }
               }
           }
       }


       //CLEAN STONE BEFORE BUILDING_____________________________________________________________________
       if ((this.tag == "InactiveStone" && buildStatus == false) || this.tag == "TakeOutAttempt") {

           //DETECT OPPONENT TOUCH
           if (collision.gameObject.tag == "InactiveStone" && collision.gameObject) {
               StoneOwner stoneOwner = collision.gameObject.GetComponent<StoneOwner>();
               print(stoneOwner.stoneOwnerTeam);
               print(GLOBAL.activeTeam);
               if (stoneOwner.stoneOwnerTeam != GLOBAL.activeTeam && collision.gameObject.rigidbody.isKinematic != true) {
                   collision.gameObject.tag = "TakeOutAttempt";
                   print ("TakeOutAttempt");
               }
           }

           //DETECT MARGIN TOUCH OR OPPONENT TAKEOUT
           if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage") {
               if (takeOutStatus == false && this.tag == "TakeOutAttempt") {
                   this.tag = "faultStone";
                   GLOBAL.glossaryTakeOut++;
                   takeOutStatus = true;
               }
               // This repeats the enclosing test, so every stone in this branch that reaches the
               // board or stage is removed after 0.5 s, whether or not it counted as a takeout.
               if (collision.gameObject.name == "MetalBoard" || collision.gameObject.tag == "stage") StartCoroutine(RemoveFaultStone(0));
           }
       }
   }

   public virtual void Update () {

       // A struck stone that comes to rest without leaving the rink goes back to being an ordinary
       // resting stone.
       if (this.tag == "TakeOutAttempt" && this.tag != "faultStone" && this.rigidbody.IsSleeping()) this.tag = "InactiveStone";

       // For a struck stone that is being built, the limit is z 90.33 on the runway and 38.5
       // otherwise. For example, a runway stone at z 91 becomes a fault, adds one takeout and is
       // destroyed 0.5 s later.
       if (this.tag == "TakeOutAttempt" && buildStatus == true) {
           if (GLOBAL.RUNWAY == true) {
               if (this.transform.localPosition.z > 90.33f) {
                   this.tag = "faultStone";
                   GLOBAL.glossaryTakeOut++;
                   takeOutStatus = true;
                   StartCoroutine(RemoveFaultStone(0));
               }
           }
           else {
               if (this.transform.localPosition.z > 38.5f) {
                   this.tag = "faultStone";
                   GLOBAL.glossaryTakeOut++;
                   takeOutStatus = true;
                   StartCoroutine(RemoveFaultStone(0));
               }
           }
           // A stone still inside the limit goes back to "InactiveStone" within the frame.
           if (this.tag == "TakeOutAttempt") this.tag = "InactiveStone";
       }

       //STOP SCRATCHING AUDIO
       if (this.tag == "InactiveStone" && this.audio.isPlaying) {
           this.audio.Stop();
       }

       //CHEK FOR STONES BEHIND HOOGVLIEG LINE TO REMOVE THEM AS FAULT IN CASE OF SPURTING
       if (this.tag == "ActiveStone") {
           if (GLOBAL.RUNWAY == true) {
               if (this.transform.localPosition.z > 90.33f) {
                   this.tag = "faultStone";
                   GamePlayRUNWAY runwayPlay = GLOBAL.GAMEPLAY.GetComponent<GamePlayRUNWAY>();
                   runwayPlay.StartCoroutine(runwayPlay.calcScore("fault"));
                   StartCoroutine(RemoveFaultStone(1));
               }
           }
           else {
               if (this.transform.localPosition.z > 38.5f) {
                   this.tag = "faultStone";
                   GAMEPLAY gamePlay = GLOBAL.GAMEPLAY.GetComponent<GAMEPLAY>();
                   gamePlay.StartCoroutine(gamePlay.calcScore("fault"));
                   StartCoroutine(RemoveFaultStone(1));
               }
           }
       }
   }

// TOUCHING THE RINK*****************************
	public virtual void OnCollisionStay (Collision collision) {
       
       // DISABLE SPARKS ON RINK
       if (collision.gameObject.name == "TrackOneCollider" || collision.gameObject.name == "groundCollider") {
           GLOBAL.sparks.audio.Stop();
           GLOBAL.sparks.particleEmitter.emit = false;
       }

       // PRODUCE SPARKS ON TOP MARGIN
       if (collision.gameObject.tag == "stage" &&
           this.tag == "faultStone" && 
           collision.gameObject.name != "TrackOneCollider" &&
           collision.gameObject.name != "groundCollider"
           ) {

           if (!GLOBAL.sparks.audio.isPlaying) GLOBAL.sparks.audio.Play();
           GLOBAL.sparks.audio.volume = this.rigidbody.velocity.z / 15;
           GLOBAL.sparks.audio.pitch = 0.5f + (this.rigidbody.velocity.z / 15);
           ContactPoint contact = collision.contacts[0];
           GLOBAL.sparks.transform.position = contact.point;
           // Emission needs z speed above 4 or x or y speed above 3. Only positive components
           // count, so motion toward negative z or x never sparks.
           if (this.rigidbody.velocity.z >  4 || this.rigidbody.velocity.x >  3 || this.rigidbody.velocity.y >  3) GLOBAL.sparks.particleEmitter.emit = true;
           else GLOBAL.sparks.particleEmitter.emit = false;
       }
       
       // PRODUCE LOW FRICTION AUDIO ONLY FOR MOVING STONE ON MAIN RINK
       if (this.tag == "ActiveStone") {
           // At z speed 3 the volume is 0.5 and the pitch is 1.3. Stones with any other tag stop
           // their sound on each frame of contact.
           this.audio.volume = this.rigidbody.velocity.z / 6;
           this.audio.pitch = 1 + (this.rigidbody.velocity.z / 10);
       } 
       else this.audio.Stop();

   }

// STOP SPARKS AFTER LEAVING RINK
   public virtual void OnCollisionExit (Collision collision) {
       // Mutes only this stone's own audio on leaving a contact; the shared sparks keep their
       // state.
       this.audio.volume = 0;
   }

// REMOVE FAULT STONES*****************************
   public virtual IEnumerator RemoveFaultStone (float param) {
       // The tag is set here as well, so a stone removed from any state is treated as a fault
       // during the wait. The total delay is param plus 0.5 s, so 1 gives 1.5 s.
       this.tag = "faultStone";
       yield return new WaitForSeconds (param);       
       statusRemove = true;
       yield return new WaitForSeconds (0.5f);
       GLOBAL.sparks.particleEmitter.emit = false;
       GLOBAL.sparks.audio.Stop();
       Destroy(this.gameObject);
   }

// PLAY AUDIO*****************************
   public virtual void PlayAudio (object param) {
       // The argument goes through Convert.ToSingle, so boxed numbers and numeric strings both
       // work, while a value it cannot turn into a float throws.
       hitSound.audio.volume = System.Convert.ToSingle(param);
       hitSound.audio.Play();
   }

//SET TEAM COLORS
   public virtual void loveChock() {
       // Applies the same team colouring as Start, then gives the stone's StoneOwner the active
       // team's name, so later collision tests treat it as that team's stone.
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
       StoneOwner stoneOwner = null;
      stoneOwner = (StoneOwner)this.GetComponent("StoneOwner");
       if (GLOBAL.activeTeam == "AI") stoneOwner.stoneOwnerTeam = "AI";
       else stoneOwner.stoneOwnerTeam = GLOBAL.activeTeam;
   }
}
