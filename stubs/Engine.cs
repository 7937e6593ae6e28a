// Stand-in for the Unity engine, not the engine itself: the objects, components and frame loop that
// the game's scripts rely on. Engine.Step, which only this stand-in has, advances one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// This accepts only GameObjects, so passing a component fails the cast, whereas Unity's
        /// Destroy can also remove a single component. The object goes at the next DestroyDoomed,
        /// at the start or end of Step.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        /// <summary>
        /// Takes only a GameObject and marks its root, whereas Unity also accepts a component.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.kept = true;

        /// <summary>Clones the object with its children, components and their field values.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject copy = Copy((GameObject)(Object)original);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.SetParent(parent);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelfField = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                copy.components.Add(c.CloneFor(copy));
            }
            foreach (Transform child in original.transform.children)
            {
                Transform childCopy = Copy(child.gameObject).transform;
                childCopy.parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool kept;
        public string tag = "Untagged";

        /// <summary>Of the component types, only RectTransform is taken: it becomes the object's transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Calls the method on every script of the object, with the value if it takes one.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour c in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(c, methodName, value);
            }
        }

        /// <summary>Active objects by name; the scene's own before those kept by DontDestroyOnLoad.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.OrderBy(g => g.transform.root.gameObject.kept).FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, enabledCalled, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            gameObject.Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.enabledCalled = c.started = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, left = time });

        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine handle; as in Unity, the
        /// routine runs to its first yield right away.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Timer r = new Engine.Timer { owner = this, routine = routine };
            if (Engine.Advance(r)) Engine.routines.Add(r);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent { get; internal set; }

        /// <summary>The world position: the parent's position and the offset from it (no rotation or scale).</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        internal Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
            Engine.Refresh(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// There is no timeScale here, so Step always sets both to the same value, whereas Unity
        /// scales deltaTime.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    /// <summary>The host's handle on the stand-in: it steps frames and, for tests, empties the world.</summary>
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float left;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Action> posted = new List<Action>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Timer> routines = new List<Timer>();
        internal static int? sceneToLoad;

        /// <summary>One frame: messages from Java, Start, FixedUpdate, Update, Invoke calls, coroutines, then destruction and a scene load.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
            DestroyDoomed();
            Action[] messages = posted.ToArray();
            posted.Clear();
            foreach (Action m in messages) m();
            List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour c in live.Where(c => !c.started).ToArray())
            {
                if (Alive(c)) { c.started = true; Call(c, "Start"); }
            }
            // FixedUpdate runs exactly once per Step with the frame's deltaTime, whereas Unity
            // runs it zero or more times on its own fixed timestep.
            foreach (MonoBehaviour c in live) if (Alive(c)) Call(c, "FixedUpdate");
            foreach (MonoBehaviour c in live) if (Alive(c)) Call(c, "Update");
            foreach (Timer t in invokes.ToArray())
            {
                t.left -= deltaTime;
                if (t.left > 0) continue;
                invokes.Remove(t);
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }
            foreach (Timer r in routines.ToArray())
            {
                r.left -= deltaTime;
                if (!Alive(r.owner) || r.left <= 0 && !Advance(r)) routines.Remove(r);
            }
            DestroyDoomed();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) DestroyNow(go);
                SceneManager.Loaded(index);
            }
        }

        /// <summary>Empties the world, as a new start of the program would.</summary>
        public static void Reset()
        {
            foreach (Component c in objects.SelectMany(g => g.components)) c.destroyed = c.gameObject.destroyed = true;
            objects.Clear();
            doomed.Clear();
            posted.Clear();
            invokes.Clear();
            routines.Clear();
            sceneToLoad = null;
            SceneManager.Reset();
        }

        static bool Alive(MonoBehaviour c) => !c.destroyed && c.gameObject.activeInHierarchy && !doomed.Contains(c.gameObject);

        internal static bool Advance(Timer r)
        {
            if (!r.routine.MoveNext()) return false;
            // Only WaitForSeconds delays. Any other yield, including a nested IEnumerator, resumes
            // on the next frame, whereas Unity waits for a nested routine to finish.
            r.left = r.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        /// <summary>Awake and OnEnable for the scripts that have become active, OnDisable for those that no longer are.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (go.activeInHierarchy && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
                bool on = go.activeInHierarchy && !c.destroyed;
                if (on && !c.enabledCalled) { c.enabledCalled = true; Call(c, "OnEnable"); }
                else if (!on && c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void DestroyDoomed()
        {
            foreach (GameObject go in doomed.ToArray()) DestroyNow(go);
            doomed.Clear();
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components)
            {
                // OnDisable is called here, but OnDestroy never is, whereas Unity sends both.
                if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
                c.destroyed = true;
            }
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        /// <summary>Calls a script's message method by name, private or not, as the engine does.</summary>
        internal static void Call(Component c, string method, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}
