// Stand-in for the game engine (namespace UnityEngine): not the engine, only the members that the
// game's scripts call, doing the plain case, plus Engine, Input.Touch, Resources.Put and
// Camera.WorldToScreenPoint, with which the host's part drives it. The camera looks along +z with one
// world unit a pixel, so rays go along +z.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

        /// <summary>
        /// Destruction happens at once: the object, its components and its children leave the scene
        /// immediately. Unity finishes the current frame first.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null) { go.transform.parent = null; go.Remove(); }
            else { obj.destroyed = true; ((Component)obj).gameObject.components.Remove((Component)obj); }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The rotation is ignored and the original must be a GameObject, unlike Unity, which
        /// applies the rotation and can also clone a single component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree((GameObject)original, null, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component) CopySerialized(pair.Key, pair.Value, copies);
            // Awake is called on every copy, even under an inactive object, unlike Unity, which
            // waits for activation.
            foreach (Object c in copies.Values.ToList())
                if (c is Component) Engine.Call(c, "Awake");
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(source.name);
            go.activeSelf = source.activeSelf;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            copies[source] = go;
            copies[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) copies[c] = go.Attach(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, go.transform, copies);
            return go;
        }

        /// <summary>
        /// A List or any other non-array object is shared with the original, not copied, and public
        /// fields Unity would not serialise are copied too. Unity gives the clone its own
        /// serialised copy.
        /// </summary>
        static void CopySerialized(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), copies));
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            Object obj = value as Object;
            if (obj != null && copies.ContainsKey(obj)) return copies[obj];
            Array array = value as Array;
            if (array == null) return value;
            array = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), copies), i);
            return array;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(typeof(Transform));
            live.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable, OnDisable and any pending Awake.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Attach(typeof(T));
            // Called even when the object is inactive, unlike Unity.
            Engine.Call(component, "Awake");
            return component;
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal void Remove()
        {
            destroyed = true;
            live.Remove(this);
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, body = routine }); }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            // Keeps localPosition, so the world position shifts with the new parent. In Unity,
            // assigning parent keeps the world position.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent offsets are only added up; rotation and scale are ignored, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public int pixelWidth = 1024;
        public int pixelHeight = 768;

        /// <summary>
        /// Any first active Camera counts, with no MainCamera tag check, unlike Unity.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 p = transform.position;
            return new Ray(new Vector3(p.x + point.x - pixelWidth / 2, p.y + point.y - pixelHeight / 2, p.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            return point - transform.position + new Vector3(pixelWidth / 2, pixelHeight / 2, 0);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Ignores ray.direction, rotation and scale: every ray goes along +z and every box is
        /// axis-aligned. It hits the nearest box whose front face lies at or beyond the origin.
        /// Unity casts along the ray's direction against all colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                Vector3 c = box.transform.position + box.center;
                float distance = c.z - box.size.z / 2 - ray.origin.z;
                if (Math.Abs(ray.origin.x - c.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - c.y) <= box.size.y / 2
                    && distance >= 0 && distance < hit.distance)
                    hit = new RaycastHit { collider = box, distance = distance };
            }
            return hit.collider != null;
        }
    }

    public static class Input
    {
        private static Vector3? pending;
        private static bool down;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

        public static void Touch(Vector2 screenPoint) { pending = screenPoint; }

        internal static void NextFrame()
        {
            down = pending.HasValue;
            if (down) mousePosition = pending.Value;
            pending = null;
        }
    }

    /// <summary>Runs the frames: Update on every active behaviour, then the coroutines that are due.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        private static readonly List<Routine> routines = new List<Routine>();

        public static IEnumerable<GameObject> Objects { get { return GameObject.live.Where(g => g.activeInHierarchy); } }

        /// <summary>
        /// Only Update and coroutines run; Start, LateUpdate and other messages are never called,
        /// unlike Unity.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            List<Routine> due = routines.ToList();
            foreach (Component c in Objects.ToList().SelectMany(g => g.components.ToList()))
                if (c is MonoBehaviour && c) Call(c, "Update");
            foreach (Routine r in due)
            {
                routines.Remove(r);
                if (r.owner && (r.wait -= deltaTime) > 0) routines.Add(r);
                else if (r.owner) Resume(r);
            }
            Input.NextFrame();
        }

        public static void Clear()
        {
            foreach (GameObject g in GameObject.live.ToList()) g.Remove();
            routines.Clear();
            Resources.assets.Clear();
        }

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) return;
            WaitForSeconds w = r.body.Current as WaitForSeconds;
            r.wait = w == null ? 0 : w.seconds;
            routines.Add(r);
        }

        internal static void Call(Object target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(target, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>
        /// Gives the directory of the running program, not Unity's data folder.
        /// </summary>
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        /// <summary>Makes obj the asset at path; a GameObject leaves the scene and becomes a prefab.</summary>
        public static void Put(string path, Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null) RemoveFromScene(go);
            assets[path] = obj;
        }

        static void RemoveFromScene(GameObject go)
        {
            GameObject.live.Remove(go);
            foreach (Transform child in go.transform.children) RemoveFromScene(child.gameObject);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.dataPath, "PlayerPrefs.dat"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                using (BinaryReader r = new BinaryReader(File.OpenRead(FilePath)))
                    for (int n = r.ReadInt32(); n > 0; n--)
                    {
                        string key = r.ReadString();
                        char kind = r.ReadChar();
                        values[key] = kind == 'i' ? r.ReadInt32() : kind == 'f' ? r.ReadSingle() : (object)r.ReadString();
                    }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Values reach disk only here, whereas Unity also writes PlayerPrefs when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(FilePath)))
            {
                w.Write(Values.Count);
                foreach (KeyValuePair<string, object> pair in Values)
                {
                    w.Write(pair.Key);
                    if (pair.Value is int) { w.Write('i'); w.Write((int)pair.Value); }
                    else if (pair.Value is float) { w.Write('f'); w.Write((float)pair.Value); }
                    else { w.Write('s'); w.Write((string)pair.Value); }
                }
            }
        }
    }

    public class Texture : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>What was played since the host last looked.</summary>
        public static readonly List<AudioClip> Played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) { Played.Add(clip); }
    }

    public enum SystemLanguage { English, Russian }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored and no component is added for it, unlike Unity.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 1, 0); } }
    }
}
