/*
 * Keeps static lists of post-processing layers and cameras that all instances share, so quality
 * settings can be applied through static calls without a reference to any controller. Each
 * instance adds its inspector-assigned layers and cameras in Awake, skipping ones already listed.
 * It then applies the saved anti-aliasing level and view distance to everything registered so far.
 * OnDestroy removes its own entries. ChangeAlias turns an integer level into an anti-aliasing mode
 * with its settings, and ChangeViewDistance sets the far clip plane.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class AliasController : MonoBehaviour
{
    /// <summary>
    /// Static, so every controller shares it and it outlives any single instance; ChangeAlias acts
    /// only on the layers listed at the moment it is called.
    /// </summary>
    public static List<PostProcessLayer> StaticLayers = new List<PostProcessLayer>();
    public static List<Camera> Cameras = new List<Camera>();

    /// <summary>
    /// Per-instance list: these layers are added in Awake and removed again in OnDestroy.
    /// </summary>
    public PostProcessLayer[] Layers;
    public Camera[] CamerasPlayer;

    private void Awake()
    {
        foreach (PostProcessLayer layer in Layers)
        {
            // The Contains check keeps each layer listed once, even when several controllers name
            // the same one.
            if (!StaticLayers.Contains(layer))
            {
                StaticLayers.Add(layer);
            }
        }
        foreach (Camera CameraPlayer in CamerasPlayer)
        {
            if (!Cameras.Contains(CameraPlayer))
            {
                Cameras.Add(CameraPlayer);
            }
        }
        // The level is stored as an int by PP_changer. The default 3 is SMAA Low; the default
        // view distance is 8000.
        ChangeAlias(PlayerPrefs.GetInt("PP_Alias_Quality", 3));
        // Both calls act on every registered layer and camera, so each new controller's Awake
        // re-applies the saved settings to the earlier ones too.
        ChangeViewDistance(PlayerPrefs.GetFloat("ViewDistance", 8000));
    }


    private void OnDestroy()
    {
        foreach (PostProcessLayer layer in Layers)
        {
            StaticLayers.Remove(layer);
        }
        foreach (Camera CameraPlayer in CamerasPlayer)
        {
            Cameras.Remove(CameraPlayer);
        }
    }
    /// <summary>
    /// Level 0, negative numbers and anything above 6 reach the default case and turn anti-aliasing
    /// off. For example, level 4 gives SMAA at Medium quality.
    /// </summary>
    public static void ChangeAlias(int alias)
    {
        foreach (PostProcessLayer layer in StaticLayers)
        {
            switch (alias)
            {
                default:
                    {
                        layer.antialiasingMode = PostProcessLayer.Antialiasing.None;
                        break;
                    }
                case 1:
                    {
                        layer.antialiasingMode = PostProcessLayer.Antialiasing.FastApproximateAntialiasing;
                        // Levels 1 and 2 both use FXAA and differ only in fast mode, which is on
                        // for level 1.
                        layer.fastApproximateAntialiasing.fastMode = true;
                        break;
                    }
                case 2:
                    {
                        layer.antialiasingMode = PostProcessLayer.Antialiasing.FastApproximateAntialiasing;
                        layer.fastApproximateAntialiasing.fastMode = false;
                        break;
                    }
                case 3:
                    {
                        layer.antialiasingMode = PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing;
                        layer.subpixelMorphologicalAntialiasing.quality = UnityEngine.Rendering.PostProcessing.SubpixelMorphologicalAntialiasing.Quality.Low;
                        break;
                    }
                case 4:
                    {
                        layer.antialiasingMode = PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing;
                        layer.subpixelMorphologicalAntialiasing.quality = UnityEngine.Rendering.PostProcessing.SubpixelMorphologicalAntialiasing.Quality.Medium;
                        break;
                    }
                case 5:
                    {
                        layer.antialiasingMode = PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing;
                        layer.subpixelMorphologicalAntialiasing.quality = UnityEngine.Rendering.PostProcessing.SubpixelMorphologicalAntialiasing.Quality.High;
                        break;
                    }
                case 6:
                    {
                        layer.antialiasingMode = PostProcessLayer.Antialiasing.TemporalAntialiasing;
                        // Level 6 writes fixed temporal settings on every call, overwriting
                        // whatever the layer had in the inspector.
                        layer.temporalAntialiasing.jitterSpread = 0.75f;
                        layer.temporalAntialiasing.stationaryBlending = 0.95f;
                        layer.temporalAntialiasing.motionBlending = 0.85f;
                        layer.temporalAntialiasing.sharpness = 0.25f;
                        break;
                    }
            }
        }
    }

    public static void ChangeViewDistance(float distance)
    {
        foreach (Camera camera in Cameras)
        {
            // Objects farther than this distance from a camera are not rendered by it.
            camera.farClipPlane = distance;
        }
    }
}
