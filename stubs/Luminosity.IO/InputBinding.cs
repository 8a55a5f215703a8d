// Stand-in for Luminosity InputManager's input binding: what the action is bound to, and the dead zone, sensitivity and invert applied to it.
using System;
using UnityEngine;

namespace Luminosity.IO
{
    [Serializable]
    public class InputBinding
    {
        /// <summary>The host's named axis or button this binding reads; when empty, it reads the keys below.</summary>
        public string Control;
        public KeyCode Positive;

        public float DeadZone { get; set; }
        public float Sensitivity { get; set; } = 1f;
        public bool Invert { get; set; }

        /// <summary>Values inside the dead zone read as 0; the rest are scaled by the sensitivity and turned round when inverted.</summary>
        public float GetAxis()
        {
            float raw = string.IsNullOrEmpty(Control)
                ? (Input.GetKey(Positive) ? 1f : 0f)
                : Input.GetAxis(Control);
            if (Mathf.Abs(raw) < DeadZone)
            {
                return 0f;
            }
            return (Invert ? -raw : raw) * Sensitivity;
        }

        public bool GetButton()
        {
            return string.IsNullOrEmpty(Control) ? Input.GetKey(Positive) : Input.GetButton(Control);
        }

        public bool GetButtonDown()
        {
            return string.IsNullOrEmpty(Control) ? Input.GetKeyDown(Positive) : Input.GetButtonDown(Control);
        }
    }
}
