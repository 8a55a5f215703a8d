using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's light dash. The player creates an empty Ringlist when it wakes; rings add
/// themselves at Start if it exists.
/// </summary>
public class LightDashControl : MonoBehaviour
{
    public static List<RingHolder> Ringlist;

    private void Awake()
    {
        Ringlist = new List<RingHolder>();
    }

    /// <summary>
    /// Creates the list where none exists yet.
    /// </summary>
    public static void UpdateRingTargets()
    {
        if (Ringlist == null)
        {
            Ringlist = new List<RingHolder>();
        }
    }
}
