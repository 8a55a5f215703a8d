/*
 * Each frame makes this object follow ToCopy: its position becomes ToCopy's plus offSet, and its
 * local and/or world rotation becomes ToCopy's, pre-multiplied by the rotationOffset euler
 * rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Luminosity.IO;
using Luminosity.IO.Examples;


public class CopyTransform : MonoBehaviour
{
    public Transform ToCopy;
    public bool CopyPosition = true;
    public bool CopyRotationlocal;
    public bool CopyRotation = true;
    public Vector3 rotationOffset = Vector3.zero;
    public Vector3 offSet = new Vector3(0,1,0);


    void Update()
    {
        if (CopyPosition)
        {
            transform.position = ToCopy.position + offSet;
        }
        if (CopyRotationlocal)
        {
            transform.localRotation = Quaternion.Euler(rotationOffset) * ToCopy.localRotation;
        }
        if (CopyRotation)
        {
            // When both rotation flags are set, this world rotation overwrites the local rotation
            // written just above.
            transform.rotation = Quaternion.Euler(rotationOffset) * ToCopy.rotation;
        }
    }
}
