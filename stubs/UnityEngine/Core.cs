// Stand-in for the rest of the Unity engine that the game calls: time, input, the device (Application),
// saved data (PlayerPrefs, kept in PlayerPrefs.txt in the working folder), Resources, an orthographic Camera,
// and plain components for animation, particles, sound, 2D bodies and colliders. Nothing is drawn or heard:
// a sound prints its clip's name; missing art and sound are blank assets named by their path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Engine services cut down to what the game reads: Engine.Frame sets these values, and device
    /// actions only print.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        /// <summary>
        /// This step is fixed at 0.02 and read-only here, while Unity lets it be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;

        // At 0 no FixedUpdate runs and game time stands still.
        public static float timeScale { get; set; } = 1f;

        internal static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
        OSXPlayer,
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;

        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);

        public static void Quit() => Console.WriteLine("[application] the game quit");
    }

    public enum KeyCode
    {
        Escape,
    }

    public static class Input
    {
        internal static bool mouse, mouseDown, mouseUp, escape;

        /// <summary>
        /// The button argument is ignored here, unlike Unity, which tracks each button on its own.
        /// </summary>
        public static bool GetMouseButton(int button) => mouse;

        public static bool GetMouseButtonDown(int button) => mouseDown;

        public static bool GetMouseButtonUp(int button) => mouseUp;

        /// <summary>
        /// Any key asked for reports Escape here, unlike Unity, which checks the key it is given.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => escape;
    }

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> prefs;

        private static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Prefs[key] = value;

        public static void Save() => File.WriteAllLines(FileName, Prefs.Select(pair => pair.Key + "=" + pair.Value));

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        internal static void Reload() => prefs = null;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (!Engine.Assets.TryGetValue(path, out Object asset))
            {
                // A missing path gives a new blank asset here, unlike Unity, which returns null.
                asset = Engine.Assets[path] = (Object)Activator.CreateInstance(typeof(T));
                asset.name = path;
            }
            return (T)asset;
        }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 1f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = this.transform.position;
            return new Vector3((p.x - c.x) / (2f * this.orthographicSize * this.aspect) + 0.5f, (p.y - c.y) / (2f * this.orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = this.transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2f * this.orthographicSize * this.aspect, c.y + (v.y - 0.5f) * 2f * this.orthographicSize, c.z + v.z);
        }
    }

    // The curves live in the scene; this one is a straight line from 0 to 1.
    public sealed class AnimationCurve
    {
        public float Evaluate(float time) => Mathf.Clamp(time, 0f, 1f);
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => this.values[name] = value;

        public void SetTrigger(string name) => this.values[name] = true;

        public void ResetTrigger(string name) => this.values[name] = false;

        public bool GetBool(string name) => this.values.TryGetValue(name, out bool value) && value;
    }

    public sealed class ParticleSystem : Component
    {
        public float emissionRate;
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>
        /// The volume scale is ignored here.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("[sound] " + clip.name);
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public sealed class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public sealed class RectOffset
    {
        public int left, right, top, bottom;
    }
}
