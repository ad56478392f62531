/*
 * Replays impact sound scaled by collision speed, then lets physics move this body.
 */
using UnityEngine;

[System.Serializable]
public class general : MonoBehaviour
{

	public virtual void  OnCollisionEnter (Collision collision){
			audio.Stop();			audio.volume = collision.relativeVelocity.magnitude/8;
			audio.Play( );
			rigidbody.isKinematic = false;
	}
}
