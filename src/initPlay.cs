using UnityEngine;
using System.Collections;

[System.Serializable]
public class initPlay : MonoBehaviour {
	public bool iADedition;
	public GameObject adManagerObject;
	public GameObject goldenStone;
	public GameObject logo;
	public GameObject TouchToStart;
	public bool touchReady;
	public bool touched;
	public float amplifier;
	public AudioClip startAudio;
	
	public virtual IEnumerator Start() {					
		
		GLOBAL.adManagerObject=adManagerObject;
		
		if(iADedition==true)
			GLOBAL.iAdEnabled=true;
		else
			GLOBAL.iAdEnabled=false;
		
		// The short delay before accepting touches stops a touch left over from the previous
		// screen from starting the game at once.
		yield return new WaitForSeconds(0.2f);
		touchReady=true;
		yield return new WaitForSeconds(1.0f);
		TouchToStart.SetActiveRecursively(true);
	}
	
	public virtual void Update() {
		// Both objects turn at 10 plus amplifier degrees per second; at amplifier 0 that is 10
		// degrees per second.
		goldenStone.transform.Rotate(Vector3.up  * -Time.deltaTime * (10 + amplifier));
		logo.transform.Rotate(Vector3.up  * -Time.deltaTime * (10 + amplifier));
		
		if(touchReady==true){
			if(Input.touchCount > 0 ){
				// Only the first touch starts the load.
				if( Input.GetTouch(0).phase==TouchPhase.Began && touched==false){				
					touched=true;
					audio.clip=startAudio;
					audio.loop=false;
					audio.Play();
					StartCoroutine(doLoadLevelAsync("Airbase"));
				}	
			}
		}
		
		// control the start menu spin with a slow trap mechanism if they move finger fast
		if(Input.touchCount > 0 ){
			if( Input.GetTouch(0).phase==TouchPhase.Moved){		
			
				var swipeDelta=Input.GetTouch(0).deltaPosition;
				// A swipe sets the spin speed: a 3-pixel frame delta gives amplifier 60, so 70
				// degrees per second.
				amplifier = swipeDelta.x*20;
			}
		}
		if(touched==true){								// after touched set it to trigger this and perform the spinning accelration until the airbase level is loaded with a spinning vanishing effect
			// After the touch, the spin speeds up by 2.5 degrees per second every frame until the
			// new level replaces this scene.
			amplifier += 2.5f;	
		}
		
	}
	
	public virtual IEnumerator doLoadLevelAsync(string param) {
		// The one-second wait lets the start sound play before loading begins.
		yield return new WaitForSeconds(1.0f);
		AsyncOperation async = Application.LoadLevelAsync(param);
		yield return async;
	}
	
	public virtual void Main() {}
}
