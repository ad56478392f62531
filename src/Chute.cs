/*
 * Joins the stone tagged ActiveStone to this object's FixedJoint and pushes this object every
 * physics step. Start retags the stone, sets the shared calcStatusAircract flag after three
 * seconds, then destroys the stone and this object.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Chute : MonoBehaviour {

	private int R1;


	public virtual IEnumerator Start () {
		float RPitch = UnityEngine.Random.Range(-0.1f, 0.25f);
		audio.pitch = audio.pitch + RPitch;
		audio.Play();

		// With int arguments, Range excludes the maximum, so R1 is 3 to 14, the sideways push that
		// FixedUpdate applies.
		R1 = UnityEngine.Random.Range(3,15);

		GameObject activeStone = GameObject.FindWithTag("ActiveStone");

		if(activeStone){
			activeStone.tag = "InactiveStone";
			Rigidbody rb = activeStone.GetComponent(typeof(Rigidbody)) as Rigidbody;
			FixedJoint fj = GetComponent(typeof(FixedJoint)) as FixedJoint;
			fj.connectedBody = rb;
			yield return new WaitForSeconds(3);
			GLOBAL.calcStatusAircract = true;
			yield return new WaitForSeconds(5);
			Destroy(activeStone);
		}else{
			GLOBAL.calcStatusAircract = true;
		}

		Destroy(this.gameObject);
	}


	public virtual void FixedUpdate()
	{	
		rigidbody.AddForce(0,4,0);
		rigidbody.AddForce(0,0,100);
		rigidbody.AddForce(R1,0,100);		
	}

	public virtual void Main () {}

} 
