/*
 * Keeps a shadow under the active stone each frame, matching its width and depth, and hides the
 * shadow when no active stone exists.
 */
using UnityEngine;

[System.Serializable]
public class stoneShadowRunway : MonoBehaviour
{
	public GameObject stoneShadow;

	public void Update() {
		if (GLOBAL.activeStone) {
			// Offset grows with height: at y 0.2 the shadow sits 0.4 lower in x and 0.45 higher in
			// z than the stone.
			var glitchX = GLOBAL.activeStone.transform.position.x - .1f - (GLOBAL.activeStone.transform.position.y*1.5f);
			var position = transform.position;
			position.x = glitchX;
			transform.position = position;
			var glitchZ = GLOBAL.activeStone.transform.position.z + .15f + (GLOBAL.activeStone.transform.position.y*1.5f);
			position = transform.position;
			position.z = glitchZ;
			transform.position = position;
			var scale = transform.localScale;
			scale.x = GLOBAL.activeStone.transform.localScale.x;
			transform.localScale = scale;
			scale = transform.localScale;
			scale.z = GLOBAL.activeStone.transform.localScale.z;
			transform.localScale = scale;
			stoneShadow.renderer.enabled = true;
		}
		else {
			stoneShadow.renderer.enabled = false;
		}
	}

	public void Main () {
		
	}
}
