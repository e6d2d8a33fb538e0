// Stand-in for the Unity engine: objects, components, messages, coroutines and the frame loop
// that a host (the example or the tests) runs by hand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Return, G, F, Space, Escape, Q, W, E }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
    }

    public static class Application
    {
        /// <summary>Host: set when the game asks to quit.</summary>
        public static bool quit;
        public static void Quit() { quit = true; }
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (b && ReferenceEquals(a, b)) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o, float t = 0) { Engine.destroys.Add((o, Engine.now + t)); }

        /// <summary>Clones the object with its components and children; the clone wakes at once.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = Engine.Clone(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in Engine.Fields(c))
                    if (f.GetValue(c) is object v && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake();
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = new Transform();
            Attach(transform);
        }

        internal void Attach(Component c) { c.gameObject = this; c.order = Engine.order++; components.Add(c); }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value)
            {
                foreach (Behaviour b in all.Where(g => g.transform.IsUnder(transform) && g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList())
                    if (b.awoken && b.enabled) Engine.Send(b, "OnEnable");
                Engine.Wake();
            }
            else Engine.routines.RemoveAll(r => r.owner.transform.IsUnder(transform));
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>Adds a component; a RectTransform takes the place of the Transform.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is RectTransform rect)
            {
                rect.CopyFrom(transform);
                components.Remove(transform);
                transform = rect;
            }
            Attach(c);
            Engine.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            all.Where(g => g.transform.IsUnder(transform) && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T[] GetComponentsInParent<T>()
        {
            List<T> found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.components.OfType<T>());
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal int order;
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInParent<T>() => gameObject.GetComponentsInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Start(this, routine);
            return new Coroutine();
        }

        public void InvokeRepeating(string method, float time, float repeatRate) { StartCoroutine(Repeat(method, time, repeatRate)); }

        IEnumerator Repeat(string method, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, method);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void print(object message) { Console.WriteLine(message); }

        public void SendMessageUpwards(string method)
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components.ToArray()) Engine.Send(c, method);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        internal void CopyFrom(Transform t) { parent = t.parent; localPosition = t.localPosition; localScale = t.localScale; rotation = t.rotation; }

        internal bool IsUnder(Transform t) => this == t || (parent != null && parent.IsUnder(t));

        /// <summary>The world scale.</summary>
        internal Vector3 Scale => parent == null ? localScale : Mul(parent.Scale, localScale);
        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        /// <summary>World position: a child follows its parent, mirrored by the parent's scale.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Mul(parent.Scale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.Scale, d = value - parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 right
        {
            get
            {
                double a = rotation.eulerAngles.z * Math.PI / 180;
                return new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0);
            }
        }

        public void Translate(Vector3 v)
        {
            double a = rotation.eulerAngles.z * Math.PI / 180;
            position += new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
        }

        public Transform Find(string childName) =>
            GameObject.all.FirstOrDefault(g => g.transform.parent == this && g.name == childName)?.transform;

        /// <summary>Host: puts this under a parent, keeping its local position.</summary>
        public void SetParent(Transform p) { parent = p; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    /// <summary>Host side of the stand-in: loading, frames, messages and coroutines.</summary>
    public static class Engine
    {
        internal class Routine { public Component owner; public IEnumerator it; public double wakeAt; public int frame; }

        internal static int order, frameCount;
        internal static double now;
        internal static bool loading;
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(Object o, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every object of the scene, inactive ones and prefabs included, for the host.</summary>
        public static List<GameObject> Objects => GameObject.all.ToList();

        /// <summary>Builds the scene of that name; set by the host.</summary>
        public static Action<string> sceneBuilder;
        internal static string sceneToLoad;

        /// <summary>Empties the scene and builds the one named, then wakes it.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject g in GameObject.all) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            GameObject.all.Clear();
            routines.Clear();
            destroys.Clear();
            Physics2D.Clear();
            loading = true;
            try { sceneBuilder(scene); }
            finally { loading = false; }
            Wake();
        }

        /// <summary>Calls Awake and OnEnable on components newly active, in the order they were added.</summary>
        internal static void Wake()
        {
            if (loading) return;
            foreach (Component c in GameObject.all.SelectMany(g => g.components).OrderBy(c => c.order).ToList())
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy || c.awoken) continue;
                c.awoken = true;
                Send(c, "Awake");
                if (!(c is Behaviour b) || b.enabled) Send(c, "OnEnable");
            }
        }

        static IEnumerable<Behaviour> Live() => GameObject.all.ToList()
            .SelectMany(g => g.components.OfType<Behaviour>().ToList());

        static bool Running(Behaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Live())
            {
                if (!Running(b)) continue;
                if (!b.started) { b.started = true; Send(b, "Start"); }
                if (Running(b)) Send(b, message);
            }
        }

        /// <summary>Runs one frame with these keys pressed (down this frame) and held.</summary>
        public static void Frame(IEnumerable<KeyCode> pressed, IEnumerable<KeyCode> held = null)
        {
            frameCount++;
            now += Time.deltaTime;
            Input.down = new HashSet<KeyCode>(pressed ?? new KeyCode[0]);
            Input.held = new HashSet<KeyCode>(held ?? new KeyCode[0]);
            Broadcast("FixedUpdate");
            Physics2D.Step();
            Broadcast("Update");
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && frameCount > r.frame && now + 1e-6 >= r.wakeAt) Step(r);
            Broadcast("LateUpdate");
            foreach ((Object o, double at) d in destroys.ToList())
            {
                if (now + 1e-6 < d.at) continue;
                destroys.Remove(d);
                Remove(d.o);
            }
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
        }

        static void Remove(Object o)
        {
            GameObject g = (GameObject)o;
            foreach (GameObject child in GameObject.all.Where(x => x.transform.IsUnder(g.transform)).ToList())
            {
                child.destroyed = true;
                child.components.ForEach(x => x.destroyed = true);
                GameObject.all.Remove(child);
            }
            routines.RemoveAll(r => r.owner.destroyed);
        }

        /// <summary>Starts a coroutine of this component, run to its first yield at once.</summary>
        internal static void Start(Component owner, IEnumerator it)
        {
            Routine r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
        }

        internal static void Step(Routine r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frameCount;
            r.wakeAt = r.it.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        /// <summary>Calls a message by reflection, private ones and base classes' included.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[(type, message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = clone;
            foreach (Component c in original.components)
            {
                Component copy;
                if (c == original.transform) copy = c is RectTransform ? (Component)clone.AddComponentUnwoken(new RectTransform()) : clone.transform;
                else copy = clone.AddComponentUnwoken((Component)Activator.CreateInstance(c.GetType(), true));
                foreach (FieldInfo f in Fields(c)) f.SetValue(copy, f.GetValue(c));
                map[c] = copy;
            }
            clone.transform.parent = parent;
            foreach (GameObject child in GameObject.all.Where(g => g.transform.parent == original.transform).ToList())
                Clone(child, clone.transform, map);
            return clone;
        }

        /// <summary>A component's own fields, those of the engine's Component and Object left out.</summary>
        internal static IEnumerable<FieldInfo> Fields(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static Component AddComponentUnwoken(this GameObject g, Component c)
        {
            if (c is Transform t) { g.components.Remove(g.transform); g.transform = t; }
            g.Attach(c);
            return c;
        }
    }
}
