// Stand-in for Unity's player loop, the part of the host that runs frames: Time, Start, Update,
// coroutines, triggers, destruction and scene loads. Host.Frame and Host.Reset are host-side only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static int frame;

        /// <summary>Host-side: the objects at the top of the scene.</summary>
        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

        /// <summary>Plays one frame of deltaTime seconds of game time.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            List<Behaviour> live = Live<Behaviour>();
            foreach (Behaviour b in live)
                if (b is MonoBehaviour mb && !mb.started && Running(b))
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            foreach (Behaviour b in live)
                if (Running(b))
                {
                    if (b is MonoBehaviour mb) mb.Send("Update");
                    else b.Tick();
                }
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) mb.RunCoroutines();

            // Trigger contacts are checked once per frame in this stub, after Update and
            // coroutines. In Unity they come from the physics step, which runs before Update and
            // can run several times, or not at all, in one frame.
            Physics2D.StepTriggers();
            foreach (GameObject go in destroying.ToArray()) DestroyNow(go);
            destroying.Clear();
            SceneManager.LoadPending();
            Input.EndFrame();
        }

        /// <summary>Ends every object, scene and input state and sets the clock back to zero.</summary>
        public static void Reset()
        {
            Clear();
            SceneManager.Reset();
            Input.Reset();
            Time.time = 0f;
            Application.hasQuit = false;
            Cursor.visible = true;
        }

        internal static void Clear()
        {
            foreach (GameObject go in Roots) DestroyNow(go);
            destroying.Clear();
            Physics2D.StepTriggers();
        }

        static bool Running(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static List<T> Live<T>() =>
            objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();

        /// <summary>Wakes (Awake, OnEnable) or disables a hierarchy that became active or inactive, top-down.</summary>
        internal static void Propagate(GameObject root, bool becameActive)
        {
            var tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree)
            {
                if (go.activeInHierarchy != becameActive) continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (becameActive)
                    {
                        if (!mb.awoken)
                        {
                            mb.awoken = true;
                            mb.Send("Awake");
                        }
                        if (mb.enabled && go.activeInHierarchy) mb.Send("OnEnable");
                    }
                    else
                    {
                        mb.coroutines.Clear();
                        if (mb.awoken && mb.enabled) mb.Send("OnDisable");
                    }
                }
            }
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
                if (child.gameObject.active) Collect(child.gameObject, tree);
        }

        static void DestroyNow(GameObject root)
        {
            if (root.destroyed) return;
            if (root.activeInHierarchy) root.SetActive(false);
            foreach (GameObject go in root.Tree(true).ToList())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && mb.awoken) mb.Send("OnDestroy");
                    c.destroyed = true;
                }
                go.destroyed = true;
                objects.Remove(go);
            }
            root.transform.parent?.children.Remove(root.transform);
        }
    }
}
