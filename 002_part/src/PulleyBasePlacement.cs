/*
 * Exposes a spline reference plus flags, range, rotation and an XZ pair as inspector fields.
 */
using UnityEngine;
using SplineMesh;

[ExecuteInEditMode]
public class PulleyBasePlacement : MonoBehaviour
{
    public Spline Rail;
    public bool isEnd,isAlign;
    public bool ChangeRotation = true;
    public float Range, Rotate;
    public Vector2 XZ;

    void Update()
    {
    }
}
