using UnityEngine;

/// <summary>
/// Sits on the object that holds the input manager, so other scripts can reach its components.
/// </summary>
public class IManagerSingleton : MonoBehaviour
{
    public static IManagerSingleton IMInstance;

    private void Awake()
    {
        IMInstance = this;
    }
}
