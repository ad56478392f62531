using UnityEngine;
using System.Collections;

[System.Serializable]
public class galaxy : MonoBehaviour
{
	
	public GameObject LandingGear;
	
	// LandingGearSnow() : This function is used to spawn the cute clould particle emmitter effect on the bottom of the spaceship continously for 3 seconds. It is implemented this way in order not to activate at every collision of the spaceship.		
	public virtual IEnumerator  LandingGearSnow (){
		LandingGear.particleEmitter.emit=true;
		yield return new WaitForSeconds(3);
		LandingGear.particleEmitter.emit=false;
	}
	
	/// <summary>
	/// The emitter is pinned to world height zero every frame, whatever its parent does.
	/// </summary>
	public virtual void  Update (){
		Vector3 position = LandingGear.transform.position;
		position.y=0;
		LandingGear.transform.position = position;
	}
}
