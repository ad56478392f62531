/*
 * Breaks a stone into pieces. The Start coroutine weights, tints and launches four fragments and
 * the handle from the exit velocity that ci writes to GLOBAL just before spawning this object,
 * then scores a fault and counts the break. After five seconds it sets status so Update shrinks
 * the pieces, and the object is destroyed half a second later.
 */
using UnityEngine;
using System.Collections;

public class CrackedStone : MonoBehaviour {
	
	public Rigidbody bit1;
	public Rigidbody bit2;
	public Rigidbody bit3;
	public Rigidbody bit4;
	public Rigidbody handle;
	
	/// <summary>
	/// Set once the five-second wait ends; until then Update does nothing.
	/// </summary>
	bool status;
	
		// Use this for initialization
	//................................................
	public IEnumerator Start () {
		
		//........extraSizeWeight..............
		if (GLOBAL.extraSizeWeight==true)
			{
			this.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			bit1.mass=bit1.mass*2;
			bit2.mass=bit2.mass*2;
			bit3.mass=bit3.mass*2;
			bit4.mass=bit4.mass*2;
			handle.mass=handle.mass*2;
			
			}
		
		//........mini..............
		if (GLOBAL.miniStatus==true)
			{
			// Checked after the extra-size block, so with both flags set the scale ends at 0.5
			// while the doubled masses stay.
			this.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
			
			}
			
			
		if (GLOBAL.explosion==true) this.audio.Play();
		
		if (GLOBAL.activeTeam=="T1") this.handle.renderer.material.color=GLOBAL.teamOneColor;
		if (GLOBAL.activeTeam=="T2") this.handle.renderer.material.color=GLOBAL.teamTwoColor;
		if (GLOBAL.activeTeam=="T3") this.handle.renderer.material.color=GLOBAL.teamThreeColor;
		if (GLOBAL.activeTeam=="T4") this.handle.renderer.material.color=GLOBAL.teamFourColor;
		if (GLOBAL.activeTeam=="AI") this.handle.renderer.material.color=GLOBAL.teamAIColor;
		
		
		//........................................
		int R1=Random.Range(-5,5);
		// The int overload excludes the upper bound, so each offset is from -5 to 4.
		int R2=Random.Range(-5,5);
		int R3=Random.Range(-5,5);
		int R4=Random.Range(-5,5);
		
		
		// One offset is added to all three axes, e.g. R1=3 with an exit velocity of (0,2,10) gives
		// (3,5,13); the handle below keeps the unmodified velocity.
		bit1.velocity=new Vector3(GLOBAL.exitVelocityX+ R1,GLOBAL.exitVelocityY+R1,GLOBAL.exitVelocityZ+R1);
		
		bit2.velocity=new Vector3(GLOBAL.exitVelocityX+ R2,GLOBAL.exitVelocityY+R2,GLOBAL.exitVelocityZ+R2);
		
		bit3.velocity=new Vector3(GLOBAL.exitVelocityX+ R3,GLOBAL.exitVelocityY+R3,GLOBAL.exitVelocityZ+R3);
		
		bit4.velocity=new Vector3(GLOBAL.exitVelocityX+ R4,GLOBAL.exitVelocityY+R4,GLOBAL.exitVelocityZ+R4);
		
		handle.velocity=new Vector3(GLOBAL.exitVelocityX,GLOBAL.exitVelocityY,GLOBAL.exitVelocityZ);
		
		// Cleared after use, so a later spawn only plays its sound if something sets the flag
		// again.
		GLOBAL.explosion=false;
		
		//............turning off magic effects....................
		GLOBAL.sparks.particleEmitter.emit=false;
		GLOBAL.sparks.audio.Stop();
		
		
		if (GLOBAL.RUNWAY==false) 
				{
					GAMEPLAY GAMEPLAY=(GAMEPLAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GAMEPLAY));
					
					GAMEPLAY.StartCoroutine(GAMEPLAY.calcScore("fault"));
				}
				else
				{
					GamePlayRUNWAY GAMEPLAYRUNWAY=(GamePlayRUNWAY) GLOBAL.GAMEPLAY.GetComponent(typeof(GamePlayRUNWAY));
					
					GAMEPLAYRUNWAY.StartCoroutine(GAMEPLAYRUNWAY.calcScore("fault"));
				}
		


		if (GLOBAL.gameCenterEnabled==true)
		{
						
			
			// The break counter is read, raised by one and written back, then reported as
			// achievement progress until the Smasher5 preference equals 1.
			float statsData = PlayerPrefs.GetFloat("totalStoneBreaks")+1;
			PlayerPrefs.SetFloat("totalStoneBreaks", statsData);
			
			if (PlayerPrefs.GetFloat("Smasher5")!=1)
			{
				reportAchievements REPORT=(reportAchievements) GLOBAL.reportAchievementsObject.GetComponent(typeof(reportAchievements));
				REPORT.MyReportAchievement("Smasher5", statsData);
			}	
		}
				
		// Five seconds for the pieces to fly, then half a second of shrinking before the object is
		// destroyed.
		yield return new WaitForSeconds(5);
		status=true;
		
		yield return new WaitForSeconds(0.5f);
		
		//............turning off magic effects....................
		GLOBAL.sparks.particleEmitter.emit=false;
		GLOBAL.sparks.audio.Stop();
		
		Destroy(this.gameObject);
	}
	

	// Update is called once per frame
	//.................................................................
	public void Update () {
		if (status==true)
		{
			// Each frame takes 0.1 off every axis while x is at least 0.01, so a piece at scale 1
			// is gone in about ten frames.
			if (bit1.transform.localScale.x>=0.01f) bit1.transform.localScale=bit1.transform.localScale-new Vector3(0.1f,0.1f,0.1f);
			if (bit2.transform.localScale.x>=0.01f) bit2.transform.localScale=bit2.transform.localScale-new Vector3(0.1f,0.1f,0.1f);
			if (bit3.transform.localScale.x>=0.01f) bit3.transform.localScale=bit3.transform.localScale-new Vector3(0.1f,0.1f,0.1f);
			if (bit4.transform.localScale.x>=0.01f) bit4.transform.localScale=bit4.transform.localScale-new Vector3(0.1f,0.1f,0.1f);
			
			if (handle.transform.localScale.x>=0.01f) handle.transform.localScale=handle.transform.localScale-new Vector3(0.1f,0.1f,0.1f);
			
			//..........................
			GLOBAL.sparks.particleEmitter.emit=false;
		}
	}
}
