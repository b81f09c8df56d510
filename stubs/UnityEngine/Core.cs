// Stand-in for Unity's object model (UnityEngine): objects, hierarchy, behaviours and their lifecycle,
// Invoke, coroutines, Time, and the frame loop (Engine) that host/ drives. Plain C#, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Unity's ToString gives the name followed by the type in brackets, such as "Cube
        /// (UnityEngine.GameObject)"; here it is the bare name.
        /// </summary>
        public override string ToString() => name;
        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var c = Engine.Clone(original, null);
            var t = c is GameObject g ? g.transform : ((Component)c).transform;
            t.position = position;
            t.rotation = rotation;
            return (T)c;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var arr = Array.CreateInstance(type, found.Length);
            Array.Copy(found, arr, found.Length);
            return (Object[])arr;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        bool _active = true;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Any(typeof(RectTransform).IsAssignableFrom) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.all.Add(this);
            foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if ((type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI" || type == typeof(CanvasGroup) || type == typeof(Canvas)) && !(transform is RectTransform))
            {
                var rt = new RectTransform();
                transform.CopyTo(rt);
                components[components.IndexOf(transform)] = rt;
                transform = rt;
            }
            if (type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var g in Engine.all.ToList())
            {
                if (g.name != parts[0] || !g.activeInHierarchy) continue;
                var t = g.transform;
                for (var i = 1; t != null && i < parts.Length; i++)
                    t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        internal virtual void OnCloned() { }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        Vector3 _lp, _le, _ls = Vector3.one;

        internal void CopyTo(Transform t)
        {
            t.gameObject = gameObject; t._lp = _lp; t._le = _le; t._ls = _ls; t._parent = _parent; t.children = children;
            foreach (var c in children) c._parent = t;
            if (_parent != null) _parent.children[_parent.children.IndexOf(this)] = t;
        }

        public Transform parent { get => _parent; set => SetParent(value); }
        /// <summary>
        /// SetParent(p) and the parent setter pass false here, so the object keeps its local
        /// position; in Unity both keep the world position, as SetParent(p, true) does.
        /// </summary>
        public void SetParent(Transform p) => SetParent(p, false);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            // Only the world position is kept here; Unity's worldPositionStays also keeps the
            // world rotation and scale.
            if (worldPositionStays) position = pos;
            Engine.Refresh(gameObject);
        }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        /// <summary>
        /// Only direct children are matched, by exact name; Unity's Transform.Find also accepts a
        /// path such as "Arm/Hand".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public void SetAsLastSibling() { if (_parent != null) { _parent.children.Remove(this); _parent.children.Add(this); } }
        public void SetAsFirstSibling() { if (_parent != null) { _parent.children.Remove(this); _parent.children.Insert(0, this); } }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 localPosition { get => _lp; set => _lp = value; }
        public Vector3 localEulerAngles { get => _le; set => _le = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360)); }
        public Quaternion localRotation { get => Quaternion.Euler(_le); set => _le = value.eulerAngles; }
        public Vector3 localScale { get => _ls; set => _ls = value; }
        public Vector3 lossyScale => _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls);
        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 eulerAngles
        {
            get => _parent == null ? _le : rotation.eulerAngles;
            set { if (_parent == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
        }
        public Vector3 position
        {
            get => _parent == null ? _lp : _parent.TransformPoint(_lp);
            set => _lp = _parent == null ? value : _parent.InverseTransformPoint(value);
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; Engine.Refresh(gameObject); }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onState;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time, frame = Time.frameCount });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : YieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + (e is TargetInvocationException t ? t.InnerException : e));
    }

    /// <summary>The frame loop and world that Unity's player would run; host/ calls Step once a frame.</summary>
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float due; public int frame; }
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static bool Quit { get; internal set; }
        public static IEnumerable<GameObject> Roots => all.Where(g => !g.prefab && !g.destroyed && g.transform.parent == null).ToList();

        public static void Prefab(GameObject go)
        {
            foreach (var g in Subtree(go)) g.prefab = true;
            Refresh(go);
        }

        public static void Reset()
        {
            Unload();
            all.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear();
            DG.Tweening.DOTween.KillAll();
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Social.Active = null;
            Quit = false;
            SceneManagement.SceneManager.Reset();
        }

        internal static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var g in all.Where(g => g.transform.parent == null).ToList()) Refresh(g);
        }

        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.time += Time.deltaTime;
            SceneManagement.SceneManager.Tick();
            var live = Behaviours().ToList();
            foreach (var b in live.Where(b => !b.started && b.awoken && b.isActiveAndEnabled))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
            }
            // Step calls Start and Update but neither FixedUpdate nor LateUpdate, which Unity also
            // calls on each enabled script.
            foreach (var b in live.Where(b => b.started && b.isActiveAndEnabled && !b.destroyed)) Call(b, "Update");
            foreach (var p in invokes.Where(p => p.due <= Time.time + 1e-4f && p.frame < Time.frameCount).OrderBy(p => p.due).ToList())
            {
                if (!invokes.Remove(p) || !p.owner) continue;
                Call(p.owner, p.method);
            }
            foreach (var c in coroutines.ToList()) if (!(c.wait is WaitForEndOfFrame)) Resume(c);
            DG.Tweening.DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var c in coroutines.ToList()) if (c.wait is WaitForEndOfFrame) { c.wait = null; Resume(c); }
            coroutines.RemoveAll(c => c.done);
            foreach (var d in destroyQueue.Where(d => d.due <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                // A destroyed component is only flagged and removed, with no OnDisable or
                // OnDestroy, both of which Unity sends to a destroyed MonoBehaviour; a GameObject
                // goes through Kill.
                if (d.obj is GameObject g) Kill(g);
                else if (d.obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else d.obj.destroyed = true;
            }
        }

        internal static void Unload()
        {
            foreach (var g in all.Where(g => g.transform.parent == null).ToList()) Kill(g);
            destroyQueue.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours() => all.Where(g => !g.prefab).SelectMany(g => g.components.OfType<MonoBehaviour>());

        internal static IEnumerable<GameObject> Subtree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

        static void Kill(GameObject g)
        {
            foreach (var s in Subtree(g).ToList())
            {
                // Kill sends OnDisable to scripts that were enabled but no OnDestroy, which Unity
                // also sends when it destroys a script.
                foreach (var b in s.components.OfType<MonoBehaviour>().Where(b => b.onState)) { b.onState = false; Call(b, "OnDisable"); }
                foreach (var c in s.components) c.destroyed = true;
                s.destroyed = true;
                all.Remove(s);
            }
            g.transform.parent?.children.Remove(g.transform);
            invokes.RemoveAll(p => p.owner.destroyed);
            foreach (var c in coroutines.Where(c => c.owner.destroyed)) c.done = true;
        }

        internal static void Refresh(GameObject root)
        {
            if (building) return;
            foreach (var g in Subtree(root).ToList())
            {
                var active = g.activeInHierarchy;
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    var on = active && b.enabled;
                    if (on == b.onState || !b.awoken) continue;
                    b.onState = on;
                    Call(b, on ? "OnEnable" : "OnDisable");
                }
                if (!active) foreach (var c in coroutines.Where(c => c.owner.gameObject == g)) c.done = true;
            }
        }

        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null)
                        ?? t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) if (!b.destroyed) Call(b, message, arg);
        }

        internal static void Resume(Coroutine c)
        {
            while (!c.done)
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
                switch (c.wait)
                {
                    case WaitForSeconds _ when Time.time + 1e-4f < c.until: return;
                    case CustomYieldInstruction y when y.keepWaiting: return;
                    case Coroutine o when !o.done: return;
                    case WaitForEndOfFrame _: return;
                }
                if (c.wait is int f && f == Time.frameCount) return;
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    c.wait = null;
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                c.wait = e.Current;
                if (c.wait is IEnumerator inner) { c.stack.Push(inner); c.wait = null; }
                else if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
                else if (!(c.wait is YieldInstruction)) { c.wait = Time.frameCount; return; }
            }
        }

        internal static Object Clone(Object original, Transform parent)
        {
            var src = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            // Only fields whose declared type is an Object are pointed at the copies, while Unity
            // also remaps Objects held in serialized arrays and lists.
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
            Refresh(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            if (!src.activeSelf) g.SetActive(false);
            map[src] = g;
            if (src.transform is RectTransform) g.AddComponent<RectTransform>();
            var t = g.transform;
            t.localPosition = src.transform.localPosition; t.localEulerAngles = src.transform.localEulerAngles; t.localScale = src.transform.localScale;
            map[src.transform] = t;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private unserialized ones included, and
                // leaves lists and arrays shared with the source; Unity's Instantiate copies only
                // serialized fields, into new collections.
                var n = (Component)c.Copy();
                n.gameObject = g;
                if (n is MonoBehaviour m) m.awoken = m.started = m.onState = false;
                n.OnCloned();
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform) CloneTree(ch.gameObject, map).transform.SetParent(t);
            return g;
        }
    }
}
