/*
 * Asset listing characters, each pairing a name with its pose sprites.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "Characters", menuName = "SonicGT/CutScenes/Characters")]
public class DialogCharacters : ScriptableObject
{
    public CharUI[] Character;
}
[System.Serializable]
public class CharUI
{
    public string name;
    public Sprite[] poses;
}
