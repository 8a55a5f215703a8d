// Stand-in for Luminosity InputManager's input action: it holds its bindings.
using System.Collections.Generic;

namespace Luminosity.IO
{
    public class InputAction
    {
        public List<InputBinding> Bindings { get; } = new List<InputBinding>();
    }
}
