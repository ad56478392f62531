/*
 * Emits smoke for two seconds after starting, then stops the emitter and destroys the object four
 * seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class explodeSmoke : MonoBehaviour {

    public virtual IEnumerator Start () {
       yield return new WaitForSeconds(2);
       this.particleEmitter.emit = false;
       yield return new WaitForSeconds(4);
       Destroy(this.gameObject);
   }
}
