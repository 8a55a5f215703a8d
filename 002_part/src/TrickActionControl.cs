using UnityEngine;

/// <summary>
/// The player's trick action (action 11); TrickEffects is switched from the options.
/// </summary>
public class TrickActionControl : MonoBehaviour
{
    public bool TrickEffects;
}
