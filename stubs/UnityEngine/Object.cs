// Plain stand-in for the Unity engine: Object, GameObject, components, Transform and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId;
        private static readonly Dictionary<int, Object> live = new Dictionary<int, Object>();
        private int instanceId;
        internal bool destroyed;

        public string name { get; set; } = "";

        public Object()
        {
            this.Register();
        }

        internal void Register()
        {
            instanceId = ++nextInstanceId;
            destroyed = false;
            live[instanceId] = this;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            live.Remove(instanceId);
        }

        internal static Object FindLive(int id)
        {
            Object found;
            return live.TryGetValue(id, out found) ? found : null;
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Spawn(original as GameObject, null) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation is ignored here and only a GameObject original is passed on, unlike
            // Unity, which applies the rotation and can also clone from a component.
            return Engine.Spawn(original as GameObject, position) as T;
        }

        // Only GameObjects are destroyed here: the scripts destroy nothing else.
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj as GameObject);
        }

        // Components of type T on the active objects of the loaded scenes.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Active().OfType<T>().ToArray();
        }

        /// <summary>
        /// A component passed here fails the cast to GameObject in this stub, unlike Unity, which
        /// keeps the component's whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            // Only Awake is sent here, unlike Unity, which also calls OnEnable on a new
            // ScriptableObject.
            Engine.Send(asset, "Awake", null);
            return asset;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool kept;
        internal bool destroyPending;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            this.transform = new Transform(this);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal GameObject root
        {
            get { return transform.parent == null ? this : transform.parent.gameObject.root; }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, unlike Unity, which also sends OnEnable or OnDisable to
            // the object's behaviours.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            // Nothing runs and no attribute is checked here, unlike Unity, which enforces
            // RequireComponent and DisallowMultipleComponent and, on an active object, runs Awake
            // at once.
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject target)
        {
            Component copy = (Component)this.MemberwiseClone();
            copy.Register();
            copy.gameObject = target;
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartRoutine(this, routine);
        }

        // Stops only routines started by name; StartCoroutine(IEnumerator) starts none, so nothing stops.
        public void StopCoroutine(string methodName)
        {
        }
    }

    // Positions are world positions; a parent only orders and shows or hides its children.
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Transform parent { get; private set; }

        internal Transform(GameObject owner)
        {
            gameObject = owner;
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal double resumeAt;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }
}
