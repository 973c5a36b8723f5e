// Stand-in for the Unity engine's built-in components (Camera, Animation, colliders, renderers, audio,
// Rigidbody, ParticleSystem, LineRenderer, Animator, NavMeshAgent): they hold their values, with real
// projection math for the camera, clips that run their time, and agents that walk straight to their
// destination. Nothing here needs a device. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }

        /// <summary>The enabled camera tagged "MainCamera". A scene starts with one: a placeholder scene (one not
        /// shipped) gets it made when it is asked for.</summary>
        public static Camera main
        {
            get
            {
                List<Camera> cams = new List<Camera>();
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)o).enabled) cams.Add((Camera)o);
                cams.Sort((a, b) => a.depth.CompareTo(b.depth));
                foreach (Camera c in cams)
                    if (c.gameObject.tag == "MainCamera") return c;
                // Unity returns null when no enabled camera is tagged MainCamera. Here that holds
                // only in a registered scene: in a placeholder scene the getter builds a new
                // tagged camera instead and returns it.
                if (!EngineHost.placeholderScene) return null;
                GameObject go = new GameObject("Main Camera");
                go.placeholder = true;
                go.tag = "MainCamera";
                return go.AddComponent<Camera>();
            }
        }
        public static Camera mainCamera { get { return main; } }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

        float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
        Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = ToCamera(position);
            if (orthographic)
                return new Vector3(0.5f + c.x / (2f * orthographicSize * aspect), 0.5f + c.y / (2f * orthographicSize), c.z);
            float z = c.z == 0f ? 1E-06f : c.z;
            return new Vector3(0.5f + c.x / (z * TanHalf * aspect) * 0.5f, 0.5f + c.y / (z * TanHalf) * 0.5f, c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float z = position.z;
            Vector3 c;
            if (orthographic)
                c = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, z);
            else
                c = new Vector3((position.x - 0.5f) * 2f * z * TanHalf * aspect, (position.y - 0.5f) * 2f * z * TanHalf, z);
            return FromCamera(c);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width > 0f ? (position.x - r.x) / r.width : 0f, r.height > 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 from = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 to = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(from, to - from);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationClip : Object
    {
        public float length;
        public float frameRate = 30f;
        public WrapMode wrapMode;
        public AnimationClip() { name = ""; }
    }

    public sealed class AnimationState
    {
        internal bool playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public bool enabled { get { return playing; } set { playing = value; } }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public sealed class Animation : Behaviour
    {
        static readonly List<Animation> playing = new List<Animation>();
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        internal override void OnCloned()
        {
            Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> p in states)
                copy[p.Key] = new AnimationState { clip = p.Value.clip, name = p.Key, speed = p.Value.speed, wrapMode = p.Value.wrapMode };
            states = copy;
        }

        AnimationState State(string name, bool create)
        {
            AnimationState s;
            if (name == null) return null;
            if (!states.TryGetValue(name, out s) && clip != null && clip.name == name) s = AddState(clip, name);
            // Unity's indexer gives null for a name that has no clip. On a lenient object this
            // stub makes an empty clip of that name with length 0, so playing it ends on the next
            // tick unless its wrap mode loops or clamps forever.
            if (s == null && create && gameObject.IsLenient) s = AddState(new AnimationClip { name = name }, name);
            return s;
        }

        AnimationState AddState(AnimationClip c, string name)
        {
            AnimationState s = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode };
            states[name] = s;
            return s;
        }

        public AnimationState this[string name] { get { return State(name, true); } }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states.Values)
                    if (s.playing) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = State(name, false);
            return s != null && s.playing;
        }

        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>Plays the clip from its start, stopping the others.</summary>
        public bool Play(string animation)
        {
            AnimationState s = State(animation, true);
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState o in states.Values)
                if (o != s) o.playing = false;
            s.playing = true;
            // Unity leaves an animation that is already playing at its current time. This stub
            // always rewinds the state to 0, and with no layers it stops every other state.
            s.time = 0f;
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }

        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = State(animation, true);
            if (s == null) return;
            // Unity fades the weight toward targetWeight over fadeLength seconds. This stub sets
            // the weight at once and ignores fadeLength.
            s.weight = targetWeight;
            if (!s.playing) { s.playing = true; s.time = 0f; }
            if (!playing.Contains(this)) playing.Add(this);
        }
        public void Stop()
        {
            foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0f; }
        }
        public void Stop(string name)
        {
            AnimationState s = State(name, false);
            if (s != null) { s.playing = false; s.time = 0f; }
        }
        public void Rewind()
        {
            foreach (AnimationState s in states.Values) s.time = 0f;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = State(name, false);
            return s != null ? s.clip : null;
        }
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip != null) AddState(clip, newName);
        }

        /// <summary>Runs the playing clips' time; a clip that is not looping stops at its end.</summary>
        internal static void TickAll(float dt)
        {
            foreach (Animation a in playing.ToArray())
            {
                if (a.destroyed) { playing.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.IsLive) continue;
                bool any = false;
                foreach (AnimationState s in a.states.Values)
                {
                    if (!s.playing) continue;
                    s.time += dt * s.speed;
                    WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : a.wrapMode;
                    if (mode != WrapMode.Loop && mode != WrapMode.PingPong && mode != WrapMode.ClampForever && s.time >= s.length)
                    {
                        s.playing = false;
                        s.time = 0f;
                    }
                    any |= s.playing;
                }
                if (!any) playing.Remove(a);
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Values are only stored: with no state machine, nothing reacts to them as it would in
        /// Unity.
        /// </summary>
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            // Unity tests the ray against the collider's shape. In this stub every collider kind
            // except BoxCollider reports no hit, so Physics.Raycast never finds them.
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>The ray against the box, in the box's own space.</summary>
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 far = t.InverseTransformPoint(ray.origin + ray.direction);
            Vector3 d = far - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1E-09f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                tMin = Mathf.Max(tMin, t1);
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            // When the origin is inside the box, tMin is negative and the exit point tMax is
            // returned. So Physics.Raycast here hits a box from inside, which Unity's raycasts do
            // not.
            float hit = tMin >= 0f ? tMin : tMax;
            if (hit < 0f || hit > distance) return false;
            hitInfo.point = ray.GetPoint(hit);
            hitInfo.distance = hit;
            hitInfo.collider = this;
            return true;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] m_Materials = new Material[0];

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }

        /// <summary>The renderer's own copy of its first material, made on first use as the engine does.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[] { new Material((Shader)null) };
                else if (m_Materials[0] == null || !m_Materials[0].instance)
                {
                    Material m = m_Materials[0] != null ? new Material(m_Materials[0]) : new Material((Shader)null);
                    m.instance = true;
                    m_Materials[0] = m;
                }
                return m_Materials[0];
            }
            set { sharedMaterial = value; }
        }

        internal override void OnCloned() { m_Materials = (Material[])m_Materials.Clone(); }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public bool useWorldSpace = true;

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        internal override void OnCloned() { base.OnCloned(); positions = (Vector3[])positions.Clone(); }
    }

    public sealed class AudioClip : Object
    {
        public float length;
        public bool isReadyToPlay { get { return true; } }
    }

    public sealed class AudioSource : Behaviour
    {
        float playStart = -1f;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;

        public bool isPlaying
        {
            // Unity does not play an AudioSource that has no clip. Here Play with a null clip
            // reports playing until Stop is called.
            get { return playStart >= 0f && (loop || clip == null || Time.time - playStart < clip.length); }
        }
        public void Play() { playStart = Time.time; }
        public void Stop() { playStart = -1f; }
        /// <summary>
        /// Unity plays the clip on a temporary object at the position; this stub does nothing.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    /// <summary>Walks straight to its destination at its speed in the player loop (there is no navigation mesh).</summary>
    public sealed class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> moving = new List<NavMeshAgent>();
        Vector3 m_Destination;
        bool m_HasPath;
        bool m_Stopped;
        public float speed = 3.5f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

        /// <summary>
        /// Always PathComplete, and SetDestination always returns true, whereas Unity can report a
        /// partial or invalid path.
        /// </summary>
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            m_Stopped = false;
            if (!moving.Contains(this)) moving.Add(this);
            return true;
        }
        public void Stop() { m_Stopped = true; }
        public void Resume() { m_Stopped = false; }
        public void ResetPath() { m_HasPath = false; }

        internal static void TickAll(float dt)
        {
            foreach (NavMeshAgent a in moving.ToArray())
            {
                if (a.destroyed || !a.m_HasPath) { moving.Remove(a); continue; }
                if (a.m_Stopped || !a.enabled || !a.gameObject.IsLive) continue;
                Vector3 pos = a.transform.position;
                Vector3 to = a.m_Destination - pos;
                float dist = to.magnitude;
                if (dist <= a.stoppingDistance || dist < 1E-04f) continue;
                Vector3 dir = to / dist;
                // The agent moves at full speed at once and snaps to face the flat direction of
                // travel. Unity's agent accelerates and turns at its angular speed.
                a.transform.position = pos + dir * Mathf.Min(a.speed * dt, dist - a.stoppingDistance);
                if (dir.x != 0f || dir.z != 0f) a.transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
            }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, -5); }

        /// <summary>The nearest enabled collider of an active object in the layer mask that the ray hits.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit hit;
                if (c.Raycast(ray, out hit, distance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static readonly List<string> extra = new List<string>();
        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }

        /// <summary>The built-in layers keep their numbers; other names get the user layers from 8 up, in order of first use.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = System.Array.IndexOf(names, layerName);
            if (i >= 0 && layerName.Length > 0) return i;
            // Unity returns -1 for any name not defined as a layer in the project. Here each new
            // name gets the next number from 8, so the 24th new name gets 31 and the 25th gets 32,
            // which returns -1.
            if (!extra.Contains(layerName)) extra.Add(layerName);
            int layer = 8 + extra.IndexOf(layerName);
            return layer < 32 ? layer : -1;
        }
    }
}
