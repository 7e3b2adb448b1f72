/*
 * Stand-ins for the camera's two image effects from the engine's standard assets. Nothing is
 * rendered here, so they are plain behaviours that keep their settings: MotionBlur is switched on
 * and off, and GrayscaleEffect keeps the grey-scale amount that the transforms lower.
 */
using UnityEngine;

public class MotionBlur : MonoBehaviour { }

public class GrayscaleEffect : MonoBehaviour
{
	public float effectAmount = 1;
}
