using UnityEngine;

/// <summary>
/// Editor-created asset holding the combo settings shared by every character. ComboReleases is
/// sorted by rising Threshold.
/// </summary>
[CreateAssetMenu(fileName = "New Combo General Profile", menuName = "Character/Combo General Profile")]
public class ComboSystemProfileGeneral : ScriptableObject
{
    public float secondStarDivider;
    public ComboRelease[] ComboReleases;

    [System.Serializable]
    public class ComboRelease
    {
        public int Threshold;
        public string Name;
        public Color EffectColor;
    }
}
