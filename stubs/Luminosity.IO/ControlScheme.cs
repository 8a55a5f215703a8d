// Stand-in for Luminosity InputManager's control scheme: a named set of input actions.
using System;
using System.Collections.Generic;

namespace Luminosity.IO
{
    [Serializable]
    public class ControlScheme
    {
        public string Name;
        public List<InputAction> Actions = new List<InputAction>();

        public InputAction GetAction(string name)
        {
            return Actions.Find(action => action.Name == name);
        }
    }
}
