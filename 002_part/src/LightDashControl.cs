using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's light dash. Ringlist is null until it is created; rings add themselves at Start
/// if it exists.
/// </summary>
public class LightDashControl : MonoBehaviour
{
    public static List<RingHolder> Ringlist;

    public static void UpdateRingTargets()
    {
        throw new System.NotImplementedException();
    }
}
