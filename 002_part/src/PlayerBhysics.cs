using UnityEngine;

/// <summary>
/// The player's physics and controller component. Enemies, bosses, the HUD and the options read
/// its state and reach the rest of the player through Resources.
/// </summary>
public class PlayerBhysics : MonoBehaviour
{
    public static PlayerBhysics MasterPlayer;

    public PlayerResources Resources;

    [Header("State")]
    public Vector3 playerPos;
    public Rigidbody p_rigidbody;
    public float SpeedMagnitude;
    // The pull per physics step; enemies off the ground fall by it too.
    public Vector3 Gravity = new Vector3(0f, -1f, 0f);
    public bool Grounded;
    public bool IsUnderwater;

    [Header("Ground")]
    [SerializeField]
    private float groundRayDistance = 2f;

    private void Awake()
    {
        // The first player to wake is the one enemies, bosses and the HUD follow.
        if (MasterPlayer == null)
            MasterPlayer = this;
        if (p_rigidbody == null)
            p_rigidbody = GetComponent<Rigidbody>();
        playerPos = transform.position;
    }

    private void FixedUpdate()
    {
        playerPos = transform.position;
        if (p_rigidbody != null)
            SpeedMagnitude = p_rigidbody.velocity.magnitude;
        // The ray starts one unit up along the player's up; water and other triggers hold no one.
        Grounded = Physics.Raycast(transform.position + transform.up, -transform.up, out RaycastHit groundHit, groundRayDistance, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Water"))
            IsUnderwater = true;
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Water"))
            IsUnderwater = false;
    }

    /// <summary>
    /// The objects and assets that make up the player, set in the inspector.
    /// </summary>
    [System.Serializable]
    public class PlayerResources
    {
        public HedgeCamera MainCamera;
        public ActionManager Actions;
        public Animator CharacterAnimator;
        public GameObject Sounds;
        public PhotoMode PhotoCamera;
        public Transform HomingIcon;
        public PlayerEffects Effects;

        [Header("Profiles")]
        public ComboSystemProfile ComboSystemProfile;
        public ComboSystemProfileGeneral ComboSystemGlobalProfile;
        public CharacterStats CharacterStats;
    }
}
