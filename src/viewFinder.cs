/*
 * Pans the main camera sideways with device tilt and keeps the hangar marker over the hangar on
 * screen. Start and FixedUpdate map the landscape orientation into iPadOriantation, and Update
 * reads it to pick the tilt's sign before smoothing the camera's x.
 */
using UnityEngine;
 
[System.Serializable]
public class viewFinder : MonoBehaviour
{
	public Vector3 tilt = Vector3.zero;
	public float smoothTime = 0.3f;
	private float yVelocity;
	public GameObject mainCamera;
	public GameObject marker;
	public GameObject hangarMarker;
	public Transform hangarPosition;
	public GameObject runwayMarker;
	public Transform runwayPosition;
	public GameObject galaxyMarker;
	public GameObject gadgetLabMarker;
	public Transform gadgetLabPosition;
	
	private string iPadOriantation = string.Empty;
	public virtual void Start()
	{
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			iPadOriantation = "left";
		}
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			iPadOriantation = "right";
		}
	}
	public virtual void Update()
	{
		Vector3 markerCoord;
		float tiltOffset = default(float);
		
		// Rect is a value type, so each edited inset is written back. The y value sits 64 pixels
		// below the hangar's screen point.
		if (marker.active == true)
		{
			markerCoord = mainCamera.camera.WorldToScreenPoint(hangarPosition.position);
			Rect guiInset = hangarMarker.guiTexture.pixelInset;
			guiInset.x = markerCoord.x;
			hangarMarker.guiTexture.pixelInset = guiInset;
			
			guiInset = hangarMarker.guiTexture.pixelInset;
			guiInset.y = markerCoord.y - 64f;
			hangarMarker.guiTexture.pixelInset = guiInset;
		}
		// With the clamp below, the x target spans -18 to 25 in left orientation and -35 to 8
		// otherwise.
		tilt.x = Input.acceleration.y * 70f;
		if (iPadOriantation == "left")
		{
			// In "left" orientation tiltOffset is the clamped tilt; otherwise it is its negative,
			// because tiltOffset starts at zero. For example, a tilt of 0.1 gives 7, so the target is
			// -12 or 2.
			tiltOffset = Mathf.Clamp(tilt.x, -30f, 13f);
		}
		else
		{
			tiltOffset -= Mathf.Clamp(tilt.x, -30f, 13f);
		}

		// SmoothDamp carries its speed in yVelocity between frames and eases toward the target
		// over roughly smoothTime seconds.
		float positionX = Mathf.SmoothDamp(mainCamera.transform.position.x, (-tiltOffset - 5f), ref yVelocity, smoothTime);
		mainCamera.transform.position = new Vector3(positionX, mainCamera.transform.position.y, mainCamera.transform.position.z);
	}
	public virtual void FixedUpdate()
	{
		// Face-up, face-down and portrait readings keep the last stored orientation.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			iPadOriantation = "left";
		}
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			iPadOriantation = "right";
		}
	}
	public virtual void Main()
	{
	}
}
