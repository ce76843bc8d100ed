// Stand-in for the game engine's device and service classes: screen, application, input, gyroscope,
// clock, preferences, camera, sound and material. What a person would see or hear that this
// stand-in cannot show is printed as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer, IPhonePlayer, Android
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes and this dpi stay until Engine.SetScreen changes them, unlike Unity, which
        /// reports the device's own display.
        /// </summary>
        public static int width { get; internal set; } = 2048;
        public static int height { get; internal set; } = 1536;
        public static float dpi { get; internal set; } = 264;
        public static bool showCursor { get; set; } = true;
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        /// <summary>The player is a device build.</summary>
        public static bool isEditor => false;

        public static void LoadLevel(int index) => Engine.LoadLevel(index);

        public static void LoadLevel(string name) => Engine.LoadLevel(name);

        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope { get; internal set; } = true;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Gyroscope
    {
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
        /// <summary>
        /// Setting enabled starts nothing here. Attitude changes only through Engine.SetAttitude,
        /// whereas Unity reads the device's sensor.
        /// </summary>
        public bool enabled { get; set; }
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Gyroscope gyro { get; } = new Gyroscope();

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        private static string path;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file != null && File.Exists(file))
            {
                foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split('=')))
                {
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        /// <summary>
        /// Save writes only to the file given to Engine.UsePreferencesFile and then prints every
        /// pair. Unity saves to its own per-platform store and prints nothing.
        /// </summary>
        public static void Save()
        {
            if (path != null)
            {
                File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
            }
            Console.WriteLine("prefs saved: " + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)));
        }
    }

    /// <summary>
    /// main takes the first live camera and checks no tag, whereas Unity's Camera.main needs the
    /// MainCamera tag.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public Color backgroundColor { get; set; }

        /// <summary>The first enabled camera of the scene.</summary>
        public static Camera main => Engine.Objects.SelectMany(o => o.components).OfType<Camera>().FirstOrDefault(c => c.live);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }
}
