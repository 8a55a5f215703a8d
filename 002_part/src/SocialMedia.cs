/*
 * Three UI-callable methods, each opening a fixed external page in the system browser through
 * Application.OpenURL.
 */
using UnityEngine;

public class SocialMedia : MonoBehaviour
{
    public void Discord()
    {
        Application.OpenURL("https://discord.gg/ExampleInvite");
    }

    public void Youtube()
    {
        Application.OpenURL("http://www.youtube.com/c/ExampleChannel");
    }

    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/ExampleUser");
    }

}
