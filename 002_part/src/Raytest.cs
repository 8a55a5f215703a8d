/*
 * Runs in the editor as well and only draws debug output. It casts forward up to Range; on each
 * hit it turns along the surface and casts again from just off it, adding up hit distances to
 * trace a path that crawls over geometry. The end point is marked in blue with a black line from
 * the start. Times counts hits and Hit keeps the last normal.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Raytest : MonoBehaviour
{
    public float Range = 10,Range2 = 1;
    public Quaternion Rotation;
    public Vector3 Hit;
    RaycastHit hit;
    public int Times;

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(transform.position, transform.forward * Range, Color.red);
        Times = 0;

        Debug.DrawRay(transform.position, -transform.right * Range, Color.white);

        // Rotating -Vector3.right by the forward/up look rotation gives the object's left axis,
        // drawn in cyan.
        Vector3 _plane = Quaternion.LookRotation(transform.forward, transform.up) * -Vector3.right;
        Debug.DrawRay(transform.position, _plane * Range, Color.cyan);

        if (Physics.Raycast(transform.position, transform.forward, out hit, Range))
        {
            float _dist = 0;

            Vector3 _lastPos = transform.position;
            Vector3 _lasthitdir = transform.forward;

            Vector3 _hitdir = transform.forward * Range;

            do
            {
                Times++;
                _dist += hit.distance;

                Hit = hit.normal;
                _lasthitdir = _hitdir;

                Debug.DrawRay(hit.point, hit.normal, Color.green);

                Debug.DrawRay(hit.point, -transform.right, Color.white);

                // Crossing the normal with the left axis gives a direction along the surface
                // within the forward–up plane. When the normal is parallel to that axis the cross
                // is zero, so transform.up is used instead.
                _hitdir = Vector3.Cross(hit.normal, -transform.right);

                if(_hitdir.sqrMagnitude == 0)
                {
                    Debug.Log("EQUALZERO");
                    _hitdir = Vector3.Cross(hit.normal, transform.up);
                }

                Debug.Log(Vector3.Dot(transform.up, hit.normal));
                
                // When the normal tilts more than about 41° from up (dot below 0.75), the next
                // direction becomes the normal plus the direction of travel into this hit.
                if(Vector3.Dot(transform.up, hit.normal) < 0.75f)
                {
                    Debug.Log("true");
                    _hitdir = hit.normal + (hit.point - _lastPos).normalized;
                    Debug.DrawRay(hit.point + hit.normal * 0.2f, _hitdir, Color.red);
                }


                _lastPos = hit.point;
                Debug.DrawRay(hit.point + hit.normal * Range2, _hitdir * (Range - _dist), Color.magenta);
            } while (_dist > Range ? false : Physics.Raycast(hit.point + hit.normal*Range2, _hitdir * (Range - _dist), out hit, Range));

            Vector3 _final;
            // If distance remains, the end point continues along the last direction. Otherwise the
            // negative remainder steps back along the previous direction; for example, Range 10
            // and _dist 12 end 2 units back from the last hit.
            if((Range - _dist) > 0)
            {
                _final = _lastPos + _hitdir.normalized * (Range - _dist);
            }
            else
            {
                _final = _lastPos + _lasthitdir.normalized * (Range - _dist);
            }
            Debug.DrawRay(_lastPos, _hitdir * (Range - _dist), Color.white);


            Debug.DrawRay(_lastPos, Vector3.up, Color.cyan);

            Debug.DrawRay(_final, Vector3.up, Color.blue);

            Debug.DrawRay(transform.position + transform.up * 0.01f, _final - transform.position, Color.black);
        }
    }
}
