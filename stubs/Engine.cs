// Stand-in for the Unity engine, not Unity's code: the scene, the frame loop that the host
// calls, plain 2D physics (circles of radius localScale.x / 2, no gravity) and scene loading.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly List<GameObject> roots = new();
        internal static readonly List<GameObject> destroyed = new();
        static HashSet<(Collider2D, Collider2D)> contacts = new();

        // The active objects of the scene, each before its children.
        public static List<GameObject> Scene()
        {
            var scene = new List<GameObject>();
            foreach (GameObject root in roots) Walk(root, scene);
            return scene;
        }

        static void Walk(GameObject obj, List<GameObject> scene)
        {
            if (!obj.activeSelf) return;
            scene.Add(obj);
            foreach (Transform child in obj.transform.children) Walk(child.gameObject, scene);
        }

        internal static IEnumerable<Collider2D> Colliders() => Scene().SelectMany(o => o.GetComponents<Collider2D>());

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Scene().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                // Only Start, FixedUpdate, Update and OnCollisionEnter2D are ever sent here; Unity
                // also sends Awake, OnEnable and others.
                behaviour.Send("Start");
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame while timeScale is above 0, whereas
                // Unity may run it zero or several times in a frame.
                behaviours.ForEach(b => b.Send("FixedUpdate"));
                Collide();
            }
            behaviours.ForEach(b => b.Send("Update"));
            foreach (GameObject obj in destroyed)
            {
                if (obj.transform.parent == null) roots.Remove(obj);
                else obj.transform.parent = null;
            }
            destroyed.Clear();
            Input.buttonsDown.Clear();
            if (SceneManager.pending != null)
            {
                string sceneName = SceneManager.pending;
                SceneManager.pending = null;
                roots.Clear();
                contacts.Clear();
                SceneManager.builders[sceneName]();
            }
        }

        // Sends OnCollisionEnter2D to both objects of each pair that starts to overlap.
        static void Collide()
        {
            List<Collider2D> colliders = Colliders().ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            }
            contacts = touching;
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.GetComponents<MonoBehaviour>())
            {
                behaviour.Send("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// Moves the body at once, while Unity applies MovePosition during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class Collider2D : Component
    {
        internal float radius => transform.localScale.x / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Engine.Colliders().Where(c => (c.transform.position - point).magnitude < radius + c.radius).ToArray();
    }
}

namespace UnityEngine.SceneManagement
{
    // The host registers a builder for each scene name; a load is applied at the end of the frame.
    public static class SceneManager
    {
        public static readonly Dictionary<string, System.Action> builders = new();
        internal static string pending;
        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
