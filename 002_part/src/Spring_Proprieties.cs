using UnityEngine;

/// <summary>
/// A spring pad's launch data. The launch goes along the spring's up, from its first child.
/// </summary>
public class Spring_Proprieties : MonoBehaviour
{
    public float SpringForce;

    [Header("Additive")]
    public bool IsAdditive;
    public bool AdditveInvertDir;
    public float SpringAditivePlayerLoss;
    public float SpringAditiveInfluence;
}
