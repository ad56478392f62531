using UnityEngine;

[System.Serializable]
public class crackBit : MonoBehaviour {

	/// <summary>
	/// A shard plays its hit sound only when silent, so rapid contacts do not restart it; volume
	/// reaches full at relative speed 40.
	/// </summary>
	public virtual void OnCollisionEnter (Collision collision) {
       if(!this.audio.isPlaying)
       {
           this.audio.volume = collision.relativeVelocity.magnitude/40;
           this.audio.Play();
       }       
   }

	public virtual void OnCollisionStay (Collision collision) {

       // DISABLE SPARKS ON RINK
       if (collision.gameObject.name == "TrackOneCollider" || collision.gameObject.name == "groundCollider") GLOBAL.sparks.particleEmitter.emit = false;

       // PRODUCE SPARKS ON TOP MARGIN
       if (collision.gameObject.tag == "stage" &&
           collision.gameObject.name != "TrackOneCollider" &&
           collision.gameObject.name != "groundCollider") {
           GLOBAL.sparks.transform.position = this.transform.position;

           // Shards spark at a lower speed (2) than the whole stone, in whichever direction they slide.
           if (this.rigidbody.velocity.magnitude > 2) GLOBAL.sparks.particleEmitter.emit = true;
           else GLOBAL.sparks.particleEmitter.emit = false;
       }
   }

// STOP SPARKS AFTER LEAVING RINK
   public virtual void OnCollisionExit (Collision collision) {
       GLOBAL.sparks.particleEmitter.emit = false;
   }
}
