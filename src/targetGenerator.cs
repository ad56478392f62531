using UnityEngine;

[System.Serializable]
public class targetGenerator : MonoBehaviour
{

	public GameObject Target;
	private int RandomSide=1;
	private int lastFrameCount=100;
	private int RandomDelay=500;
	
	
	// Use this for initialization
	public virtual void Start (){
		lastFrameCount=Time.frameCount;
		// Integer Random.Range excludes its upper bound: the first target waits 250 to 999 frames.
		RandomDelay=Random.Range(250, 1000); // set a random time intervall for the target appereance
	}
	
	public virtual void FixedUpdate (){
		int x = 0;
		int y = 0;
		if(GLOBAL.arcadeModus==true) {
			if(Time.frameCount>lastFrameCount+RandomDelay) {
				if(!GLOBAL.targetActive){		 				
			 		// Yields 1 to 10: odd rolls go to one side, even rolls to the other.
			 		RandomSide=Random.Range(1, 11);
			 		if(RandomSide==1 || RandomSide==3|| RandomSide==5 || RandomSide==7|| RandomSide==9){
			 			// Range(6, 7) always gives 6, so odd rolls place the target at x 6, depth
			 			// 7 to 39.
			 			x=Random.Range(6, 7);
			 			y=Random.Range(7, 40);
			 			
			  			} 
			  		if(RandomSide==2 || RandomSide==4|| RandomSide==6 || RandomSide==8|| RandomSide==10){
			  			// Range(-6, -7) has reversed bounds; even rolls use depth 12 to 39.
			  			x=Random.Range(-6, -7);
			 			y=Random.Range(12, 40);
			 			
			   		} 
			   		Vector3 position = new Vector3 ( x, 0.65f , y ) ;
			   		Instantiate (Target, position, transform.rotation );
			   		lastFrameCount=Time.frameCount;
			   		// Later targets wait 1500 to 2999 frames after the previous one spawned.
			   		RandomDelay=Random.Range(1500, 3000);
			   		GLOBAL.targetActive=true;
				}
			}
		}
	}
}
