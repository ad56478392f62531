/*
 * When enabled, casts a ray forward up to 100 units and stores the hit object's tag globally; if
 * nothing is hit, the stored tag stays as it was.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckComeAround : MonoBehaviour
{
    public virtual void OnEnable()
    {
        RaycastHit hitInfo = default(RaycastHit);
        if (Physics.Raycast(transform.position, Vector3.forward, out hitInfo, 100f))
        {
            GLOBAL.hitObjectNameTag = hitInfo.transform.gameObject.tag;
        }
    }
}
