using UnityEngine;

/// <summary>
/// The player's input component.
/// </summary>
public class PlayerBinput : MonoBehaviour
{
    /// <summary>
    /// Reads the movement sensitivity again after the options have changed it.
    /// </summary>
    public void GetNewSens()
    {
        throw new System.NotImplementedException();
    }
}
