using UnityEngine;

/// <summary>
/// The player's after-image effect.
/// </summary>
public class AfterImageControl : MonoBehaviour
{
    /// <summary>
    /// The after images are drawn only while this component is enabled.
    /// </summary>
    public void ToogleAfterImages(bool on)
    {
        enabled = on;
    }
}
