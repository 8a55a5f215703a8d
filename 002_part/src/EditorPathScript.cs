/*
 * Editor gizmo that rebuilds path_objs from every descendant transform except itself, in hierarchy
 * order, and draws lines between consecutive points. MoveOnPath follows this list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorPathScript : MonoBehaviour
{
    public List<Transform> path_objs = new List<Transform>();
    public Color rayColor = Color.white;
    Transform[] theArray;

    private void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        // GetComponentsInChildren includes this transform and grandchildren, so nested objects
        // also become waypoints.
        theArray = GetComponentsInChildren<Transform>();
        path_objs.Clear();
        foreach (Transform path_obj in theArray)
        {
            if (path_obj != this.transform)
            {
                path_objs.Add(path_obj);
            }
        }
        for (int i = 0; i < path_objs.Count; i++)
        {
            Vector3 position = path_objs[i].position;
            // The first point gets no sphere or line; each later point is joined to the one before
            // it.
            if (i > 0)
            {
                Vector3 previous = path_objs[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.3f);
            }
        }
    }
}
