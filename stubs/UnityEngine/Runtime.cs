// Stand-in for Unity: time, logging, screen, application, PlayerPrefs, the physics of sphere
// colliders and rigidbodies, and plain renderer-side parts (camera, light, particles, materials,
// meshes, audio, animator) of UnityEngine. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1080 by 1920, unlike Unity, which reports the real screen or
        /// window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Application
    {
        /// <summary>The folder of the game's files; the environment variable PERSISTENT_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlanetRunner", "data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name) => Engine.RequestScene(name);

        /// <summary>
        /// This only prints the address, where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    /// <summary>Kept as key=value lines in persistentDataPath/PlayerPrefs.txt.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => Read().TryGetValue(key, out string v) ? v : string.Empty;

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value;
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteKey(string key)
        {
            Dictionary<string, string> all = Read();
            if (all.Remove(key)) File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>A sphere of radius around its object; a trigger sends OnTriggerEnter/Exit to both objects.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class SphereCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void MovePosition(Vector3 position) => transform.position = position;
        public void AddForce(Vector3 force) => velocity += force * (Time.fixedDeltaTime / mass);
        public void AddRelativeForce(float x, float y, float z) => AddForce(transform.rotation * new Vector3(x, y, z));
        /// <summary>
        /// This does nothing here; in Unity the torque spins a body that is not kinematic.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque) { }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() => touching.Clear();

        /// <summary>Moves the rigidbodies by their velocity, then sends trigger messages for overlaps that began or ended.</summary>
        internal static void Simulate(float step)
        {
            // Colliders that are not triggers never push each other apart and no gravity is
            // applied, unlike Unity's physics.
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!rb.isKinematic) rb.position += rb.velocity * step;
            }
            Collider[] all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || (bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Send("OnTriggerEnter", a, b);
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (pair.Item1.enabled && pair.Item2.enabled && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                {
                    Send("OnTriggerExit", pair.Item1, pair.Item2);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(string message, Collider a, Collider b)
        {
            SendTo(a, message, b);
            SendTo(b, message, a);
        }

        static void SendTo(Collider self, string message, Collider other)
        {
            self.gameObject.SendMessage(message, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, other);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public int playCount;

        public void Play() => playCount++;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Sprite : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Mesh : Object
    {
        public int vertexCount;

        /// <summary>Takes the meshes of the list into this one.</summary>
        public void CombineMeshes(CombineInstance[] combine) => vertexCount = combine.Sum(c => c.mesh.vertexCount);
    }

    public struct CombineInstance
    {
        public Mesh mesh;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>
    /// Keeps the last trigger. The clips' animation events are given by the scene: a trigger fires
    /// its events (a method name sent to the object, after a time) as its clip would.
    /// </summary>
    public class Animator : Behaviour
    {
        public string lastTrigger = string.Empty;
        public List<(string trigger, string method, float time)> events = new List<(string, string, float)>();

        public void AddEvent(string trigger, string method, float time) => events.Add((trigger, method, time));

        [NonSerialized] int triggers;

        /// <summary>A new trigger leaves the last clip, so that clip's events still to come never fire.</summary>
        public void SetTrigger(string name)
        {
            lastTrigger = name;
            int clip = ++triggers;
            MonoBehaviour owner = GetComponent<MonoBehaviour>();
            foreach (var e in events.Where(e => e.trigger == name))
            {
                Engine.Schedule(e.time, owner, () => { if (triggers == clip) gameObject.SendMessage(e.method); });
            }
        }
    }
}
