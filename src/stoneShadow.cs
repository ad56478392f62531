/*
 * Each frame keeps a shadow object under this body by raycasting straight down and placing it
 * slightly above the hit point, and hides it when nothing is below. Once the body passes z 10 or
 * drops below y -3, a parachute object is spawned six units above it.
 */
using UnityEngine;

[System.Serializable]
public class stoneShadow : MonoBehaviour
{
public Transform shadow;
public GameObject chute;
public Rigidbody otherBody;
private bool deployStatus;


public void Update (){
		RaycastHit rayCast = new RaycastHit();
		if(Physics.Raycast(transform.position, -Vector3.up, out rayCast) == true) {			
			shadow.renderer.enabled = true;
			Vector3 temp1 = shadow.position;
			temp1.x = transform.position.x;
			shadow.position = temp1;
			float newOrigin = rayCast.point.y + .033f;
			Vector3 temp2 = shadow.position;
			temp2.y = newOrigin;
			shadow.position = temp2;
			Vector3 temp3 = shadow.position;
			temp3.z = transform.position.z;
			shadow.position = temp3;
		} else {
			shadow.renderer.enabled = false;
		}
		
		if(!(transform.position.z > 10) && transform.position.y >= -3 ) {
			return;
		}
		
		// The flag is never reset, so each component spawns one chute.
		if(!deployStatus) {
			deployChute();
			deployStatus = true;
		}
		
	}
	
public void deployChute (){
		float x = transform.position.x;
		float y = transform.position.y + 6f;
		Vector3 sourcePosition = new Vector3(x,y,transform.position.z);
		Instantiate(chute, sourcePosition, Quaternion.Euler(180.0f, 180.0f, 180.0f));
	}
	
}
