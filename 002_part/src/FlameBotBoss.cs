/*
 * Runs a hovering boss that loops through four movement states: idling on the ground while firing
 * a flamethrower at the player, rising to hover height, flying to the next waypoint while dropping
 * bomb bursts, then landing. Update advances the action and weapon timers only while the boss is
 * in action, and resets it when it leaves action after having run. FixedUpdate runs the current
 * state's method, which sets the rigidbody velocity and turns the boss. Each state change goes
 * through ChangeActions, which zeroes both timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlameBotBoss : MonoBehaviour
{
    BossMainScript BossMain;
    PlayerBhysics Player;
    bool BossInAction;
    Rigidbody BossRBody;

    public float HoverHeightMax = 9f;
    public float HoverHeightMin = 2f;
    public float HoverRaiseSpeed = 5f;

    public float MovementSpeed = 15f;
    public float MovementCompletitionRadious = 6f;

    /// <summary>
    /// Index into WayPoints. It is advanced before every flight, so after ResetBoss the first
    /// flight goes to waypoint 1.
    /// </summary>
    int CurrentWaypointNo = 0;
    Transform CurrentWaypoint;

    public float IdlePause = 5f;

    public float RotationSpeed = 5f;
    public float FTFiringTurningMultipiler = 1f;

    float timer;
    public Actions CurrentActions;
    public enum Actions
    {
        Idle,
        Moving,
        Raising,
        Landing
    }

    [Header("Movement")]
    public Transform[] WayPoints;

    [Header("Weapons")]
    public EggGun FlameThrower;
    public float FTFireDelay;
    public float FTTriggerHold;

    public EggGun[] BombLanuchers;
    public float BombFireDelay;
    public float BombBurstDelay;
    /// <summary>
    /// Paces the weapons within a state: it times the flamethrower window while idle and the delay
    /// between bomb bursts while moving. ChangeActions zeroes it.
    /// </summary>
    float weaponTimer;



    // Start is called before the first frame update
    void Start()
    {
        BossRBody = GetComponent<Rigidbody>();
        BossMain = GetComponent<BossMainScript>();
        Player = FindObjectOfType<PlayerBhysics>();
    }

    // Update is called once per frame
    void Update()
    {
        BossInAction = BossMain.BossState == BossMainScript.BossEggState.InAction;

        if (BossInAction)
        {
            timer += Time.deltaTime;
            weaponTimer += Time.deltaTime;
        }
        else
        {
            // A positive timer shows the boss has run since its last reset, so ResetBoss runs once
            // rather than every frame while the boss is out of action.
            if(timer > 0)
            {
                ResetBoss();
            }
        }
    }

    private void FixedUpdate()
    {
        if (BossInAction)
        {
            switch (CurrentActions)
            {
                case Actions.Idle:
                    Idle();
                    break;

                case Actions.Moving:
                    Moving();
                    break;

                case Actions.Raising:
                    Raising();
                    break;

                case Actions.Landing:
                    Landing();
                    break;

                default:
                    break;
            }
        }
    }

    void Raising()
    {
        // Height is measured from the arena center. The boss rises at a constant speed until it
        // reaches HoverHeightMax, turning toward the next waypoint on the way.
        if(transform.position.y - BossMain.ArenaCenter.position.y < HoverHeightMax)
        {
            Vector3 dir = CurrentWaypoint.position - transform.position; dir.y = 0;
            BossRBody.velocity = Vector3.up * HoverRaiseSpeed;
            Quaternion rotation = Quaternion.LookRotation(dir.normalized);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * RotationSpeed);
        }
        else
        {
            BossRBody.velocity *= 0;
            ChangeActions(Actions.Moving);
        }
    }

    void Landing()
    {
        if(transform.position.y - BossMain.ArenaCenter.position.y > HoverHeightMin)
        {
            Vector3 dir = Player.transform.position - transform.position; dir.y = 0;
            BossRBody.velocity = Vector3.down * HoverRaiseSpeed;
            Quaternion rotation = Quaternion.LookRotation(dir.normalized);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * RotationSpeed);
        }
        else
        {
            BossRBody.velocity *= 0;
            ChangeActions(Actions.Idle);
        }
    }

    void Moving()
    {
        Vector3 dir = CurrentWaypoint.position - transform.position; dir.y = 0;
        // Arrival is checked on the flattened distance, so height does not count toward reaching
        // the waypoint radius.
        if (dir.sqrMagnitude > MovementCompletitionRadious * MovementCompletitionRadious)
        {
            BossRBody.velocity = dir.normalized * MovementSpeed;

            Quaternion rotation = Quaternion.LookRotation(dir.normalized);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * RotationSpeed);

            if (weaponTimer > BombFireDelay)
            {
                Debug.Log("InitiateBombs");
                StartCoroutine(BombBurst());
                weaponTimer = 0;
            }

        }
        else
        {
            BossRBody.velocity *= 0;
            ChangeActions(Actions.Landing);
        }
    }

    void Idle()
    {
        if(timer < IdlePause)
        {
            Vector3 dir = Player.transform.position - transform.position; dir.y = 0;
            float rotationSpeed = RotationSpeed;
            BossRBody.velocity *= 0;

            // The flamethrower is triggered every physics step inside the window from FTFireDelay
            // to FTFireDelay + FTTriggerHold, with turning scaled by the multiplier. After the
            // window, weaponTimer restarts the delay. For example, with a delay of 1 and a hold of
            // 2, it fires from 1 s to 3 s, then again from 4 s to 6 s.
            if (weaponTimer > FTFireDelay && weaponTimer < FTFireDelay + FTTriggerHold)
            {
                rotationSpeed *= FTFiringTurningMultipiler;
                FlameThrower.GunTrigger();
            }
            else if(weaponTimer > FTFireDelay + FTTriggerHold)
            {
                weaponTimer = 0;
            }

            Quaternion rotation = Quaternion.LookRotation(dir.normalized);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
        }
        else
        {
            BossRBody.velocity *= 0;
            MoveToTheNextWaypoint();
            ChangeActions(Actions.Raising);
        }
    }

    void ChangeActions(Actions ChangeToAction)
    {
        timer = 0;
        weaponTimer = 0;
        CurrentActions = ChangeToAction;
    }

    void MoveToTheNextWaypoint()
    {
        CurrentWaypointNo++;
        if (CurrentWaypointNo > WayPoints.Length - 1)
        {
            // Wraps past the end of the array. With 4 waypoints, index 4 becomes 0.
            CurrentWaypointNo -= WayPoints.Length;
        }
        CurrentWaypoint = WayPoints[CurrentWaypointNo];
    }

    void ResetBoss()
    {
        Debug.Log("ResetBoss");
        CurrentWaypointNo = 0;
        CurrentWaypoint = WayPoints[0];

        ChangeActions(Actions.Idle);
    }

    IEnumerator BombBurst()
    {
        // Each launcher fires after its own BombBurstDelay wait, so a burst lasts the number of
        // launchers times the delay.
        for (int I = 0; I < BombLanuchers.Length; I++)
        {
            Debug.Log("Fire " + I);
            yield return new WaitForSeconds(BombBurstDelay);
            BombLanuchers[I].GunTrigger();
        }
    }

}
