using UnityEngine;

/// <summary>
/// Editor-created asset holding a character's data.
/// </summary>
[CreateAssetMenu(fileName = "New Character Stats", menuName = "SonicGT/Character/Character Stats")]
public class CharacterStats : ScriptableObject
{
    public Sprite RaceUIIcon;
}
