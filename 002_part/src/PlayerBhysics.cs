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
    public Vector3 Gravity;
    public bool Grounded;
    public bool IsUnderwater;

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
