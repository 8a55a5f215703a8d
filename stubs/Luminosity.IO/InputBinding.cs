// Stand-in for Luminosity InputManager's input binding: it holds the dead zone, sensitivity and invert settings the options screens change.
namespace Luminosity.IO
{
    public class InputBinding
    {
        public float DeadZone { get; set; }
        public float Sensitivity { get; set; }
        public bool Invert { get; set; }
    }
}
