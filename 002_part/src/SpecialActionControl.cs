using UnityEngine;

/// <summary>
/// The player's special action (action 8); selectedAction says which one the character has.
/// </summary>
public class SpecialActionControl : MonoBehaviour
{
    public SpecialAction selectedAction;
}
