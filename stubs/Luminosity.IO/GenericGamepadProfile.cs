// Stand-in for Luminosity InputManager's gamepad profile asset: the scripts only hand it on, so it holds nothing.
using UnityEngine;

namespace Luminosity.IO
{
    public class GenericGamepadProfile : ScriptableObject
    {
    }
}
