using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component changes nothing at runtime.
/// </summary>
public class RedRingControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
