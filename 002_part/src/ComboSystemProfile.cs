using UnityEngine;

/// <summary>
/// Editor-created asset holding a character's combo names, three phases per combo kind.
/// </summary>
[CreateAssetMenu(fileName = "New Combo Profile", menuName = "Character/Combo Profile")]
public class ComboSystemProfile : ScriptableObject
{
    public string SpeedPh1, SpeedPh2, SpeedPh3;
    public string RailPh1, RailPh2, RailPh3;
    public string EnemyPh1, EnemyPh2, EnemyPh3;
    public string RingPh1, RingPh2, RingPh3;
    public string TrickPh1, TrickPh2, TrickPh3;
}
