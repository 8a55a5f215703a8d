using UnityEngine;

public class HideHomingTgt : MonoBehaviour
{
    /* This script toggles GirlMech's homing target, which stays
    disabled unless the player is within a certain distance of it.

    REQUIRED IN PREFAB: A child GameObject tagged "HomingTarget".
   */
    public float Distance=600f;
    GameObject HomingTgt;
    Transform Player;
    float Distancetrckr;
    void Start ()
    {
        Transform[] transforms = GetComponentsInChildren<Transform>();
        // Squared to compare with sqrMagnitude without a square root: 600 becomes 360000.
        Distance*=Distance;
        foreach (Transform t in transforms) {
            if (t.gameObject.CompareTag("HomingTarget")) {
                // The last tagged child found wins.
                HomingTgt=t.gameObject;
            }
        }
        HomingTgt.SetActive(false);
    }
    void Update() {
        if (Player==null) {
            Player=PlayerBhysics.MasterPlayer.transform;
        } else {
            Distancetrckr=(Player.position-transform.position).sqrMagnitude;
            if (!HomingTgt.activeSelf & Distancetrckr < Distance) {
                HomingTgt.SetActive(true);
                Debug.Log("add homing");
            }
            // The 3 margin is in squared units, keeping the target from toggling every frame at
            // the edge.
            if (HomingTgt.activeSelf & Distancetrckr > Distance+3f) {
                HomingTgt.SetActive(false);
            }
        }
    }
    public void RemoveHoming() {
    }
}
