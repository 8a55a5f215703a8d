using UnityEngine;

/// <summary>
/// The player's input component.
/// </summary>
public class PlayerBinput : MonoBehaviour
{
    [Header("Sensitivity")]
    public float SensitivityX;
    public float SensitivityY;

    /// <summary>
    /// Reads the movement sensitivity again after the options have changed it. The keys are the
    /// ones InitialEvents seeds; until the options store floats under them, the values set here
    /// are kept.
    /// </summary>
    public void GetNewSens()
    {
        SensitivityX = PlayerPrefs.GetFloat("MovXSenstivity", SensitivityX);
        SensitivityY = PlayerPrefs.GetFloat("MovYSenstivity", SensitivityY);
    }
}
