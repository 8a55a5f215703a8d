using UnityEngine;

public class LightColorLerp : MonoBehaviour
{
    Light TargetLight;
    public float ChangeSpeed; 
    public Color ColorA;
    public Color ColorB;
    // Start is called before the first frame update
    void Start()
    {
        TargetLight = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        // Swings 0 to 1 on unscaled time, so the pulse continues while paused. ChangeSpeed scales
        // the frequency.
        float _lerp = 0.5f + Mathf.Sin((Time.unscaledTime*3.15f + 4.7f) * ChangeSpeed) * 0.5f;
        TargetLight.color = Color.Lerp(ColorA, ColorB, _lerp);
    }
}
