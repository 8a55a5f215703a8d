/*
 * Asset holding voice clip arrays for races, with an L and a W array for each racer character. New
 * assets are created from the editor's asset menu.
 */
using UnityEngine;

    [CreateAssetMenu(fileName = "New Voices", menuName = "SonicGT/Character/Racer Voices")]
public class RacerMissionVoices : ScriptableObject
{
    public AudioClip[] RacingSonicL;
    public AudioClip[] RacingSonicW;

    public AudioClip[] RacingMightyL;
    public AudioClip[] RacingMightyW;

    public AudioClip[] RacingShadowL;
    public AudioClip[] RacingShadowW;

    public AudioClip[] RacingMetalL;
    public AudioClip[] RacingMetalW;

    public AudioClip[] RacingRayL;
    public AudioClip[] RacingRayW;
}
