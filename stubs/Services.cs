// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), not Unity's own code: saved
// preferences, the log, input, the camera and a raycast, colliders, renderers, sound and UI, with only
// the members that the scripts call. Nothing is drawn or heard. Physics is only Raycast against
// enabled BoxColliders, unrotated and unscaled. Social stands in for the platforms' achievement
// services, which are not rebuilt: it prints what is reported.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Kept in memory for as long as the program runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static void DeleteAll()
        {
            values.Clear();
        }

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social.ReportProgress " + achievementID + " " + progress);
            callback(true);
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Input
    {
        internal static bool buttonDown;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        /// <summary>
        /// Orthographic, one world unit to a screen unit, looking along +z: the screen point's x and y
        /// are offsets from the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = transform.position + new Vector3(position.x, position.y, 0), direction = Vector3.forward };
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled BoxCollider that the ray crosses.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Host.Live<BoxCollider>().Where(b => b.enabled))
            {
                Vector3 center = box.transform.position + box.center;
                float near = 0, far = float.MaxValue;
                if (Slab(ray.origin.x, ray.direction.x, center.x, box.size.x / 2, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, center.y, box.size.y / 2, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, center.z, box.size.z / 2, ref near, ref far)
                    && near < nearest)
                {
                    nearest = near;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }

        static bool Slab(float origin, float direction, float center, float half, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return Math.Abs(origin - center) <= half;
            }
            float first = (center - half - origin) / direction, second = (center + half - origin) / direction;
            near = Math.Max(near, Math.Min(first, second));
            far = Math.Min(far, Math.Max(first, second));
            return near <= far;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    /// <summary>
    /// Shares its material rather than copying it on first use, as Unity would.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// No sound: Play marks the clip set as playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
