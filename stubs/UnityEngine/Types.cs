// Stand-in for Unity's value types, time, input, settings, audio and animation (plain C#): only the
// members that the scripts and the start program call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static readonly Quaternion identity = new Quaternion();

        /// <summary>
        /// Only the angles are kept here, unlike Unity, which turns them into a rotation of x, y, z
        /// and w.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    /// <summary>Seeded afresh with each world, so that runs repeat.</summary>
    public static class Random
    {
        internal static System.Random random = new System.Random(0);

        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// Max itself never comes out here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>Each frame is 0.02 s; deltaTime and time follow timeScale.</summary>
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;

        public static float deltaTime => 0.02f * timeScale;
        public static float time => (float)now;

        internal static void Reset()
        {
            now = 0;
            timeScale = 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            World.log.WriteLine(message);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever the machine, unlike Unity, which reports the platform the
        /// player runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>The setting GAME_DATA, or else a folder in the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fighting-game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only logged here; Unity opens the address in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("Quit");
            World.quit = true;
        }
    }

    /// <summary>Ints, written through to a file in Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        internal static string loadedFrom;
        static Dictionary<string, int> values = new Dictionary<string, int>();

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values()
        {
            string file = File;
            if (loadedFrom != file)
            {
                loadedFrom = file;
                values = System.IO.File.Exists(file)
                    ? System.IO.File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);

        public static int GetInt(string key) => Values().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // Every SetInt rewrites the whole file at once, unlike Unity, which writes to disk on
            // PlayerPrefs.Save or quit.
            System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode
    {
        Space,
        Q,
        W,
        E,
        R
    }

    /// <summary>A key is down during the one frame after the start program's key command.</summary>
    public static class Input
    {
        internal static KeyCode? pressed;

        public static bool GetKeyDown(KeyCode key) => pressed == key;

        public static void Press(KeyCode key)
        {
            pressed = key;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// IsPlaying stays true until Stop here, unlike Unity, where it turns false once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        /// <summary>
        /// Plays nothing here, unlike Unity, which plays the clip once over the source's current
        /// sound.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }

    /// <summary>No clips and no transitions: Play and SetTrigger set the current state.</summary>
    public class Animator : Behaviour
    {
        string state = "";
        Dictionary<string, float> floats;

        public void Play(string stateName) => state = stateName;
        public void SetTrigger(string trigger) => state = trigger;

        public void SetFloat(string key, float value)
        {
            floats = floats ?? new Dictionary<string, float>();
            floats[key] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
