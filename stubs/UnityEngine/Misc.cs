// Stand-in for Unity's device and small engine classes: Debug, Application, Input (keys), SystemInfo, PlayerPrefs, Camera, ParticleSystem, SpriteRenderer, TextMesh, CanvasGroup (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard output, not to Unity's console and player log.
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public class Application
    {
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only records the URL in openedUrls; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
        }

        /// <summary>
        /// Sets quitRequested and sends OnApplicationQuit but never ends the process, unlike
        /// Unity's player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
            EngineLoop.Send("OnApplicationQuit");
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public class Input
    {
        internal static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }
    }

    public enum DeviceType
    {
        Desktop = 3
    }

    public class SystemInfo
    {
        public static DeviceType deviceType
        {
            // Always reports Desktop, whatever machine runs it, unlike Unity.
            get { return DeviceType.Desktop; }
        }
    }

    public class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so values are lost when the process ends, unlike Unity's
        /// PlayerPrefs, which persist.
        /// </summary>
        static readonly Dictionary<string, object> _prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _prefs[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return _prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            _prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            _prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return _prefs.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            _prefs.Remove(key);
        }

        public static void DeleteAll()
        {
            _prefs.Clear();
        }
    }

    public class Camera : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        const float Duration = 1f;
        float _stopAt = -1f;

        /// <summary>
        /// True for a fixed second after Play, whatever the system's duration or particles, unlike
        /// Unity.
        /// </summary>
        public bool isPlaying
        {
            get { return Time.time < _stopAt && gameObject.activeInHierarchy; }
        }

        public void Play()
        {
            _stopAt = Time.time + Duration;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
