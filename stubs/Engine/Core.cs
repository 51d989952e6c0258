// Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only what the
// game's scripts in src/ call, plus what the start needs to build a scene in code and run frames
// (Engine.Step). Written from the scripts' calls, not from the engine's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Base of every engine object. A destroyed object compares equal to null.</summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && !Alive(this); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Component c)
                return (T)(Object)Clone(c.gameObject).GetComponent(c.GetType());
            return (T)(Object)Clone((GameObject)(Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            GameObject go = copy is Component c ? c.gameObject : (GameObject)(Object)copy;
            // Only the position is applied here and the rotation argument is ignored, unlike
            // Unity, which gives the copy that rotation too.
            go.transform.position = position;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

        static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component comp && !(comp is Transform))
                    Remap(comp, map);
            Engine.Roots.Add(copy);
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            map[src.transform] = go.transform;
            RectTransform from = src.transform, to = go.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.eulerAngles = from.eulerAngles;
            to.sizeDelta = from.sizeDelta;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                foreach (FieldInfo f in Fields(c.GetType()))
                    f.SetValue(n, f.GetValue(c));
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in from.children)
                if (!child.destroyed)
                    Copy(child.gameObject, map).transform.SetParentQuiet(to);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out Object m))
                    f.SetValue(c, m);
                else if (v is Array a)
                {
                    var n = (Array)a.Clone();
                    for (int i = 0; i < n.Length; i++)
                        if (n.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) n.SetValue(me, i);
                    f.SetValue(c, n);
                }
                else if (v is IList l && v.GetType().IsGenericType)
                {
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l)
                        n.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
                    f.SetValue(c, n);
                }
            }
        }

        /// <summary>The fields a script or UI part declares, below the engine's Component.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        /// <summary>A sample (prefab) stays out of the scene and the frame loop until cloned.</summary>
        internal bool isSample;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public RectTransform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives objects that are not UI
            // a plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (root) Engine.Roots.Add(this);
        }

        /// <summary>Keeps this object, as a sample for Instantiate, out of the scene.</summary>
        public void MakeSample()
        {
            isSample = true;
            Engine.Roots.Remove(this);
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue || t.gameObject.isSample || t.gameObject.destroyed) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (value) Engine.Wake(this);
            else if (was) Engine.Sleep(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component GetComponentInChildren(Type type)
        {
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in transform.children)
            {
                if (child.destroyed) continue;
                c = child.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            // As the engine does for serialized fields, public lists and strings start empty.
            foreach (FieldInfo f in Fields(type))
                if (f.IsPublic && f.GetValue(c) == null)
                {
                    if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.WakeOne(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;
        internal bool awoken, started, enabledNow;
        public GameObject gameObject { get { return gameObjectValue; } internal set { gameObjectValue = value; } }
        public Transform transform { get { return gameObjectValue.transform; } }
        public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
        public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
        public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public int childCount { get { return Live().Count; } }

        List<Transform> Live() { return children.FindAll(c => !c.destroyed); }

        public Vector3 position
        {
            // The world position here is the sum of the local positions up the parent chain,
            // ignoring parents' rotation and scale, unlike Unity.
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }

        /// <summary>
        /// Rotate adds to eulerAngles as a plain sum, with no wrap into 0 to 360, unlike the angles
        /// Unity reports.
        /// </summary>
        public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            // worldPositionStays is ignored: the local position is kept, so with true the world
            // position can move, unlike Unity, which keeps the world position.
            SetParentQuiet(p);
            if (p == null && !gameObject.isSample) Engine.Roots.Add(gameObject);
            else Engine.Roots.Remove(gameObject);
            Engine.Wake(gameObject);
        }

        internal void SetParentQuiet(Transform p)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
        }

        /// <summary>The child of that name ("a/b" walks a path), or null when there is none.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return Live().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal object waitFor;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    /// <summary>
    /// The frame loop that the engine runs: the start and the tests call Step with a time step
    /// of their choice.
    /// </summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        static float fixedTime;

        /// <summary>The scene's root objects, for the start to look objects up by path.</summary>
        public static IList<GameObject> RootObjects { get { return Roots.FindAll(r => !r.destroyed); } }

        /// <summary>Throws the whole scene away, as loading a new one does.</summary>
        public static void Reset()
        {
            foreach (GameObject r in Roots.ToArray()) Kill(r);
            Roots.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.time = 0;
            fixedTime = 0;
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.time += dt;
            List<MonoBehaviour> live = Collect();
            fixedTime += dt;
            // FixedUpdate runs here before Start is called on newly live behaviours, whereas Unity
            // calls Start before a behaviour's first FixedUpdate.
            while (fixedTime >= FixedStep)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                foreach (MonoBehaviour b in Collect()) Call(b, "FixedUpdate");
            }
            Time.deltaTime = dt;
            foreach (MonoBehaviour b in live)
                if (!b.started && Running(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (Running(b)) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Running(c.owner, false)) { c.done = true; continue; }
                if (Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            // OnGUI is called once per frame here, whereas Unity calls it once per GUI event,
            // often several times a frame.
            foreach (MonoBehaviour b in Collect()) Call(b, "OnGUI");
            for (int i = 0; i < destroyQueue.Count; i++)
                if (destroyQueue[i].Key <= Time.time)
                {
                    Kill(destroyQueue[i].Value);
                    destroyQueue.RemoveAt(i--);
                }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!(obj is null)) destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                obj.destroyed = true;
                return;
            }
            // Destroying here calls no OnDisable or OnDestroy, unlike Unity.
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            go.transform.SetParentQuiet(null);
            Roots.Remove(go);
        }

        static bool Running(MonoBehaviour b, bool needEnabled = true)
        {
            return !b.destroyed && b.gameObject != null && (!needEnabled || b.enabled) && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Collect()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject r in Roots.ToArray()) Collect(r, list);
            return list;
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (go.destroyed || !go.activeSelfValue) return;
            foreach (Component c in go.components)
                if (c is MonoBehaviour b && b.enabled && !b.destroyed) list.Add(b);
            foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, list);
        }

        /// <summary>Awake (once) and OnEnable for every behaviour now active under go.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            WakeTree(go);
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeSelfValue) return;
            foreach (Component c in go.components.ToArray()) WakeOne(c);
            foreach (Transform t in go.transform.children.ToArray()) WakeTree(t.gameObject);
        }

        internal static void WakeOne(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.enabledNow && Running(b)) { b.enabledNow = true; Call(b, "OnEnable"); }
        }

        /// <summary>A deactivated object's coroutines stop, and its behaviours are disabled.</summary>
        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour b && b.enabledNow)
                {
                    // Deactivation calls no OnDisable here, unlike Unity; it only clears the
                    // enabled mark and stops the behaviour's coroutines.
                    b.enabledNow = false;
                    StopCoroutines(b);
                }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelfValue) Sleep(t.gameObject);
        }

        static void Call(MonoBehaviour b, string method)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(b, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine r in coroutines) if (r.owner == owner) r.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // A coroutine starts here even when its owner's object is inactive, unlike Unity,
            // which refuses with an error; it runs up to its first yield, then is dropped on the
            // next Step.
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.waitFor is WaitForSeconds) return Time.time >= c.resumeAt;
            if (c.waitFor is WWW w) return w.isDone;
            if (c.waitFor is Coroutine inner) return inner.done;
            return true;
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                bool more;
                try { more = c.stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = c.stack.Peek().Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = y;
                if (y is WaitForSeconds s) c.resumeAt = Time.time + s.seconds;
                return;
            }
            c.done = true;
        }
    }
}
