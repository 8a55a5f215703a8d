using UnityEngine;

/// <summary>
/// The player's action state: the number of the action running now and the action components
/// that other scripts read.
/// </summary>
public class ActionManager : MonoBehaviour
{
    public int Action;

    public SpecialActionControl Action08;
    public TrickActionControl Action11;
}
