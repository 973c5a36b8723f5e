// Stand-in for the Unity engine's built-in components (Camera, Animation, colliders, renderers, audio,
// Rigidbody, ParticleSystem, LineRenderer, Animator, NavMeshAgent): they hold their values, with real
// projection math for the camera, clips that run their time, and agents that walk straight to their
// destination. Nothing here needs a device. Not the engine.
using System.Collections;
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
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
        public float far { get { return farClipPlane; } set { farClipPlane = value; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }
        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled) list.Add(c);
                }
                list.Sort((a, b) => a.depth.CompareTo(b.depth));
                return list.ToArray();
            }
        }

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

        public void Render() { }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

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
        public int layer { get; set; }
        public bool enabled { get { return playing; } set { playing = value; } }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
        public float normalizedSpeed
        {
            get { return length > 0f ? speed / length : 0f; }
            set { speed = value * length; }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> playing = new List<Animation>();
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public bool animatePhysics;

        internal override void OnCloned()
        {
            Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> p in states)
                copy[p.Key] = new AnimationState { clip = p.Value.clip, name = p.Key, speed = p.Value.speed, wrapMode = p.Value.wrapMode, layer = p.Value.layer };
            states = copy;
        }

        AnimationState State(string name, bool create)
        {
            AnimationState s;
            if (name == null) return null;
            if (!states.TryGetValue(name, out s) && clip != null && clip.name == name) s = AddState(clip, name);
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
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = State(animation, true);
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState o in states.Values)
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.playing = false;
            s.playing = true;
            s.time = 0f;
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = State(animation, true);
            if (s == null) return;
            s.weight = targetWeight;
            if (!s.playing) { s.playing = true; s.time = 0f; }
            if (!playing.Contains(this)) playing.Add(this);
        }
        public AnimationState PlayQueued(string animation) { Play(animation); return State(animation, false); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation); }

        public void Stop()
        {
            foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0f; }
        }
        public void Stop(string name)
        {
            AnimationState s = State(name, false);
            if (s != null) { s.playing = false; s.time = 0f; }
        }
        public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = State(name, false); if (s != null) s.time = 0f; }
        public void Sample() { }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = State(name, false);
            return s != null ? s.clip : null;
        }
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip != null) AddState(clip, newName);
        }
        public void RemoveClip(string clipName) { states.Remove(clipName); }
        public int GetClipCount() { return states.Count; }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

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
        public float speed = 1f;
        public bool applyRootMotion;

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void Play(string stateName) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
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
            float hit = tMin >= 0f ? tMin : tMax;
            if (hit < 0f || hit > distance) return false;
            hitInfo.point = ray.GetPoint(hit);
            hitInfo.distance = hit;
            hitInfo.collider = this;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows;
        public bool receiveShadows;
        public int sortingOrder;
        public int lightmapIndex = -1;
        Material[] m_Materials = new Material[0];

        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }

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
        public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }

        internal override void OnCloned() { m_Materials = (Material[])m_Materials.Clone(); }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public bool useWorldSpace = true;
        public float startWidth = 1f;
        public float endWidth = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

        internal override void OnCloned() { base.OnCloned(); positions = (Vector3[])positions.Clone(); }
    }

    public sealed class AudioClip : Object
    {
        public float length;
        public int samples;
        public int frequency = 44100;
        public int channels = 2;
        public bool isReadyToPlay { get { return true; } }
    }

    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public sealed class AudioSource : Behaviour
    {
        float playStart = -1f;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        public bool ignoreListenerVolume;

        public bool isPlaying
        {
            get { return playStart >= 0f && (loop || clip == null || Time.time - playStart < clip.length); }
        }
        public float time
        {
            get { return playStart >= 0f ? Time.time - playStart : 0f; }
            set { playStart = Time.time - value; }
        }

        public void Play() { playStart = Time.time; }
        public void Play(ulong delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { playStart = -1f; }
        public void Pause() { playStart = -1f; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        bool m_Playing;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float startLifetime = 5f;
        public float startRotation;
        public Color startColor = Color.white;
        public float emissionRate = 10f;
        public float duration = 5f;
        public float playbackSpeed = 1f;
        public float gravityModifier;
        public bool loop = true;
        public bool playOnAwake = true;
        public bool enableEmission = true;
        public float time;

        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }
        public bool isPaused { get { return false; } }
        public int particleCount { get { return 0; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_Playing = true; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = true; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_Playing = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { time = t; }
        public bool IsAlive() { return m_Playing; }
        public bool IsAlive(bool withChildren) { return m_Playing; }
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
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public float height = 2f;
        public float baseOffset;
        public bool autoBraking = true;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public int avoidancePriority = 50;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public int walkableMask = -1;
        public Vector3 velocity;

        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }
        public bool hasPath { get { return m_HasPath; } }
        public bool pathPending { get { return false; } }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }
        public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }
        public Vector3 steeringTarget { get { return m_Destination; } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            m_Stopped = false;
            if (!moving.Contains(this)) moving.Add(this);
            return true;
        }
        public void Stop() { m_Stopped = true; velocity = Vector3.zero; }
        public void Stop(bool stopUpdates) { Stop(); }
        public void Resume() { m_Stopped = false; }
        public void ResetPath() { m_HasPath = false; velocity = Vector3.zero; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; return true; }
        public void Move(Vector3 offset) { transform.position += offset; }

        internal static void TickAll(float dt)
        {
            foreach (NavMeshAgent a in moving.ToArray())
            {
                if (a.destroyed || !a.m_HasPath) { moving.Remove(a); continue; }
                if (a.m_Stopped || !a.enabled || !a.gameObject.IsLive || !a.updatePosition) continue;
                Vector3 pos = a.transform.position;
                Vector3 to = a.m_Destination - pos;
                float dist = to.magnitude;
                if (dist <= a.stoppingDistance || dist < 1E-04f)
                {
                    a.velocity = Vector3.zero;
                    continue;
                }
                float step = Mathf.Min(a.speed * dt, dist - a.stoppingDistance);
                Vector3 dir = to / dist;
                a.velocity = dir * a.speed;
                a.transform.position = pos + dir * step;
                if (a.updateRotation && (dir.x != 0f || dir.z != 0f))
                    a.transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
            }
        }
    }

    public static class Physics
    {
        public const int kDefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, kDefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, kDefaultRaycastLayers); }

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
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit, distance, kDefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance, kDefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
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
            if (!extra.Contains(layerName)) extra.Add(layerName);
            int layer = 8 + extra.IndexOf(layerName);
            return layer < 32 ? layer : -1;
        }
        public static string LayerToName(int layer)
        {
            if (layer >= 0 && layer < names.Length) return names[layer];
            return layer - 8 >= 0 && layer - 8 < extra.Count ? extra[layer - 8] : "";
        }
    }
}
