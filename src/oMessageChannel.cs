/*
 * Shows a downloaded message image, but only when neither ad flag is set. Start picks an image
 * from the stored GameStarts count and asks a status endpoint whether messages are on. It then
 * loads the image into oMessageImage, plays its animation and hides messageButton. If that load
 * fails, refreshLiveview tries once more after ten seconds with the same image choice; both
 * coroutines write the shared url field.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class oMessageChannel : MonoBehaviour
{
	public GUITexture oMessageImage;
	public GUITexture messageButton;
	
	
	private string url = "http://www.studio.example/oMessageChannel/CurlingtonHD/oAd_mainV2.png";
	private string url2 = string.Empty;
	
	
	public virtual IEnumerator Start()
	{
		messageButton.enabled = true;
		yield return new WaitForSeconds(0.5f);
		if (!(((GLOBAL.iAdEnabled) || (GLOBAL.AdMobEnabled))))
		{
			// Later rules override earlier ones. Counts 3 to 5 and above 6 take the next image,
			// and 6 takes the review image. 13 and 14 take the review image only while
			// ReviewButtonPressen is still 0. So 4 gives next, 6 gives review, and 1 or 2 keep the
			// main image.
			float gameStarts = PlayerPrefs.GetFloat("GameStarts");
			if (((!(gameStarts <= 2f)) && (gameStarts < 6f)) || (!(gameStarts <= 6f)))
			{
				url = "http://www.studio.example/oMessageChannel/CurlingtonHD/oAd_nextV2.png";
			}
			if (((!(gameStarts <= 5f)) && (!(gameStarts >= 7f))))
			{
				url = "http://www.studio.example/oMessageChannel/CurlingtonHD/oAd_reviewV2.png";
			}
			if (((!(gameStarts <= 12f)) && (!(gameStarts >= 15f))))
			{
				float gameReviewed = PlayerPrefs.GetFloat("ReviewButtonPressen");
				if (gameReviewed == 0f)
				{
					url = "http://www.studio.example/oMessageChannel/CurlingtonHD/oAd_reviewV2.png";
				}
			}
			url2 = "http://www.studio.example/oMessageChannel/CurlingtonHD/oMessageStatus.php";
			WWW www1 = new WWW(url2);
			yield return www1;
			print(www1.text);
			// Status text 1 shows the image, and on the very first start only after an 8.5-second
			// wait.
			if (((www1.error == null) && (www1.text == "1")))
			{
				WWW www = new WWW(url);
				yield return www;
				
				if (www.error == null)
				{
					if (gameStarts == 1f)
					{
						yield return new WaitForSeconds(8.5f);
					}
					
					oMessageImage.animation.Play();
					oMessageImage.texture = www.texture;
					messageButton.enabled = false;
				}
				else
				{
					StartCoroutine(this.refreshLiveview());
				}
				
			}
			else
			{
				// Status 0 shows an image after 8.5 seconds only for start 1, 6, 13 or 14. Other
				// counts load the next image without animating it or hiding the button; any other
				// reply or error shows nothing.
				if (((www1.error == null) && (www1.text == "0")))
				{
					if ((((gameStarts == 1f) || ((!(gameStarts <= 5f)) && (gameStarts < 7f))) || ((!(gameStarts <= 12f)) && (!(gameStarts >= 15f)))))
					{
						WWW wwwB = new WWW(url);
						yield return wwwB;
						yield return new WaitForSeconds(8.5f);
						if (wwwB.error == null)
						{
							oMessageImage.animation.Play();
							oMessageImage.texture = wwwB.texture;
							messageButton.enabled = false;
						}
					}
					else
					{
						url = "http://www.studio.example/oMessageChannel/CurlingtonHD/oAd_nextV2.png";
						WWW wwwC = new WWW(url);
						yield return wwwC;
						if (wwwC.error == null)
						{
							oMessageImage.texture = wwwC.texture;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Unlike Start, this skips the status check and does not retry again if the load fails.
	/// </summary>
	public virtual IEnumerator refreshLiveview()
	{
		print("refresh");
		messageButton.enabled = true;
		yield return new WaitForSeconds(10f);
		
		float gameStarts = PlayerPrefs.GetFloat("GameStarts");
		if (((!(gameStarts <= 2f)) && (gameStarts < 6f)) || (!(gameStarts <= 6f)))
		{
			url = "http://www.studio.example/oMessageChannel/CurlingtonHD/oAd_nextV2.png";
		}
		if (((!(gameStarts <= 5f)) && (!(gameStarts >= 7f))))
		{
			url = "http://www.studio.example/oMessageChannel/CurlingtonHD/oAd_reviewV2.png";
		}
		if (((!(gameStarts <= 12f)) && (!(gameStarts >= 15f))))
		{
			float gameReviewed = PlayerPrefs.GetFloat("ReviewButtonPressen");
			if (gameReviewed == 0f)
			{
				url = "http://www.studio.example/oMessageChannel/CurlingtonHD/oAd_reviewV2.png";
			}
		}
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			oMessageImage.animation.Play();
			oMessageImage.texture = www.texture;
			messageButton.enabled = false;
		}
	}
	public virtual void Main()
	{
	}
}
