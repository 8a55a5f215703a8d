using UnityEngine;

public class RingHolder : MonoBehaviour
{
    public bool canHome = true;
    // Start is called before the first frame update
    void Start()
    {
        // Only registers if the list exists at Start, and never later.
        if(LightDashControl.Ringlist != null && canHome)
        {
            LightDashControl.Ringlist.Add(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // All rings share one rotation so they spin in step.
        transform.rotation = RingSync.RingRotation;
    }
}
