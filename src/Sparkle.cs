/*
 * Jitters this object's x and y scale every frame around 1.45 and 0.63, with more jitter the
 * faster the suitcase spins.
 */
using UnityEngine;

[System.Serializable]
public class Sparkle : MonoBehaviour
{
	public GameObject suitcase;
	
	public virtual void Update ()
	{
		// Spin 2 gives a=0.1, so offsets span -0.05 to 0.15.
		float a = suitcase.rigidbody.angularVelocity.magnitude/20; 
		
		float MyRandom = Random.Range (-0.05f, 0.05f+a); 
		float MyRandom2 = Random.Range (-0.05f, 0.05f+a); 
		
		float MyRandomFinal = 1.45f+MyRandom; 
		Vector3 scaleX = transform.localScale;
		scaleX.x=MyRandomFinal; 
		transform.localScale = scaleX;
		float MyRandomFinal2 = 0.63f+MyRandom2; 
		Vector3 scaleY = transform.localScale;
		scaleY.y=MyRandomFinal2; 
		transform.localScale = scaleY;
	}
}
