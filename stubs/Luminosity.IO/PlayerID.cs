// Stand-in for Luminosity InputManager's player index.
namespace Luminosity.IO
{
    public enum PlayerID
    {
        One
    }
}
