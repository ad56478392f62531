// Plain stand-in for the engine's water renderer (a script on the main camera): it draws nothing;
// the scripts only switch it on and off.
using UnityEngine;

public class RenderWater : MonoBehaviour { }
