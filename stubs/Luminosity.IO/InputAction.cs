// Stand-in for Luminosity InputManager's input action: a named action read through its bindings.
using System;
using System.Collections.Generic;

namespace Luminosity.IO
{
    [Serializable]
    public class InputAction
    {
        public string Name;

        public List<InputBinding> Bindings { get; } = new List<InputBinding>();

        /// <summary>The first binding that gives a value other than zero wins.</summary>
        public float GetAxis()
        {
            foreach (InputBinding binding in Bindings)
            {
                float value = binding.GetAxis();
                if (value != 0f)
                {
                    return value;
                }
            }
            return 0f;
        }

        public bool GetButton()
        {
            return Bindings.Exists(binding => binding.GetButton());
        }

        public bool GetButtonDown()
        {
            return Bindings.Exists(binding => binding.GetButtonDown());
        }
    }
}
