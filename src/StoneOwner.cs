using UnityEngine;

//This script is necessary for AAR Mode
// Store Information to which team the stones belong
[System.Serializable]
public class StoneOwner : MonoBehaviour
{

	/// <summary>
	/// "-" means no team has been assigned yet, and it never equals a real team name.
	/// </summary>
	public string stoneOwnerTeam = "-";
	
	public virtual void Start ()
	{
	}

	public virtual void Main(){}
}
