/*
 * Plays a clang on each collision, louder for harder hits.
 */
using UnityEngine;

[System.Serializable]
public class MetalBoard : MonoBehaviour
{
	public void OnCollisionEnter(Collision collision) {
		// Speed 8 gives volume 0.5.
		PlayAudio ((collision.relativeVelocity.magnitude/16));
	}
	
	public void PlayAudio (object param) {
		audio.volume = System.Convert.ToSingle(param);
		audio.Play();
	}
	
	public void Main () {
		
	}
}
