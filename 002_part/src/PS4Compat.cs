/*
 * Switches gamepad one between two assigned gamepad profiles on the adapter held by the input
 * manager's singleton object: PS4 when Compat is true, Generic otherwise.
 */
using Luminosity.IO;
using UnityEngine;

public class PS4Compat : MonoBehaviour
{
    public GenericGamepadProfile Generic, PS4;

    public void ChangeValue(bool Compat)
    {
        if (Compat)
            IManagerSingleton.IMInstance.GetComponent<GenericGamepadStateAdapter>().SetProfile(GamepadIndex.GamepadOne, PS4);
        else
            IManagerSingleton.IMInstance.GetComponent<GenericGamepadStateAdapter>().SetProfile(GamepadIndex.GamepadOne, Generic);
    }
}
