/*
 * Moves the object toward the current waypoint of an EditorPathScript at speed while turning
 * toward it with Slerp. Within reachDistance it advances to the next index, or picks a random one
 * when pathRandom is set, and it wraps to the first waypoint after the last.
 */
using UnityEngine;

public class MoveOnPath : MonoBehaviour
{
    public EditorPathScript PathToFollow;
    public int CurrentWaypointID = 0;
    public float speed;
    public float reachDistance = 1.0f;
    public float rotationSpeed = 5.0f;
    public string pathName;
    public bool pathRandom;


    Vector3 current_position;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Distance is measured before this frame's move, so arrival is detected one frame after
        // the object gets close.
        float distance = Vector3.Distance(PathToFollow.path_objs[CurrentWaypointID].position, transform.position);
        transform.position = Vector3.MoveTowards(transform.position, PathToFollow.path_objs[CurrentWaypointID].position, Time.deltaTime * speed);
        Quaternion rotation = Quaternion.LookRotation(PathToFollow.path_objs[CurrentWaypointID].position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);

        if (distance <= reachDistance)
        {
            if (pathRandom==false)
            {
                CurrentWaypointID++;
            }
            else
            {
                // A random pick can choose the same waypoint again.
                CurrentWaypointID = Random.Range(0, PathToFollow.path_objs.Count);
            }
        }

        // Wraps sequential paths back to the first point after the last.
        if (CurrentWaypointID >= PathToFollow.path_objs.Count)
        {
            CurrentWaypointID = 0;
        }

    }
}
