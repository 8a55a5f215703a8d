/*
 * Each frame applies mouse-driven rotation, then overwrites the object's Euler angles with the
 * main camera's pitch and yaw and zero roll.
 */
using UnityEngine;


public class RotateCamera : MonoBehaviour {
    void Start () {
    }

    private float MouseRotateSpeed = 80.0f;
    void Update () {
        float xRot = Input.GetAxis("Mouse X") * MouseRotateSpeed * Time.deltaTime;
        float yRot = Input.GetAxis("Mouse Y") * MouseRotateSpeed * Time.deltaTime;
        transform.Rotate(-yRot, xRot, 0);

        Vector3 main = Camera.main.transform.eulerAngles;
        transform.eulerAngles = new Vector3(main.x,main.y,0.0f);
    }
}
