// Stand-in for Luminosity InputManager's generic gamepad adapter: it keeps the profile set for each gamepad; it reads no gamepad.
using UnityEngine;

namespace Luminosity.IO
{
    public class GenericGamepadStateAdapter : MonoBehaviour
    {
        private GenericGamepadProfile[] m_profiles = new GenericGamepadProfile[4];

        public void SetProfile(GamepadIndex gamepad, GenericGamepadProfile profile)
        {
            m_profiles[(int)gamepad] = profile;
        }

        public GenericGamepadProfile GetProfile(GamepadIndex gamepad)
        {
            return m_profiles[(int)gamepad];
        }
    }
}
