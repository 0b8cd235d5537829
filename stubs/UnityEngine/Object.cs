// Stand-in for the Unity engine's objects, components and behaviours: not Unity, only the members
// that the game's scripts call, written from those calls so that the scripts run as they do in Unity.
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
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Awaken();
            return copy;
        }

        // Destroyed at the end of the frame in which t seconds of game time have passed.
        public static void Destroy(GameObject obj, float t = 0f)
        {
            SceneManager.doomed.Add((obj, Time.time + t));
        }

        public static void DestroyImmediate(GameObject obj)
        {
            // No OnDestroy message is sent here, unlike Unity.
            obj.destroyed = true;
            obj.transform.SetParent(null, false);
            foreach (Transform child in obj.transform.children.ToArray()) DestroyImmediate(child.gameObject);
            SceneManager.objects.Remove(obj);
        }

        // The components of the active objects in the loaded scene, in the order they were made.
        public static Object[] FindObjectsOfType(Type type)
        {
            return SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(transform = new Transform { gameObject = this });
            SceneManager.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            Awaken();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Awaken();
            return component;
        }

        // Calls the method on each behaviour of this object that has it, with the value if it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no behaviour has is dropped silently here, while Unity's default logs
            // an error.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Call(methodName, value);
        }

        // Awake runs once for each behaviour, when its object is first active in a loaded scene.
        internal void Awaken()
        {
            // No OnEnable is sent here, unlike Unity, which sends it as a behaviour becomes
            // active.
            if (SceneManager.building || destroyed || !activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.awoken) continue;
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Awaken();
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.transform.rotation = transform.rotation;
            // Each component is copied shallowly, so fields that refer to parts of the original
            // still point at the original, while Unity's Instantiate points them at the matching
            // parts of the copy.
            foreach (Component component in components.Skip(1)) copy.components.Add(component.Clone(copy));
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;
        private List<(IEnumerator routine, float until, int frame)> routines = new List<(IEnumerator, float, int)>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs to the first yield at once; WaitForSeconds waits that much game time, anything else a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            // This returns nothing here, while Unity hands back a Coroutine that callers can yield
            // on or stop.
            Guard(() =>
            {
                if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), Time.frameCount));
            });
        }

        internal void Resume()
        {
            foreach (var waiting in routines.ToArray())
            {
                if (waiting.frame == Time.frameCount || waiting.until > Time.time) continue;
                routines.Remove(waiting);
                StartCoroutine(waiting.routine);
            }
        }

        // Calls a message such as Update by name, public or not; an exception is logged, as Unity does.
        internal void Call(string method, object value = null)
        {
            if (!methods.TryGetValue((GetType(), method), out MethodInfo info))
                methods[(GetType(), method)] = info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null) Guard(() => info.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value }));
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                e = (e as TargetInvocationException)?.InnerException ?? e;
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
            copy.awoken = copy.started = false;
            copy.routines = new List<(IEnumerator, float, int)>();
            return copy;
        }
    }

    // Translation only: a child's position is its parent's plus its own, and so are its angles.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        public Vector3 right
        {
            get
            {
                // Only the y angle counts here; Unity's right also turns with pitch and roll.
                float y = eulerAngles.y * MathF.PI / 180;
                return new Vector3(MathF.Cos(y), 0, -MathF.Sin(y));
            }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position, euler = eulerAngles;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            position = world;
            eulerAngles = euler;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            // The rotation field is left as it was here, while Unity's LookAt sets the whole
            // rotation.
            eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
