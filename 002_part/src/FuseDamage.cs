/*
 * Watches the animator's base layer; once it reaches the named state, it turns off the box
 * collider, sets triggrered, marks every listed turret Disabled and turns itself off, so this runs
 * once.
 */
using UnityEngine;

public class FuseDamage : MonoBehaviour
{
    public string animationState; //the state you want to check
    private Animator animatore;
    public GameObject[] enemies;
    public bool triggrered;
    Collider Spring;

    void Start()
    {
        animatore = GetComponent<Animator>();
        Spring = GetComponent<BoxCollider>();
    }

    void Update()
    {
        if (animatore.GetCurrentAnimatorStateInfo(0).IsName(animationState))
        {
            Spring.enabled = false;
            triggrered = true;

            foreach (GameObject enemy in enemies)
            {
                enemy.GetComponent<EggTurretController>().Disabled = true;
            }
            this.enabled = false;
        }
    }
}
