using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's homing attack. HomingList is null until it is created; targets add themselves
/// once it exists.
/// </summary>
public class HomingAttackControl : MonoBehaviour
{
    public static List<HomingTargetHolder> HomingList;

    public static void UpdateHomingTargets()
    {
        throw new System.NotImplementedException();
    }
}
