// Stand-in for the engine's application services: paths, URLs, preferences, JSON, display settings, logging and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Screen, quality, cursor, preference and JSON calls only change or read values held in
    /// memory; logging goes to the console. persistentDataPath and dataPath both give one folder
    /// under the system temp path, created on each read, unlike Unity, where these are the
    /// application's own data folders. isFocused is always true.
    /// </summary>
    public static class Application
    {
        internal static string dataFolder = Path.Combine(Path.GetTempPath(), "engine-stand-in");
        internal static readonly List<string> openedUrls = new List<string>();
        internal static bool quitRequested;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
        }

        public static string dataPath
        {
            get { return persistentDataPath; }
        }

        public static bool isFocused
        {
            get { return true; }
        }

        /// <summary>
        /// Only adds the URL to openedUrls, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
        }

        /// <summary>
        /// Only sets quitRequested, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// Values live in dictionaries for the life of the process only, unlike Unity, which stores
    /// them on disk between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        internal static void Reset()
        {
            ints.Clear();
            floats.Clear();
        }

        static void Remove(string key)
        {
            ints.Remove(key);
            floats.Remove(key);
        }

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key) || floats.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            floats[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return floats.TryGetValue(key, out float value) ? value : defaultValue;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties but no
        /// private fields. Unity's JsonUtility writes no properties, and it does write private
        /// fields marked SerializeField.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public static class Screen
    {
        static Resolution current = new Resolution { width = 1920, height = 1080, refreshRate = 60 };

        public static bool fullScreen = true;

        public static Resolution[] resolutions = new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 }
        };

        public static Resolution currentResolution
        {
            get { return current; }
        }

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            current = new Resolution { width = width, height = height, refreshRate = current.refreshRate };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static string[] names = { "Low", "Medium", "High" };
        public static int vSyncCount = 1;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // applyExpensiveChanges is ignored here.
            level = Mathf.Clamp(index, 0, names.Length - 1);
        }

        internal static void Reset()
        {
            level = 0;
            vSyncCount = 1;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState = CursorLockMode.None;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void Log(object message, Object context)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : PropertyAttribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

}
