// Stand-in for the Unity engine (UnityEngine.GameObject): components, activation, lookups and messages,
// run headless. A placeholder (art that is not shipped) makes the children and components asked of it. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool inScene;
        internal bool placeholder;
        internal bool dontDestroyOnLoad;
        internal List<Type> removedTypes;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tag = "Untagged";
            m_Transform = (Transform)EngineHost.NewComponent(this, typeof(Transform));
            components.Add(m_Transform);
            if (inScene) EngineHost.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; }

        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        /// <summary>In the scene and active: its behaviours get their messages.</summary>
        internal bool IsLive { get { return inScene && !destroyed && activeInHierarchy; } }

        /// <summary>A placeholder (a blank object for art that is not shipped, or a part made on one): lookups
        /// that miss make what was asked. Objects the code makes itself are strict.</summary>
        internal bool IsLenient { get { return placeholder; } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            EngineHost.ChangeHierarchy(this, () => activeSelfFlag = value);
        }

        public void SetActiveRecursively(bool state)
        {
            EngineHost.ChangeHierarchy(this, () => SetFlagDeep(m_Transform, state));
        }

        static void SetFlagDeep(Transform t, bool state)
        {
            t.gameObject.activeSelfFlag = state;
            foreach (Transform c in t.children) SetFlagDeep(c, state);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = EngineHost.FindComponentType(className);
            if (t == null)
            {
                Debug.LogError("AddComponent: the script class '" + className + "' can not be found.");
                return null;
            }
            return AddComponent(t);
        }

        Component Existing(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>On a placeholder, the component asked for is made, unless one of its kind was destroyed there before.</summary>
        Component Lenient(Type type)
        {
            if (IsLenient && type.IsAbstract) type = EngineHost.ConcreteKind(type) ?? type;
            if (!IsLenient || !EngineHost.CanCreate(type)) return null;
            if (removedTypes != null && removedTypes.Exists(t => type.IsAssignableFrom(t))) return null;
            return EngineHost.StartMade(EngineHost.FillReferences(AddComponent(type)));
        }

        /// <summary>
        /// Unity returns null when the object has no component of the asked type. Here a
        /// placeholder object answers that miss through Lenient with a newly made component, so
        /// null comes back only on objects the code made itself.
        /// </summary>
        public Component GetComponent(Type type) { return Existing(type) ?? Lenient(type); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            if (!IsLenient) return null;
            Type t = EngineHost.FindComponentType(type);
            return t != null ? Lenient(t) : null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }
        public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

        /// <summary>
        /// On a miss, a placeholder makes the component on itself through Lenient, where Unity
        /// returns null.
        /// </summary>
        public Component GetComponentInChildren(Type type)
        {
            Component c = FindInChildren(m_Transform, type);
            // A camera rig's camera sits below its root: a placeholder rig makes it on a child.
            if (c == null && type == typeof(Camera) && IsLenient) return EngineHost.NewChild(m_Transform, "Camera").gameObject.GetComponent(type);
            return c ?? Lenient(type);
        }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

        static Component FindInChildren(Transform t, Type type)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            Component c = t.gameObject.Existing(type);
            if (c != null) return c;
            foreach (Transform child in t.children)
            {
                c = FindInChildren(child, type);
                if (c != null) return c;
            }
            return null;
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(m_Transform, type, includeInactive, found);
            return found.ToArray();
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
        }

        static void CollectInChildren(Transform t, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in t.children) CollectInChildren(child, type, includeInactive, found);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && EngineHost.Deliver(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Finds an active object by name, or by path ("a/b/c", "/root/child").</summary>
        public static GameObject Find(string name) { return EngineHost.FindObject(name); }
    }
}
