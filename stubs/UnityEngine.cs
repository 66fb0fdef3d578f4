// Stand-in for the Unity engine (not Unity's code): the objects, messages and frames that the game's
// scripts use, and the little a host needs to build a scene and play it (Engine, Input.SetAxis/PressKey).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0f)
            {
                Engine.Schedule(null, null, Time.time + t, () => Engine.Destroy(obj));
            }
            else
            {
                // Destruction is immediate here, so the object is gone for the rest of the frame,
                // whereas Unity only marks it and destroys it after the current Update loop.
                Engine.Destroy(obj);
            }
        }

        // The clone plays: a host keeps its prefabs inactive, outside the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            if (value)
            {
                activeSelf = true;
                Engine.Behaviours(this).ForEach(Engine.Wake);
            }
            else
            {
                List<MonoBehaviour> before = Engine.Behaviours(this);
                activeSelf = false;
                before.ForEach(Engine.Sleep);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        /// <summary>
        /// An undefined tag simply finds nothing here and gives null, unlike Unity, which throws
        /// for a tag missing from the tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public enum Space
    {
        World,
        Self
    }

    // A child keeps its offset from its parent; rotation and scale are its own.
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.Self ? rotation * translation : translation;

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, Time.time + time, () => Engine.Call(this, methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Repeat(methodName, Time.time + time, repeatRate);

        void Repeat(string methodName, float due, float repeatRate)
        {
            Engine.Schedule(this, methodName, due, () =>
            {
                Engine.Call(this, methodName);
                Repeat(methodName, due + repeatRate, repeatRate);
            });
        }

        public void CancelInvoke(string methodName) => Engine.pending.RemoveAll(p => p.owner == this && p.name == methodName);

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        Space,
        P
    }

    // The keyboard is a device: the host sets the axes and the keys pressed in the next frame.
    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>
        /// An axis that was never set gives 0 here, where Unity throws for an axis name that is not
        /// set up. The value also comes back exactly as set, without the smoothing Unity applies to
        /// keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void PressKey(KeyCode key) => pressed.Add(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // The values outlive the program through one file.
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> data;

        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                data = null;
            }
        }

        static Dictionary<string, object> Data => data ??= Load();

        static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string[] part = line.Split('\t', 3);
                loaded[part[1]] = part[0] == "i" ? int.Parse(part[2]) : part[0] == "f" ? float.Parse(part[2], CultureInfo.InvariantCulture) : part[2];
            }
            return loaded;
        }

        public static void Save() => File.WriteAllLines(path, Data.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetFloat(string key, float value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Behaviours(null).ForEach(b => Engine.Call(b, "OnApplicationQuit"));
            Engine.EndPlay();
            PlayerPrefs.Save();
            Engine.HasQuit = true;
        }
    }

    // The host's side: a fresh world, frames of 0.02 s game time, messages found by name.
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string name;
            public float due;
            public int frame;
            public Action run;
        }

        public const float FrameTime = 0.02f;
        public static string LoadedScene { get; internal set; }
        public static bool HasQuit { get; internal set; }
        internal static List<GameObject> objects = new List<GameObject>();
        public static IReadOnlyList<GameObject> Objects => objects;
        internal static List<Pending> pending = new List<Pending>();
        static int frameCount;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            objects.Clear();
            pending.Clear();
            Physics2D.contacts.Clear();
            Input.axes.Clear();
            Input.pressed.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            LoadedScene = null;
            HasQuit = false;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !HasQuit; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours(null).Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale > 0f)
            {
                // FixedUpdate and the physics step run exactly once per frame here, with the
                // frame's delta time, while Unity runs them zero or more times per frame at a
                // fixed step of its own.
                Behaviours(null).ForEach(b => Call(b, "FixedUpdate"));
                Physics2D.Step(Time.deltaTime);
            }
            Behaviours(null).Where(b => b.started).ToList().ForEach(b => Call(b, "Update"));
            foreach (Pending p in pending.ToList())
            {
                if (p.frame < frameCount && Time.time >= p.due - 1e-4f && pending.Contains(p) && (p.owner == null || p.owner.gameObject.activeInHierarchy))
                {
                    pending.Remove(p);
                    p.run();
                }
            }
            Input.pressed.Clear();
        }

        // The active behaviours under an object, or in the whole world.
        internal static List<MonoBehaviour> Behaviours(GameObject root) => Live<MonoBehaviour>(root == null ? objects : Subtree(root));

        static IEnumerable<GameObject> Subtree(GameObject root) => new[] { root }.Concat(root.transform.children.SelectMany(c => Subtree(c.gameObject)));

        internal static List<T> Live<T>(IEnumerable<GameObject> among = null) => (among ?? objects).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Call(MonoBehaviour b, string message, object argument = null)
        {
            if (!b.destroyed && b.gameObject.activeInHierarchy)
            {
                Message(b, message, argument);
            }
        }

        static void Message(MonoBehaviour b, string message, object argument = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Send(GameObject target, string message, object argument)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message, argument));
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            Call(b, "OnEnable");
        }

        internal static void Sleep(MonoBehaviour b)
        {
            Message(b, "OnDisable");
            pending.RemoveAll(p => p.owner == b && p.name == null);
        }

        internal static void Schedule(MonoBehaviour owner, string name, float due, Action run)
        {
            pending.Add(new Pending { owner = owner, name = name, due = due, frame = frameCount, run = run });
        }

        // A coroutine runs to its next yield: null waits a frame, WaitForSeconds that much game time.
        internal static void Step(MonoBehaviour b, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            // Any other yielded value waits one frame here, while Unity gives some yield types, a
            // nested IEnumerator among them, waits of their own.
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            Schedule(b, null, Time.time + wait, () => Step(b, routine));
        }

        internal static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.SetActive(false);
                go.transform.children.ToList().ForEach(c => Destroy(c.gameObject));
                go.transform.SetParent(null);
                // No OnDestroy message is sent here, while Unity calls OnDestroy on each destroyed
                // behaviour that had been active.
                go.components.ForEach(c => c.destroyed = true);
                go.destroyed = go.transform.destroyed = true;
                objects.Remove(go);
                pending.RemoveAll(p => p.owner != null && p.owner.destroyed);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour b && component.gameObject.activeInHierarchy)
                {
                    Sleep(b);
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                pending.RemoveAll(p => p.owner == component);
            }
        }

        // Play of the current objects ends (a scene change, quitting).
        internal static void EndPlay() => objects.Where(o => o.transform.parent == null).ToList().ForEach(Destroy);

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            foreach (Component component in map.Values.OfType<Component>())
            {
                foreach (FieldInfo field in Fields(component.GetType()))
                {
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, layer = original.layer, activeSelf = parent != null && original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                foreach (FieldInfo field in Fields(component.GetType()))
                {
                    // Every instance field is copied, including private and unserialized ones, and
                    // references to objects outside the copied tree stay shared. Unity copies only
                    // serialized fields and leaves the rest at their initial values.
                    field.SetValue(clone, field.GetValue(component));
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            original.transform.children.ForEach(c => Copy(c.gameObject, copy.transform, map));
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return field;
                }
            }
        }
    }
}
