// Stand-in for the rest of the game engine (UnityEngine) that the game calls: Debug, Time, Screen,
// Application, Resources, PlayerPrefs, Animator, AudioSource, colliders and rigidbodies, and the
// named placeholders for art and sound (Sprite, AudioClip). No renderer and no sound device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps all output in memory or on disk: Debug collects messages in a list, and PlayerPrefs
    /// reads its file on first use and writes it only on Save.
    /// </summary>
    public static class Debug
    {
        public static List<string> lines = new List<string>();
        public static void Log(object message) => lines.Add("" + message);
        public static void LogError(object message) => lines.Add("Error: " + message);
        public static void LogException(Exception e) => lines.Add(e.GetType().Name + ": " + e.Message);
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// A fixed step, where Unity measures the real time between frames.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static void LoadLevel(string name) => Engine.nextLevel = name;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    /// <summary>
    /// Resources/NAME.txt beside the program: a line a child, its path (a/b nests) then its
    /// component type names. The object is built outside the scene, as a prefab.
    /// </summary>
    public static class Resources
    {
        static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out GameObject done) && done != null) return done;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            GameObject holder = new GameObject("Resources");
            holder.SetActive(false);
            Object.DontDestroyOnLoad(holder);
            GameObject root = new GameObject(Path.GetFileName(path));
            root.transform.Attach(holder.transform);
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim() != ""))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Transform at = root.transform;
                foreach (string part in words[0].Split('/'))
                {
                    Transform next = at.kids.FirstOrDefault(k => k.name == part);
                    if (next == null) { next = new GameObject(part).transform; next.Attach(at); }
                    at = next;
                }
                foreach (string type in words.Skip(1))
                    at.gameObject.AddComponent(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == type));
            }
            return loaded[path] = root;
        }
    }

    /// <summary>Kept in a file of key=value lines whose path the host and the tests set.</summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, string> data;

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                    data = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return data;
            }
        }
        internal static void Forget() => data = null;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static int GetInt(string key) => Data.TryGetValue(key, out string v) ? int.Parse(v) : 0;
        public static void SetInt(string key, int value) => Data[key] = value.ToString();
        public static void Save() => File.WriteAllLines(path, Data.Select(p => p.Key + "=" + p.Value));
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    /// <summary>Holds the current state and the int parameters; no animation controller asset.</summary>
    public class Animator : Behaviour
    {
        string state = "";
        Dictionary<string, int> ints = new Dictionary<string, int>();
        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// The layer argument is ignored, and Play changes the state at once with no transition.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { nameHash = StringToHash(state) };
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { nm = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { nm = name; }
    }

    /// <summary>No sound device: playing logs "play" and the clip's or the object's name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Always false, even right after Play, whereas Unity reports true until the clip ends.
        /// </summary>
        public bool isPlaying => false;
        public void Play() => Debug.Log("play " + (clip != null ? clip.name : name));
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        /// <summary>
        /// Ignores the transform's rotation and scale, which Unity's world-space collider bounds
        /// take into account.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity, angularVelocity;
        internal Vector3? moveTo;
        public void MovePosition(Vector3 position) => moveTo = position;
    }
}
