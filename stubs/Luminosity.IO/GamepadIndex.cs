// Stand-in for Luminosity InputManager's gamepad index.
namespace Luminosity.IO
{
    public enum GamepadIndex
    {
        GamepadOne
    }
}
