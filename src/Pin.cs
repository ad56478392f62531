/*
 * Lowers each pin's centre of mass 0.2 units below its origin, so it tips less easily.
 */
using System;
using UnityEngine;

[Serializable]
public class Pin : MonoBehaviour
{
    public virtual void Start()
    {
        rigidbody.centerOfMass = new Vector3(0f, -0.2f, 0f);
    }
}
