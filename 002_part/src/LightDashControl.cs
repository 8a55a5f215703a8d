using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's light dash. Ringlist is null until it is created; rings add themselves at Start
/// if it exists.
/// </summary>
public class LightDashControl : MonoBehaviour
{
    public static List<RingHolder> Ringlist;

    /// <summary>
    /// Rebuilds the list from the rings active in the scene that can be dashed along.
    /// </summary>
    public static void UpdateRingTargets()
    {
        Ringlist = new List<RingHolder>();
        foreach (RingHolder ring in FindObjectsOfType<RingHolder>())
        {
            if (ring.canHome)
            {
                Ringlist.Add(ring);
            }
        }
    }
}
