/*
 * Replays this object's sound on each collision, louder for harder impacts.
 */
using UnityEngine;

[System.Serializable]
public class barrel : MonoBehaviour
{
	
	public virtual void  OnCollisionEnter (Collision collision){
			audio.Stop();
	    	audio.volume = collision.relativeVelocity.magnitude/8;
			audio.Play( );
	}
}
