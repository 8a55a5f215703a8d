/*
 * Shows one poses sprite on this UI Image, starting at index 0, mirroring it when Left is set at
 * Start and swapping when pose changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class Char_Poses : MonoBehaviour
{
    [SerializeField] Sprite[] poses;
    Image spriterender;
    public int pose = 0;
    public bool Left = false;
    RectTransform rectTransform;
    int currentPose = 0;

    void Start()
    {
        spriterender = GetComponent<Image>();
        rectTransform = GetComponent<RectTransform>();
        spriterender.sprite = poses[0];
        Vector3 scale = rectTransform.localScale;
        if(Left)
        {
            scale.x = -scale.x;
        }
        rectTransform.localScale = scale;
    }

    // Update is called once per frame
    void Update()
    {
        // Indices at or past the array length are ignored, keeping the last sprite.
        if(pose != currentPose && pose < poses.Length)
        {
            spriterender.sprite = poses[pose];
            currentPose = pose;
        }
    }
}
