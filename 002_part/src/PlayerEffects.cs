using UnityEngine;

/// <summary>
/// The player's visual effects that the options switch on and off: the trails and the after
/// images.
/// </summary>
public class PlayerEffects : MonoBehaviour
{
    public AfterImageControl AfterImages;
    public GameObject[] Trails;

    /// <summary>
    /// Index 0 is the body trail and 1 the shoes trail.
    /// </summary>
    public void ToogleTrails(int index, bool on)
    {
        Trails[index].SetActive(on);
    }
}
