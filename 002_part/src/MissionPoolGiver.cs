/*
 * Persistent singleton holding the chosen mission number and stage name in statics across scene
 * loads. Extra copies destroy themselves; the kept one destroys itself on the Title scene, though
 * the statics keep their values. DgbNumber copies MNumber each frame.
 */
using UnityEngine;

public class MissionPoolGiver : MonoBehaviour {
    public static MissionPoolGiver MIInstance { get; private set; }
    public static int MNumber;
    public static string CurrentStage;
    public int DgbNumber;

    void Awake()
    {
        if (MIInstance == null)
        {
            MIInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }

    
    public void SelectMission(int Mission)
    {
        MNumber = Mission;
    }
    // Update is called once per frame
    private void Update()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Title")
        {
            Destroy(gameObject);
        }
        DgbNumber = MNumber;
    }
}
