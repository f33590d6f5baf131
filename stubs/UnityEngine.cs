// Stand-in for Unity's UnityEngine (the engine can't be had here): only the members the scripts call,
// doing their work in plain .NET. Sound goes to standard output; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // The cast means passing a component throws InvalidCastException in this stub, whereas
            // Unity's Destroy also removes single components.
            Engine.Destroy((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default(T);
            }
            return new[] { GetComponent<T>() }.Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>(includeInactive)))
                .FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position and rotation here belong to each object alone and do not follow the parent,
        /// unlike Unity, where moving a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set
            {
                double length = Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
                rotation = Quaternion.AngleAxis((float)(Math.Atan2(value.x, value.z) * 180 / Math.PI), Vector3.up)
                    * Quaternion.AngleAxis((float)(-Math.Asin(value.y / length) * 180 / Math.PI), new Vector3(1, 0, 0));
            }
        }

        public void SetParent(Transform newParent)
        {
            // This stub neither removes the transform from its old parent's children nor accepts
            // null; Unity does both, and null detaches the object.
            parent = newParent;
            newParent.children.Add(this);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            float s = (float)(Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime => Engine.FrameStep * timeScale;
    }

    public enum KeyCode { Return, Escape, Space, E, KeypadEnter }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static bool mouseDown;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        /// <summary>
        /// Only button 0 can report a press here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static void SetKeyDown(KeyCode key) => keysDown.Add(key);

        public static void SetKeyUp(KeyCode key) => keysUp.Add(key);

        public static void SetMouseButtonDown() => mouseDown = true;

        internal static void Clear()
        {
            keysDown.Clear();
            keysUp.Clear();
            mouseDown = false;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                BoxCollider box = o.GetComponent<BoxCollider>();
                if (box == null)
                {
                    continue;
                }
                // Starting enter at 0 makes a box around the origin a hit at distance 0, unlike
                // Unity, whose raycasts skip colliders that contain the origin; the boxes here
                // also ignore rotation.
                float enter = 0, exit = float.MaxValue;
                Slab(origin.x, direction.x, o.transform.position.x, box.size.x / 2, ref enter, ref exit);
                Slab(origin.y, direction.y, o.transform.position.y, box.size.y / 2, ref enter, ref exit);
                Slab(origin.z, direction.z, o.transform.position.z, box.size.z / 2, ref enter, ref exit);
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        static void Slab(float from, float along, float center, float half, ref float enter, ref float exit)
        {
            float t1 = (center - half - from) / along, t2 = (center + half - from) / along;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera's enabled flag is not checked here, while Unity's Camera.main returns the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name instead of playing it, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public class Texture2D : Object
    {
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static bool visible = true;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        static string dataPath;

        public static string persistentDataPath
        {
            get { return dataPath ??= Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Project_Planty")).FullName; }
            set { dataPath = value; }
        }

        /// <summary>
        /// Only sets the engine's flag here; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => Engine.Quit = true;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json also reads and writes public properties, which Unity's JsonUtility
        /// skips.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
