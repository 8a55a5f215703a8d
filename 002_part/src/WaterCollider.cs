using UnityEngine;

/// <summary>
/// A water surface that splashes where something enters or leaves it.
/// </summary>
public class WaterCollider : MonoBehaviour
{
    public GameObject Splash;

    public void MakeASplash(Vector3 position)
    {
        Instantiate(Splash, position, Quaternion.identity);
    }
}
