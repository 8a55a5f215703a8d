/*
 * Spins a UI element about its z axis at RotatingSpeed degrees per second.
 */
using UnityEngine;

public class RotateUIThing : MonoBehaviour {

    public RectTransform SolidRotator;
    public float RotatingSpeed;

    void Update ()
    {
        SolidRotator.Rotate(0, 0, RotatingSpeed * Time.deltaTime);
	}
}
