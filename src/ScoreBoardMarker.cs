using UnityEngine;

// This script is used to change the round count for each scoreboard

[System.Serializable]
public class ScoreBoardMarker : MonoBehaviour
{
	/// <summary>
	/// Each setN method writes a fixed label, so only rounds one to eight can be shown; any other
	/// round needs a new method.
	/// </summary>
	public GUIText roundText;
	
	public virtual void  set1 (){roundText.text = "1";}
	public virtual void  set2 (){roundText.text = "2";}
	public virtual void  set3 (){roundText.text = "3";}
	public virtual void  set4 (){roundText.text = "4";}
	public virtual void  set5 (){roundText.text = "5";}
	public virtual void  set6 (){roundText.text = "6";}
	public virtual void  set7 (){roundText.text = "7";}
	public virtual void  set8 (){roundText.text = "8";}
}
