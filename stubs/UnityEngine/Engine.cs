// Stand-in for the Unity engine: its static services, and the host that runs the frames of a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) { }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 left => new Vector3(-1, 0);
        public static Vector3 right => new Vector3(1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public enum KeyCode { A, D }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag that ends Main's loop and Wait, whereas Unity's Quit closes the
        /// player.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    // The host: what Unity's player loop and scene files do for the scripts.
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static string scene, next;
        public static AudioClip playing;
        public static bool quit;

        public static IEnumerable<GameObject> objects => GameObject.all.Where(g => g.activeSelf);

        public static void Load(string name)
        {
            GameObject.all.Clear();
            scene = name;
            next = null;
            playing = null;
            scenes[name]();
        }

        public static void Step(float deltaTime, Action input)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> live = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            input?.Invoke();
            foreach (MonoBehaviour b in live.Where(b => b.enabled && b.gameObject.activeSelf))
                Call(b, "Update");
            // Bodies move here only by velocity × deltaTime, after every Update. Unlike Unity's
            // Rigidbody2D, there is no gravity, no collision and no fixed physics step.
            foreach (Rigidbody2D body in objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b).ToList())
                body.transform.position += body.velocity * deltaTime;
            if (next != null)
                Load(next);
        }

        public static void Send(GameObject target, params string[] messages)
        {
            foreach (string message in messages)
                foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                    Call(b, message);
        }

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}
