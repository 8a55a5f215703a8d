using UnityEngine;

/// <summary>
/// One red ring under a RedRingController. The player touching it counts it and hides it, so the
/// controller's radar skips it.
/// </summary>
public class RedRingUniqueSpawner : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            RedRingController.RedRingCount++;
            gameObject.SetActive(false);
        }
    }
}
