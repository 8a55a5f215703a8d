using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Luminosity.IO;
using Luminosity.IO.Examples;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class RaceLine : MonoBehaviour
{
    public Color rayColor = Color.red;
    Transform[] theArray;
    public List<Transform> path_objs = new List<Transform>();
    public int FinishLine;
    bool Debug = true;


    void OnDrawGizmos()
    {
        if (Debug)
        {
            Gizmos.color = rayColor;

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

                if (i > 0)
                {
                    Gizmos.DrawLine(path_objs[i - 1].position, position);
                    Gizmos.DrawWireSphere(position, .3f);
                }
            }
        }
    }

}
