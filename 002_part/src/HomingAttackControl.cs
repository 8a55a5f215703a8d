using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's homing attack. HomingList is null until it is created; targets add themselves
/// once it exists.
/// </summary>
public class HomingAttackControl : MonoBehaviour
{
    public static List<HomingTargetHolder> HomingList;

    /// <summary>
    /// Rebuilds the list from the targets active in the scene.
    /// </summary>
    public static void UpdateHomingTargets()
    {
        HomingList = new List<HomingTargetHolder>(FindObjectsOfType<HomingTargetHolder>());
    }
}
