// Stand-in for Luminosity InputManager: the scene object holding the control schemes, and the static input API that reads the host's input state through them.
using System.Collections.Generic;
using UnityEngine;

namespace Luminosity.IO
{
    // The static members are declared directly on this class: PhotoMode imports them with "using static".
    public class InputManager : MonoBehaviour
    {
        /// <summary>Player One uses the first scheme.</summary>
        public List<ControlScheme> ControlSchemes = new List<ControlScheme>();

        private static InputManager m_instance;

        private void Awake()
        {
            m_instance = this;
        }

        /// <summary>The action of that name in the player's scheme; null without an InputManager or such an action.</summary>
        private static InputAction PlayerAction(string name, PlayerID playerID)
        {
            if (m_instance == null || (int)playerID >= m_instance.ControlSchemes.Count)
            {
                return null;
            }
            return m_instance.ControlSchemes[(int)playerID].GetAction(name);
        }

        public static Vector3 mousePosition
        {
            get { return Input.mousePosition; }
        }

        // A name that no action of the player's scheme has reads the host's axis or button of that name as it is.
        public static bool GetButton(string name, PlayerID playerID = PlayerID.One)
        {
            InputAction action = PlayerAction(name, playerID);
            return action != null ? action.GetButton() : Input.GetButton(name);
        }

        public static bool GetButtonDown(string name, PlayerID playerID = PlayerID.One)
        {
            InputAction action = PlayerAction(name, playerID);
            return action != null ? action.GetButtonDown() : Input.GetButtonDown(name);
        }

        public static float GetAxis(string name, PlayerID playerID = PlayerID.One)
        {
            InputAction action = PlayerAction(name, playerID);
            return action != null ? action.GetAxis() : Input.GetAxis(name);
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

        /// <summary>Null when there is no such scheme or action.</summary>
        public static InputAction GetAction(string controlSchemeName, string actionName)
        {
            if (m_instance == null)
            {
                return null;
            }
            ControlScheme scheme = m_instance.ControlSchemes.Find(s => s.Name == controlSchemeName);
            return scheme != null ? scheme.GetAction(actionName) : null;
        }
    }
}
