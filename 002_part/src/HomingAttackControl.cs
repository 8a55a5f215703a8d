using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's homing attack. The player creates an empty HomingList when it wakes; targets add
/// themselves once it exists.
/// </summary>
public class HomingAttackControl : MonoBehaviour
{
    public static List<HomingTargetHolder> HomingList;

    private void Awake()
    {
        HomingList = new List<HomingTargetHolder>();
    }

    /// <summary>
    /// Creates the list where none exists yet.
    /// </summary>
    public static void UpdateHomingTargets()
    {
        if (HomingList == null)
        {
            HomingList = new List<HomingTargetHolder>();
        }
    }
}
