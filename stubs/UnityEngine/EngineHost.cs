// Stand-in for the Unity engine's player loop and scene management, headless. The host (a player
// program or a test) drives it: it sets the data folders, registers scenes as builders, loads one and
// steps frames. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static GameObject constructingFor;

        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static string resourcesPath;
        static bool quitSent;

        internal static bool placeholderScene;
        internal static string loadedLevelName = "";
        internal static int loadedLevel;
        internal static bool quitRequested;

        /// <summary>The engine builds all scripts into one assembly, so Type.GetType of a script's class name (an NGUI
        /// component) finds it; here the component classes of the other assemblies are found by name.</summary>
        static EngineHost()
        {
            AppDomain.CurrentDomain.TypeResolve += (sender, e) =>
            {
                Type t = FindComponentType(e.Name);
                return t != null && t.FullName == e.Name ? t.Assembly : null;
            };
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        sealed class PendingLoad
        {
            public string name;
            public bool additive;
            public AsyncOperation op;
            public List<GameObject> doomed;
        }

        // ---- the host's side ----

        /// <summary>Sets the folder under which persistentDataPath, streamingAssetsPath and dataPath lie.</summary>
        public static void SetDataRoot(string path) { Application.SetDataRoot(path); }

        /// <summary>The folder Resources.Load reads (default: dataPath/Resources).</summary>
        public static string ResourcesPath
        {
            get { return resourcesPath ?? Path.Combine(Application.dataPath, "Resources"); }
            set { resourcesPath = value; }
        }

        /// <summary>Registers a scene: build makes its objects when the scene is loaded.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        /// <summary>Loads a scene now (a scene never registered loads empty, as a placeholder scene).</summary>
        public static void LoadScene(string name) { LoadSceneNow(name, false, null); }

        /// <summary>The frame time the game asks for with Application.targetFrameRate (30 fps when unset).</summary>
        public static float FrameTime { get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f; } }

        /// <summary>True once the game called Application.Quit.</summary>
        public static bool QuitRequested { get { return quitRequested; } }

        public static void Step() { Step(FrameTime); }

        /// <summary>Runs one frame of dt seconds: starts, Update, coroutines, invokes, LateUpdate, level loads, end of frame, destroys.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            RunStarts();
            // FixedUpdate runs exactly once per step, whatever dt is. Unity runs it zero or more
            // times per frame at Time.fixedDeltaTime.
            RunMessage("FixedUpdate");
            RunMessage("Update");
            RunCoroutines(false);
            RunInvokes();
            Animation.TickAll(Time.deltaTime);
            NavMeshAgent.TickAll(Time.deltaTime);
            RunMessage("LateUpdate");
            RunLoads();
            RunCoroutines(true);
            RunDestroys();
            // Unity's Application.Quit ends the player. Here OnApplicationQuit goes once, at the
            // end of the first step after the request, to behaviours on live objects. The program
            // keeps running, so the host must watch QuitRequested and stop stepping.
            if (quitRequested && !quitSent)
            {
                quitSent = true;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.gameObject != null && mb.gameObject.IsLive) Call(mb, "OnApplicationQuit");
            }
        }

        /// <summary>Delivers an NGUI touch on an object as UICamera does: OnPress(true), OnPress(false), OnClick.</summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            foreach (Component c in go.GetComponents(typeof(Collider)))
                if (!((Collider)c).enabled) return false;
            if (ClickStarting != null) ClickStarting(go);
            try
            {
                go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            finally
            {
                if (ClickEnded != null) ClickEnded(go);
            }
            return true;
        }

        /// <summary>Lets the UI library note the object being clicked (NGUI's UICamera.current and friends).</summary>
        public static event Action<GameObject> ClickStarting;
        public static event Action<GameObject> ClickEnded;

        /// <summary>The active objects of the loaded scenes, parents before children.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null) CollectActive(go.transform, list);
            return list;
        }

        static void CollectActive(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.activeSelf) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children) CollectActive(c, list);
        }

        /// <summary>The path of an object from its root, "Root/Child/Leaf".</summary>
        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
            return path;
        }

        /// <summary>Destroys every object and forgets scenes, coroutines and time: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null) DestroyNow(go);
            sceneObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            pendingLoads.Clear();
            scenes.Clear();
            sceneOrder.Clear();
            placeholderScene = false;
            loadedLevelName = "";
            loadedLevel = 0;
            quitRequested = quitSent = false;
            Time.Reset();
        }

        // ---- objects ----

        internal static List<GameObject> SceneObjects()
        {
            sceneObjects.RemoveAll(go => go.destroyed);
            return new List<GameObject>(sceneObjects);
        }

        /// <summary>Puts an object and its children into the loaded scene.</summary>
        internal static void Register(GameObject go)
        {
            if (!go.inScene)
            {
                go.inScene = true;
                sceneObjects.Add(go);
            }
            foreach (Transform c in go.transform.children) Register(c.gameObject);
        }

        internal static Component NewComponent(GameObject go, Type type)
        {
            GameObject prev = constructingFor;
            constructingFor = go;
            Component c;
            try
            {
                // The engine makes a script without calling a constructor that takes arguments (AnimationWrap has only one).
                c = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? (Component)Activator.CreateInstance(type, true) : (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            }
            finally
            {
                constructingFor = prev;
            }
            c.m_GameObject = go;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) behaviours.Add(mb);
            return c;
        }

        internal static bool CanCreate(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && !type.ContainsGenericParameters && type != typeof(Transform);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            if (!CanCreate(type))
            {
                Debug.LogError("AddComponent: '" + type + "' is not a component that can be added.");
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponents(t).Length == 0 && CanCreate(t)) AddComponent(go, t);
            Component c = NewComponent(go, type);
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && go.IsLive) Activate(mb);
            return c.destroyed ? null : c;
        }

        internal static Type FindComponentType(string name)
        {
            Type found;
            if (typeCache.TryGetValue(name, out found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
                    if (t.Name == name || t.FullName == name) { found = t; break; }
                }
                if (found != null) break;
            }
            if (found != null) typeCache[name] = found;
            return found;
        }

        /// <summary>An abstract behaviour asked of a placeholder: the art carries one of its concrete kinds; the first by name is made.</summary>
        internal static Type ConcreteKind(Type type)
        {
            Type[] kinds = Array.FindAll(type.Assembly.GetTypes(), t => !t.IsAbstract && type.IsAssignableFrom(t) && CanCreate(t));
            Array.Sort(kinds, (a, b) => string.CompareOrdinal(a.Name, b.Name));
            return kinds.Length > 0 ? kinds[0] : null;
        }

        /// <summary>A game script made on a placeholder holds the references its prefab sets (so does a plug-in's script with
        /// no code of its own; the plug-in replacements' own scripts keep their defaults): each (a null public object field)
        /// is a part made on the placeholder, named after the field. Any script's null public array of objects is empty, as
        /// the engine's serializer never leaves one null.</summary>
        internal static Component FillReferences(Component c)
        {
            Type type = c == null ? null : c.GetType();
            if (type == null || type.Assembly == typeof(Object).Assembly) return c;
            bool parts = type.Assembly.GetName().Name != "Plugins"
                || type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Length == 0;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                if (!parts || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                GameObject part = NewChild(c.transform, f.Name).gameObject;
                if (f.FieldType == typeof(GameObject)) f.SetValue(c, part);
                else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, part.GetComponent(f.FieldType));
            }
            return c;
        }

        /// <summary>A script made on a live placeholder stands for one its prefab always had, so it has started already.</summary>
        internal static Component StartMade(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.started && mb.enableSent && mb.enabled && mb.gameObject.IsLive)
            {
                mb.started = true;
                Call(mb, "Start");
            }
            return c;
        }

        /// <summary>A new child made on a placeholder, because the code looked it up.</summary>
        internal static Transform NewChild(Transform parent, string name)
        {
            GameObject go = new GameObject(name, parent.gameObject.inScene);
            go.placeholder = true;
            go.layer = parent.gameObject.layer;
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        /// <summary>A blank object standing for art that is not shipped; it is an asset, out of the scene.</summary>
        internal static GameObject NewPlaceholder(string name)
        {
            GameObject go = new GameObject(name, false);
            go.placeholder = true;
            return go;
        }

        /// <summary>GameObject.Find: an active object by name or path. A path through a placeholder is made when it is
        /// not there, and so is an object of a placeholder scene (a scene not shipped) that has none of its name.</summary>
        internal static GameObject FindObject(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
            List<GameObject> all = SceneObjects();
            foreach (GameObject go in all)
            {
                if (go.name != parts[0] || (rootOnly && go.transform.parent != null)) continue;
                Transform t = parts.Length == 1 ? go.transform : StrictFind(go.transform, parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (parts.Length > 1)
                foreach (GameObject go in all)
                {
                    if (go.name != parts[0] || !go.activeInHierarchy || (rootOnly && go.transform.parent != null)) continue;
                    Transform found = go.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
            if (!placeholderScene || all.Exists(go => go.name == parts[0])) return null;
            GameObject root = new GameObject(parts[0]);
            root.placeholder = true;
            return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
        }

        static Transform StrictFind(Transform t, string path)
        {
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // ---- activation and messages ----

        /// <summary>Runs a change to the hierarchy below root, then sends Awake/OnEnable/OnDisable to what it woke or put to sleep.</summary>
        internal static void ChangeHierarchy(GameObject root, Action mutate)
        {
            List<GameObject> nodes = new List<GameObject>();
            CollectTree(root.transform, nodes);
            bool[] wasLive = new bool[nodes.Count];
            for (int i = 0; i < nodes.Count; i++) wasLive[i] = nodes[i].IsLive;
            mutate();
            for (int i = 0; i < nodes.Count; i++)
            {
                GameObject go = nodes[i];
                bool live = go.IsLive;
                if (live == wasLive[i]) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (live) Activate(mb);
                    else Deactivate(mb);
                }
            }
        }

        static void CollectTree(Transform t, List<GameObject> nodes)
        {
            nodes.Add(t.gameObject);
            foreach (Transform c in t.children) CollectTree(c, nodes);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.IsLive) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.gameObject.IsLive)
            {
                mb.enableSent = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.enableSent)
            {
                mb.enableSent = false;
                Call(mb, "OnDisable");
            }
            StopCoroutines(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.gameObject == null || !mb.gameObject.IsLive) return;
            if (mb.enabled) Activate(mb);
            else if (mb.enableSent)
            {
                mb.enableSent = false;
                Call(mb, "OnDisable");
            }
        }

        static MethodInfo FindMethod(Type type, string name, object value, bool anyArity)
        {
            string key = type.FullName + ":" + name + ":" + (value == null ? "" : value.GetType().FullName) + (anyArity ? ":*" : "");
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.ContainsGenericParameters) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null) none = m;
                    else if (ps.Length == 1 && one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                }
            }
            found = value != null ? (one ?? none) : (none ?? (anyArity ? one : null));
            methodCache[key] = found;
            return found;
        }

        static bool HasMethod(Type type, string name) { return FindMethod(type, name, null, false) != null; }

        static object Invoke(Component target, MethodInfo m, object value)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
                }
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Calls a message on one component; a returned IEnumerator of Start runs as a coroutine.</summary>
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, null, false);
            if (m == null) return null;
            object r = Invoke(mb, m, null);
            IEnumerator routine = r as IEnumerator;
            if (routine != null && name == "Start") StartCoroutine(mb, routine);
            return r;
        }

        /// <summary>Calls a method by name with an optional argument and hands back what it returns.</summary>
        internal static object Call(MonoBehaviour mb, string name, object value, bool anyArity)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value, anyArity);
            if (m == null) return null;
            return Invoke(mb, m, value);
        }

        /// <summary>SendMessage: calls the method on every script of the object; true if any had it.</summary>
        internal static bool Deliver(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name, value, true);
                if (m == null) continue;
                received = true;
                IEnumerator routine = Invoke(mb, m, value) as IEnumerator;
                if (routine != null) StartCoroutine(mb, routine);
            }
            return received;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.started && mb.enableSent && !mb.destroyed && mb.enabled && mb.gameObject.IsLive)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.enabled || !mb.enableSent || !mb.gameObject.IsLive) continue;
                if (!mb.started)
                {
                    if (message == "LateUpdate") continue;
                    mb.started = true;
                    Call(mb, "Start");
                    if (mb.destroyed || !mb.enabled || !mb.gameObject.IsLive) continue;
                }
                if (HasMethod(mb.GetType(), message)) Call(mb, message);
            }
            if (behaviours.Count > 256) behaviours.RemoveAll(b => b.destroyed);
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (mb == null || !mb.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (ReferenceEquals(mb, null) ? "" : mb.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.done) return;
            if (!more)
            {
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            co.waitFrame = Time.frameCount;
            WaitForSeconds wfs = y as WaitForSeconds;
            if (wfs != null) co.waitUntil = Time.time + wfs.seconds;
            if (y is IEnumerator && !co.owner.destroyed && co.owner.gameObject.IsLive)
                y = StartCoroutine(co.owner, (IEnumerator)y);
            co.waitFor = y;
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (Coroutine other in coroutines.ToArray())
                if (!other.done && other.waitFor == co) Advance(other);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.waitFor;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            Coroutine inner = y as Coroutine;
            if (inner != null) return inner.done;
            if (Time.frameCount <= co.waitFrame) return false;
            if (y is WaitForSeconds) return Time.time >= co.waitUntil;
            WWW www = y as WWW;
            if (www != null) return www.isDone;
            AsyncOperation op = y as AsyncOperation;
            if (op != null) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { co.done = true; continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)mb) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)mb && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.due > Time.time) continue;
                if (e.rate > 0f) e.due += e.rate;
                else if (e.rate < 0f) invokes.Remove(e);
                else e.due = Time.time;
                Call(e.owner, e.method, null, false);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj == null) return;
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(p => p.Value <= Time.time);
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the game object instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.enableSent && mb.gameObject.IsLive) { mb.enableSent = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                    StopCoroutines(mb);
                    CancelInvoke(mb, null);
                }
                if (c.gameObject != null)
                {
                    c.gameObject.components.Remove(c);
                    if (c.gameObject.removedTypes == null) c.gameObject.removedTypes = new List<Type>();
                    c.gameObject.removedTypes.Add(c.GetType());
                }
                c.destroyed = true;
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> nodes = new List<GameObject>();
            CollectTree(go.transform, nodes);
            foreach (GameObject n in nodes)
                foreach (Component c in n.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.enableSent && !mb.destroyed) { mb.enableSent = false; Call(mb, "OnDisable"); }
                }
            foreach (GameObject n in nodes)
                foreach (Component c in n.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                }
            go.transform.Detach();
            foreach (GameObject n in nodes)
            {
                foreach (Component c in n.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        StopCoroutines(mb);
                        CancelInvoke(mb, null);
                    }
                    c.destroyed = true;
                }
                n.destroyed = true;
            }
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(src.transform, null, map, pairs);
            clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            foreach (KeyValuePair<Component, Component> p in pairs) p.Value.OnCloned();
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            ChangeHierarchy(clone, () => Register(clone));
            return go != null ? clone : map[comp];
        }

        static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject s = src.gameObject;
            GameObject d = new GameObject(s.name, false);
            d.activeSelfFlag = s.activeSelfFlag;
            d.layer = s.layer;
            d.tag = s.tag;
            d.placeholder = s.placeholder;
            d.transform.localPosition = src.localPosition;
            d.transform.localRotation = src.localRotation;
            d.transform.localScale = src.localScale;
            map[s] = d;
            map[src] = d.transform;
            if (parent != null) d.transform.SetParent(parent, false);
            foreach (Component c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component c2 = NewComponent(d, c.GetType());
                d.components.Add(c2);
                map[c] = c2;
                pairs.Add(new KeyValuePair<Component, Component>(c, c2));
            }
            foreach (Transform child in src.children) CloneTree(child, d.transform, map, pairs);
            return d;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        /// <summary>Copies the fields a clone keeps: all of an engine component's own state; the public and
        /// [SerializeField] fields of a script, references into the cloned hierarchy pointing at the clones.</summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object v = f.GetValue(src);
                    if (engine) f.SetValue(dst, Remap(v, map));
                    else if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        f.SetValue(dst, CopyValue(v, map, 0));
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            Object to;
            if (!ReferenceEquals(o, null) && map.TryGetValue(o, out to)) return to;
            return v;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Unlike Unity's serializer, this accepts arrays of arrays and lists of lists, so such
            // fields are copied to a clone rather than left at their defaults.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null array, or a null field of a [Serializable] class, stays null in the clone.
            // Unity's serializer would give an empty array or a new instance.
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object) return Remap(v, map);
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return b;
            }
            IList list = v as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list) copy.Add(CopyValue(e, map, depth));
                return copy;
            }
            if (depth > 7) return null;
            // The copy takes the value's runtime type. Unity's serializer stores a plain
            // serializable field as its declared type, so a subclass instance would come back as
            // the base class.
            object obj = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                    f.SetValue(obj, CopyValue(f.GetValue(v), map, depth + 1));
            }
            return obj;
        }

        // ---- scenes ----

        internal static string SceneName(int index)
        {
            if (index >= 0 && index < sceneOrder.Count) return sceneOrder[index];
            Debug.LogError("Level " + index + " is not registered.");
            return null;
        }

        /// <summary>A level load done at the end of the frame. It unloads the objects there when it was asked for,
        /// so an object made later in the same frame lives on into the new level, as in the engine.</summary>
        internal static AsyncOperation QueueLoad(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            if (name == null) return op;
            PendingLoad load = new PendingLoad { name = name, additive = additive, op = op };
            if (!additive) load.doomed = SceneObjects().FindAll(go => go.transform.parent == null);
            pendingLoads.Add(load);
            return op;
        }

        internal static bool IsLoading { get { return pendingLoads.Count > 0; } }

        static void RunLoads()
        {
            foreach (PendingLoad load in pendingLoads.ToArray())
            {
                if (!load.op.allowSceneActivation)
                {
                    load.op.m_Progress = 0.9f;
                    continue;
                }
                pendingLoads.Remove(load);
                LoadSceneNow(load.name, load.additive, load.doomed);
                load.op.m_Progress = 1f;
                load.op.m_IsDone = true;
            }
        }

        static void LoadSceneNow(string name, bool additive, List<GameObject> doomed)
        {
            Action build;
            bool known = scenes.TryGetValue(name, out build);
            if (!additive)
            {
                foreach (GameObject go in doomed ?? SceneObjects())
                    if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
                loadedLevelName = name;
                loadedLevel = Math.Max(0, sceneOrder.IndexOf(name));
                // Unity refuses to load a scene that is not in the build settings. Here an
                // unregistered name still unloads the old scene and loads an empty placeholder
                // scene, with loadedLevel 0 because IndexOf gives -1.
                placeholderScene = !known;
                Time.LevelLoaded();
            }
            else if (!known)
            {
                placeholderScene = true;
            }
            if (build != null) build();
            if (!additive)
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.destroyed && mb.gameObject.IsLive) Call(mb, "OnLevelWasLoaded", loadedLevel, false);
        }
    }
}
