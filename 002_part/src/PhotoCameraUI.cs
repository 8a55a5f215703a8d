/*
 * Fills the photo-camera control legend each time it is enabled. Every label gets the input image
 * text that InputTextReplacer returns for a named input, followed by the action it performs.
 * Rebuilding on enable means the legend shows whatever InputTextReplacer returns at the moment the
 * UI appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Luminosity.IO;
using TMPro;


public class PhotoCameraUI : MonoBehaviour
{
    public TextMeshProUGUI Movement, up, down, ZoomIn, ZoomOut, Look, Faster, Slower, Hide, TakeShot, Exit;

    void OnEnable()
    {
        Movement.text = InputTextReplacer.GetInputImage("Vertical") + " Move";
        Look.text = InputTextReplacer.GetInputImage("Look_Vertical")+ " Look";

        up.text = InputTextReplacer.GetInputImage("A-Jump") + " Up";
        down.text = InputTextReplacer.GetInputImage("X-Stomp") + " Down";
        ZoomIn.text = InputTextReplacer.GetInputImage("Y-LightDash")+ " Zoom In";
        ZoomOut.text = InputTextReplacer.GetInputImage("B-Bounce") + " Zoom Out";
        Faster.text = InputTextReplacer.GetInputImage("L1-CameraHigh") + " Move Faster";
        Slower.text = InputTextReplacer.GetInputImage("R2-CamTgl") + " Move Slower";

        TakeShot.text = InputTextReplacer.GetInputImage("Select") + " TakeShot";
        Hide.text = InputTextReplacer.GetInputImage("R3-CenterCamera") + " Hide UI";
        Exit.text = InputTextReplacer.GetInputImage("Start") + " Exit";
    }
}
