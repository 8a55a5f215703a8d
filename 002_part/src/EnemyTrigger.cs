/*
 * Counts the active enemies in TriggerEnemies every frame. Once none are active, it sets
 * ObjectToTrigger to OnTriggerEnable; Start first sets it to the opposite state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Luminosity.IO;

public class EnemyTrigger : MonoBehaviour
{
    [SerializeField]
    private GameObject[] TriggerEnemies;

    [SerializeField]
    private GameObject ObjectToTrigger;
    public bool OnTriggerEnable;
    int counter;
    void Start()
    {
        ObjectToTrigger.SetActive(!OnTriggerEnable);
    }


    void Update()
    {
        counter = 0;
        for (int i = 0; i < TriggerEnemies.Length; i++)
        {
            if (TriggerEnemies[i].activeSelf)
            {
                counter++;
            }
        }
        // An empty TriggerEnemies array triggers on the first frame, and the state is reapplied
        // every frame after that.
        if (counter == 0)
        {
            ObjectToTrigger.SetActive(OnTriggerEnable);
        }
    }
}
