using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boss that owns the SB_Boss_Pin pins; each pin adds itself to Pins.
/// </summary>
public class EggJammerBehaviour : MonoBehaviour
{
    public List<SB_Boss_Pin> Pins;

    public BossStage CurrentPhase;

    [System.Serializable]
    public class BossStage
    {
        public float PinConectionDistance;
    }
}
