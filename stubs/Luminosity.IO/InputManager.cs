// Stand-in for Luminosity InputManager's static input API: for now it reads the host's input state through UnityEngine.Input, the same for every player.
using System;
using UnityEngine;

namespace Luminosity.IO
{
    // The members are declared directly on this class: PhotoMode imports them with "using static".
    public static class InputManager
    {
        public static Vector3 mousePosition
        {
            get { return Input.mousePosition; }
        }

        public static bool GetButton(string name, PlayerID playerID = PlayerID.One)
        {
            return Input.GetButton(name);
        }

        public static bool GetButtonDown(string name, PlayerID playerID = PlayerID.One)
        {
            return Input.GetButtonDown(name);
        }

        public static float GetAxis(string name, PlayerID playerID = PlayerID.One)
        {
            return Input.GetAxis(name);
        }

        public static bool GetKey(KeyCode key)
        {
            return Input.GetKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Input.GetKeyDown(key);
        }

        public static bool GetMouseButton(int button)
        {
            return Input.GetMouseButton(button);
        }

        public static InputAction GetAction(string controlSchemeName, string actionName)
        {
            throw new NotImplementedException("Luminosity control schemes and their actions are not modelled yet.");
        }
    }
}
