// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), not Unity's own code:
// the player loop and scene loading. Host holds the few host-side calls that Unity has no public API
// for: make a prefab, run frames, tap the screen, pause, resume and quit the application. Each frame
// lasts Time.deltaTime and runs FixedUpdate once; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// What builds each scene, by name, as a scene file would; SceneManager.LoadScene runs it.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>
        /// The name of the scene loaded last.
        /// </summary>
        public static string Scene { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(float due, Action action)> timers = new List<(float, Action)>();
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public int frame;
        }

        /// <summary>
        /// A prefab: an object outside the scene that Instantiate copies in. It never starts or updates.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { isPrefab = true };
        }

        public static void Frames(int count)
        {
            for (int f = 0; f < count; f++)
            {
                frame++;
                Time.time += Time.deltaTime;
                MonoBehaviour[] live = Live<MonoBehaviour>().Where(b => b.enabled).ToArray();
                foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                Send(live, "FixedUpdate");
                Send(live, "Update");
                foreach ((float due, Action action) timer in timers.Where(t => t.due <= Time.time).ToArray())
                {
                    timers.Remove(timer);
                    timer.action();
                }
                foreach (Routine routine in routines.ToArray())
                {
                    if (!routines.Contains(routine) || routine.frame == frame || routine.resumeAt > Time.time)
                    {
                        continue;
                    }
                    if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                    {
                        routines.Remove(routine);
                    }
                    else
                    {
                        Step(routine);
                    }
                }
            }
        }

        /// <summary>
        /// A tap at a screen point: the mouse button is down for one frame.
        /// </summary>
        public static void Tap(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.buttonDown = true;
            Frames(1);
            Input.buttonDown = false;
        }

        public static void Pause(bool paused)
        {
            Send(Live<MonoBehaviour>().ToArray(), "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            Send(Live<MonoBehaviour>().ToArray(), "OnApplicationQuit");
        }

        static void Send(MonoBehaviour[] behaviours, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(Running))
            {
                behaviour.Send(message, args);
            }
        }

        internal static bool Running(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.inScene && behaviour.gameObject.activeInHierarchy;
        }

        internal static IEnumerable<T> Live<T>()
        {
            return objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
        }

        internal static void After(float seconds, Action action)
        {
            timers.Add((Time.time + seconds, action));
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null or a number resumes it next frame, a
        /// WaitForSeconds once that time has passed.
        /// </summary>
        internal static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.resumeAt = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        /// <summary>
        /// Awake, once, for the scripts of an active object in the scene and its active children.
        /// </summary>
        internal static void Wake(GameObject root)
        {
            if (!root.inScene)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            copy.components.AddRange(original.components.Where(c => !(c is Transform)).Select(c => c.Clone(copy)));
            foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>())
            {
                behaviour.awoken = false;
                behaviour.started = false;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Takes an object and its children out of the scene for good; their coroutines end.
        /// </summary>
        internal static void Remove(GameObject target)
        {
            target.transform.parent?.children.Remove(target.transform);
            foreach (Component component in target.GetComponentsInChildren<Component>(true))
            {
                component.destroyed = true;
                component.gameObject.destroyed = true;
                objects.Remove(component.gameObject);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Destroys every object, prefabs with them, and builds the scene asked from Host.Scenes;
        /// a scene the host has no builder for loads empty. It loads at once.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in Host.objects.Where(o => o.transform.parent == null).ToArray())
            {
                Host.Remove(root);
            }
            Host.timers.Clear();
            Host.routines.Clear();
            Host.Scene = sceneName;
            if (Host.Scenes.TryGetValue(sceneName, out Action build))
            {
                build();
            }
        }
    }
}
