/*
 * Hides the player and camera marker objects when the scene loads; their transforms remain
 * readable.
 */
using UnityEngine;

public class LevelOutroItems : MonoBehaviour
{
    public Transform PlayerPos;
    public Transform CameraPos;

    private void Awake()
    {
        PlayerPos.gameObject.SetActive(false);
        CameraPos.gameObject.SetActive(false);
    }
}
