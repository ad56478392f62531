/*
 * Shows or hides the ad manager object at start, according to the iAD flag.
 */
using UnityEngine;

[System.Serializable]
public class init : MonoBehaviour {
	
	public bool iAD;
	public GameObject AdManagerPrefab;
	
	public virtual void Start() {
		
		if(iAD==true)
			AdManagerPrefab.SetActiveRecursively(true);
		else
			AdManagerPrefab.SetActiveRecursively(false);

	}
	
	public virtual void Main() {}
}
