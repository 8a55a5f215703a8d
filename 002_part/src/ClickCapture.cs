/*
 * While the left mouse button is held, reselects this object's Button every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickCapture : MonoBehaviour {

	void Update ()
	{
		if (Input.GetMouseButton(0))
		{
            GetComponent<Button>().Select();
		}
	}
}
