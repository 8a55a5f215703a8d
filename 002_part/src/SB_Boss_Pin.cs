// SB_Boss_Pin.cs
using UnityEngine;
using System;

/// <summary>
/// A pin fired by the boss. It flies on its Rigidbody until a ground hit is found, then fixes
/// itself in place and links arcs to pins that have already landed within a distance band.
/// </summary>
public class SB_Boss_Pin : MonoBehaviour
{
  public float ArcColisionRadious = 3f;
  public float MinimalDistance = 26f;
  public Objects_Interaction.DamageType DamageKind;
  public ParticleSystem ArcPrefab;
  public LayerMask DamageMask;
  public LayerMask GroundMask;
  public bool Grounded;

  public GameObject Sparks;

  public EggJammerBehaviour Boss;

  public SphereCollider HitCollider;

	/// <summary>
	/// One arc from this pin to another pin. Distance is the straight-line length used for the
	/// arc's cast and its collider.
	/// </summary>
	[Serializable]
	public class Conection
	{
		public Transform ContectionPos;
		public ParticleSystem ConectionParticle;
		public float Distance;
	}

  public System.Collections.Generic.List<Conection> CurrentConections = new System.Collections.Generic.List<Conection>();

  private RaycastHit hit;
  private Rigidbody rb;

  private AudioSource sound;

  private HomingTargetHolder hTarget;


  void Start()
  {
    rb = GetComponent<Rigidbody>();
    sound = GetComponent<AudioSource>();
    hTarget = GetComponent<HomingTargetHolder>();

    Sparks.SetActive(false);
  }


  void Update()
  {
    if (!Grounded)
    {
      CheckforGround();
    }
  }

  void CheckforGround()
  {
    // The cast covers twice the distance moved this frame, so the ground is found before the pin
    // passes through it.
    if (Physics.Raycast(transform.position, rb.velocity.normalized, out hit, rb.velocity.magnitude * 2f  * Time.deltaTime, GroundMask))
    {
      Grounded = true;
      transform.rotation = Quaternion.identity;
      transform.position = hit.point + Vector3.up * 2  ;
      Sparks.SetActive(true);
      // Arcs are built before this pin joins Boss.Pins, so a pin never links to itself.
      UpdateConections(Boss.Pins, Boss.CurrentPhase.PinConectionDistance);
      // Removing the Rigidbody and EnemyHealth leaves a fixed pin. Its homing target is turned off
      // and its collider becomes solid.
      Destroy(GetComponent<Rigidbody>());
      Destroy(GetComponent<EnemyHealth>());
      hTarget.enabled = false;
      HitCollider.isTrigger = false;

      Boss.Pins.Add(this);
      sound.Play();
    }
  }


  void GenerateColision()
  {
    for (int i = 0; i < CurrentConections.Count; i++)
    {
      // Sphere-casts along each arc, up to its length. Each hit leaves the shared hit field set
      // for DamagePlayer.
      if (Physics.SphereCast(transform.position , ArcColisionRadious, (CurrentConections[i].ContectionPos.position - transform.position).normalized, out hit, CurrentConections[i].Distance, DamageMask))
      {
           DamagePlayer();
      }
    }
  }

  void DamagePlayer ()
  {
    // Searches from the hit collider's root, so the damage receiver may sit on any child.
    var d = hit.collider.transform.root.GetComponentInChildren<Objects_Interaction>();
    if (d != null)
    {
        d.DamagePlayer(DamageKind);
    }
  }


  public void UpdateConections(System.Collections.Generic.List<SB_Boss_Pin> AllPins, float DistanceLimit)
  {
  	// Rebuilds the list from scratch.
  	CurrentConections.Clear();
    for (int i = 0; i < AllPins.Count; i++)
    {
      Vector3 offset = AllPins[i].transform.position - transform.position;

      float SQlenght = offset.sqrMagnitude;
      // Links only pins strictly between MinimalDistance and DistanceLimit. With a limit of 60 and
      // the default 26, a pin 40 away links, while one 20 or 70 away does not.
      if (SQlenght < DistanceLimit * DistanceLimit && SQlenght > MinimalDistance * MinimalDistance )
      {
      	Conection newC = new Conection();
      	CurrentConections.Add(newC);

      	newC.ContectionPos = AllPins[i].transform;
        newC.Distance = Mathf.Sqrt(SQlenght);

        ParticleSystem pSystem = Instantiate(ArcPrefab, transform.position ,Quaternion.identity, this.transform);
        pSystem.transform.rotation = Quaternion.LookRotation(offset.normalized);
        ParticleSystem.MainModule rem = pSystem.main;
        // The particle lifetime grows with the length: 40 units gives 4 seconds.
        rem.startLifetime = newC.Distance * .1f; 
        newC.ConectionParticle = pSystem;
        pSystem.Play();
        
        CapsuleCollider col = pSystem.transform.GetComponent<CapsuleCollider>();
        // The collider is half the arc's length and centred a quarter of the way along it. For 40
        // units that is a height of 20, centred 10 forward.
        col.center = Vector3.forward * newC.Distance * .25f;
        col.height = newC.Distance * .5f ;
        col.radius = ArcColisionRadious;

      }
    }

  }


}
