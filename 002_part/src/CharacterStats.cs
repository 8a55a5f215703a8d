using UnityEngine;

/// <summary>
/// Editor-created asset holding a character's data.
/// </summary>
[CreateAssetMenu(fileName = "New Character Stats", menuName = "Character/Character Stats")]
public class CharacterStats : ScriptableObject
{
    public Sprite RaceUIIcon;
}
