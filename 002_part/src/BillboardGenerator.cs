/*
 * Declares an empty MonoBehaviour component with no fields, methods or behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Luminosity.IO;
using TMPro;

public class BillboardGenerator : MonoBehaviour
{

}
