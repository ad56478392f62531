using UnityEngine;
using System.Collections;

[System.Serializable]
public class HAND : MonoBehaviour
{
	// Counts the fades started; a fade stops once a later one has started.
	int fades;

	public void Awake()
	{
	
		DontDestroyOnLoad(transform.gameObject);
	}

	/// <summary>
	/// Moves the hand texture to touch 0 and fades it in on touch start, out on touch end.
	/// </summary>
	public void Update()
	{	
			var screenOffset = 0;
			// Levels 2 and 3 use a 256 pixel horizontal shift between touch and texture positions.
			if (Application.loadedLevel == 2 || Application.loadedLevel == 3) {
				screenOffset = 256;
			}
			else {
				screenOffset = 0;
			}

			// Move during touch
			if (Input.touchCount > 0)
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					var finger = Input.GetTouch(0);
					var inset = guiTexture.pixelInset;
					inset.x = finger.position.x - (screenOffset);
					guiTexture.pixelInset = inset;
					inset = guiTexture.pixelInset;
					inset.y = finger.position.y;
					guiTexture.pixelInset = inset;
				}

			// end of touch how to fade the texture out inc over the counter
			if (Input.touchCount > 0)
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					var fingerafter = Input.GetTouch(0);
					var inset = guiTexture.pixelInset;
					inset.x = fingerafter.position.x - (screenOffset);
					guiTexture.pixelInset = inset;
					inset = guiTexture.pixelInset;
					inset.y = fingerafter.position.y;
					guiTexture.pixelInset = inset;
					StartCoroutine(fadeOut()); // Fade Hand
				}

			// begin touch
			if (Input.touchCount > 0) {
				if (Input.GetTouch(0).phase == TouchPhase.Began )
				{
					var fingerbegan = Input.GetTouch(0);
					var inset = guiTexture.pixelInset;
					inset.x = fingerbegan.position.x- (screenOffset);
					guiTexture.pixelInset = inset;
					inset = guiTexture.pixelInset;
					inset.y = fingerbegan.position.y;
					guiTexture.pixelInset = inset;
					StartCoroutine(fadeIn()); // Fade Hand
				}
			}
	}


	/// <summary>
	/// Steps alpha down by 0.05 about every 0.01 seconds, then hides the texture; from 0.3 this
	/// takes six steps. A touch that begins meanwhile stops it, and its fade-in goes on.
	/// </summary>
	public IEnumerator fadeOut()
	{
		var fade = ++fades;
		while ( guiTexture.color.a > 0 && fade == fades) {
			var c = guiTexture.color;
			c.a = guiTexture.color.a - .05f;
			guiTexture.color =c;
			yield return new WaitForSeconds(.01f);
		}
		if (fade == fades)
			guiTexture.enabled = false;
	}
	
	/// <summary>
	/// Enables first so the fade is visible; stops once alpha reaches 0.3, not full opacity.
	/// </summary>
	public IEnumerator fadeIn()
	{	
		var fade = ++fades;
		guiTexture.enabled = true;
		while ( guiTexture.color.a < .3f && fade == fades) {
			var c = guiTexture.color;
			c.a = guiTexture.color.a + .05f;
			guiTexture.color =c;
			yield return new WaitForSeconds(.01f);
		}
	}

	public void Main () {
		
	}
}
