using UnityEngine;

/// <summary>
/// The player's after-image effect.
/// </summary>
public class AfterImageControl : MonoBehaviour
{
    public void ToogleAfterImages(bool on)
    {
        throw new System.NotImplementedException();
    }
}
