// Stands in for the Unity engine, which can't run here: objects, components, the transform
// hierarchy, coroutines and the frame loop (Engine.Step), kept plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        // As in the engine, a destroyed object, and a component that no GameObject holds, equal null.
        static bool IsNull(Object o) => o is null || o.destroyed || (o is Component c && c.gameObject is null);
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject g) return (T)(Object)Engine.Clone(g, null);
            var c = (Component)(Object)original;
            var clone = Engine.Clone(c.gameObject, null);
            return (T)(Object)clone.components[c.gameObject.components.IndexOf(c)];
        }

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Unity also calls OnEnable when an object is activated and OnDisable when it is
            // deactivated. This stub calls only Awake, once per script.
            if (value) Engine.Awaken(this);
            else Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes<RequireComponent>(true))
                if (!components.Any(required.m_Type0.IsInstanceOfType)) AddComponent(required.m_Type0);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) Engine.Awaken(this);
            return component;
        }

        /// <summary>
        /// Unity throws for a tag that is not defined in the project; this stub accepts any tag and
        /// returns null when nothing matches.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In Unity, setting enabled also calls OnEnable or OnDisable. Here it only decides whether
        /// Start and Update run.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Advance(coroutine);
            return coroutine;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Unity scales the local position by the parents' scale, but here localScale takes no
            // part in position.
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // The stand-in's own calls for a host: Step runs one frame as the engine's player loop does.
    public static class Engine
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static int frame;

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            frame++;
            var scripts = Live<MonoBehaviour>();
            foreach (var b in scripts.Where(b => !b.started && Runs(b))) { b.started = true; Call(b, "Start"); }
            // Unity's loop also runs FixedUpdate, LateUpdate and the physics and trigger messages.
            // This stub calls only Awake, Start and Update.
            foreach (var b in scripts.Where(Runs)) Call(b, "Update");
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && c.frame < frame && Time.time >= c.resumeAt) Advance(c);
            foreach (var agent in Live<AI.NavMeshAgent>().Where(Runs)) agent.Move(Time.deltaTime);
            foreach (var d in destroys.Where(d => Time.time >= d.at).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
            Input.down.Clear();
        }

        // Unloads the scene: every object goes, and time, input and the cursor start over.
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList()) DestroyNow(g);
            coroutines.Clear();
            destroys.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.Clear();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }

        static List<T> Live<T>() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void Call(Behaviour b, string method)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m == null) continue;
                try { m.Invoke(b, null); }
                catch (TargetInvocationException e) { Log(e.InnerException); }
                return;
            }
        }

        static void Log(Exception e) => Debug.Log($"{e.GetType().Name}: {e.Message}");

        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) { b.awoken = true; Call(b, "Awake"); }
            for (int i = 0; i < g.transform.childCount; i++) Awaken(g.transform.GetChild(i).gameObject);
        }

        internal static void Advance(Coroutine c)
        {
            c.frame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Log(e); more = false; }
            if (more) c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            else coroutines.Remove(c);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                while (g.transform.childCount > 0) DestroyNow(g.transform.GetChild(0).gameObject);
                g.transform.parent = null;
                g.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(g);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            coroutines.RemoveAll(co => co.owner.destroyed);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var clone = new GameObject(parent is null ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer };
            clone.SetActive(false);
            foreach (var c in original.components.Skip(1))
            {
                // Unity's Instantiate points references to objects inside the cloned hierarchy at
                // their copies. This MemberwiseClone is shallow, so copied fields keep referring
                // to the original's objects and share its lists and arrays.
                var copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                copy.gameObject = clone;
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                clone.components.Add(copy);
            }
            clone.transform.parent = parent;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            for (int i = 0; i < original.transform.childCount; i++) Clone(original.transform.GetChild(i).gameObject, clone.transform);
            clone.SetActive(original.activeSelf);
            return clone;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Unity's RequireComponent accepts up to three types; this stub's takes one.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
}
