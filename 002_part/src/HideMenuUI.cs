using UnityEngine;

/// <summary>
/// Hold Left Alt and press G to show or hide this canvas. The object itself keeps running.
/// </summary>
public class HideMenuUI : MonoBehaviour
{
    private Canvas canvas;
    // Start is called before the first frame update
    void Start()
    {
        canvas = GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftAlt))
        {
            if (Input.GetKeyDown(KeyCode.G))
            {
                canvas.enabled = !canvas.enabled;
            }
        }
    }
}
