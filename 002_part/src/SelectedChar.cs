/*
 * Holds one roulette character's menu data: name, stats in the range 0 to 1, abilities text,
 * selection voice clip and colour. It also animates the character's presentation. Each frame it
 * turns the mesh toward the main camera about the vertical axis and shifts the eye texture toward
 * the camera. In LateUpdate it sets the mouth and eyelid scales.
 */
using UnityEngine;
using TMPro;

public class SelectedChar : MonoBehaviour
{
    public GameHandler.Character character;
    public bool Availiable;
    private Transform curCamera;
    public Transform Mesh;
    [Header("Char Stats")]
    public string CharName;
    [Range(0, 1)]
    public float Aceleration;
    [Range(0, 1)]
    public float TopSpeed;
    [Range(0, 1)]
    public float Slope;
    [Range(0, 1)]
    public float Roll;
    [Range(0, 1)]
    public float Jump;
    [TextArea(10, 20)]
    public string SpecialAbilities;
    public AudioClip SelectedBanter;
    public Color CharacterColor;

    [Header("Eyes")]

    [SerializeField] private Material eyesMaterial;
    [SerializeField] private Vector3 eyesOffset;
    [SerializeField] private Vector2 eyesClampOffSet;
    [SerializeField] private Vector2 eyesMoveMult;
    private Vector2 eyesPos = new Vector2(0, 0);

    public Transform Head;
    public Transform LeftMouth;
    public Transform RightMouth;
    public Transform Eyelids;

    // Start is called before the first frame update
    void Start()
    {
        // A camera tagged MainCamera must exist when Start runs.
        curCamera = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        LookAtCamera(curCamera.position);
        Vector3 Dir = (curCamera.position - transform.position).normalized;

        // Zeroing the vertical part keeps the mesh upright, turning it only about the y axis.
        Dir.y = 0;
        Mesh.rotation = Quaternion.LookRotation(Dir);
    }
    /// <summary>
    /// Animation is applied between Update and LateUpdate, so these scales override the animator
    /// for this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (LeftMouth != null && RightMouth != null)
        {
            MouthChanger();
        }
        if (Eyelids != null)
        {
            // The eyelids are hidden when their animated local z is above 0.05 and shown
            // otherwise.
            if (Eyelids.localPosition.z > 0.05f)
            {
                Eyelids.localScale = Vector3.zero;
            }
            else
            {
                Eyelids.localScale = Vector3.one;
            }
        }
    }

    void MouthChanger()
    {
        // Always shows the left mouth and hides the right one.
        LeftMouth.localScale = Vector3.one;
        RightMouth.localScale = Vector3.zero;
    }

    public void LookAtCamera(Vector3 eyetarget)
    {
        // The dot products with -Head.right and Head.up give horizontal and vertical parts in the
        // range -1 to 1 of the direction from the target to the offset head point.
        Vector3 targetvector = (Head.position + eyesOffset) - eyetarget;

        float x_axis = Vector3.Dot(-Head.right, targetvector.normalized);
        float y_axis = Vector3.Dot(Head.up, targetvector.normalized);

        // The vertical part uses the x multiplier and x clamp and becomes the texture's x offset.
        // For example, a dot of 0.8 with multiplier 0.2 gives 0.16, which a clamp of 0.1 cuts to
        // 0.1.
        y_axis = Mathf.Clamp(y_axis * eyesMoveMult.x, -eyesClampOffSet.x, eyesClampOffSet.x);
        x_axis = Mathf.Clamp(x_axis * eyesMoveMult.y, -eyesClampOffSet.y, eyesClampOffSet.y);

        eyesPos = new Vector2(y_axis, x_axis);


        // The same offset goes to all three texture slots so the maps stay aligned.
        eyesMaterial.SetTextureOffset("_MainTex", eyesPos);
        eyesMaterial.SetTextureOffset("_BumpMap", eyesPos);
        eyesMaterial.SetTextureOffset("_RimMap", eyesPos);
    }

}
