/// <summary>
/// Plain data holder for story progress, character unlocks and per-level mission unlock flags.
/// </summary>
public class GameProgression
{
    public int StoryModeProgression;

    public bool
        MightyUnlocked,
        RayUnlocked,
        ShadowUnlocked,
        MetalUnlocked;

    public bool
        [] OceanParadiseMissionUnlocks,
        HillTopMissionUnlocks;
}
