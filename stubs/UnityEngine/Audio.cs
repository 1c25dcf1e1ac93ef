// Stand-in for the engine's audio, animation, physics and input types. There is no sound, no
// animation playback, no physics simulation and no device: each type holds its values, and
// playing or applying a force only records what was asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        // Nothing is heard: a clip "plays" from its start time until its length has passed.
        bool playing;
        float endTime;
        public bool isPlaying { get { return playing && (loop || Time.time < endTime); } }
        public AudioClip lastPlayedOneShot { get; private set; }
        public void Play() { PlayDelayed(0f); }
        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }
        public void PlayDelayed(float delay)
        {
            playing = clip != null;
            time = 0f;
            endTime = Time.time + delay + (clip != null ? clip.length : 0f);
        }
        public void PlayOneShot(AudioClip clip) { lastPlayedOneShot = clip; }
        /// <summary>
        /// volumeScale is ignored here, while Unity scales this clip's loudness by it; neither
        /// overload changes clip or isPlaying.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastPlayedOneShot = clip; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        /// <summary>
        /// Unity resumes from the paused position, but this stub restarts from time zero with the
        /// clip's full length still to run.
        /// </summary>
        public void UnPause() { PlayDelayed(0f); }
        /// <summary>
        /// Both overloads do nothing here, while Unity creates a temporary object with an
        /// AudioSource to play the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
    public class AudioLowPassFilter : Behaviour { public float cutoffFrequency { get; set; } = 5000f; }
    public class AudioHighPassFilter : Behaviour { public float cutoffFrequency { get; set; } = 5000f; }
    public class AudioDistortionFilter : Behaviour { public float distortionLevel { get; set; } = 0.5f; }
    public class AudioEchoFilter : Behaviour { }
    public class AudioReverbFilter : Behaviour { }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float normalizedTime { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public bool enabled { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public WrapMode wrapMode { get; set; }
    }

    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get; private set; }
        public AnimationState this[string name]
        {
            get
            {
                // An unknown name creates a new state here, while Unity's indexer gives null, so
                // GetClip and IsPlaying never fail on a missing name.
                if (!states.TryGetValue(name, out AnimationState s))
                    states[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
                return s;
            }
        }
        public void AddClip(AnimationClip c, string newName) { states[newName] = new AnimationState { name = newName, clip = c }; }
        public AnimationClip GetClip(string name) { return this[name].clip; }
        public int GetClipCount() { return states.Count; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        /// <summary>
        /// Returns true here even for a name that was never added, while Unity returns false; the
        /// mode is ignored and every other state is disabled.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            foreach (AnimationState other in states.Values) other.enabled = false;
            AnimationState s = this[animation];
            s.enabled = true; s.time = 0f; s.normalizedTime = 0f;
            isPlaying = true;
            return true;
        }
        public bool IsPlaying(string name) { return isPlaying && this[name].enabled; }
        public void Stop() { isPlaying = false; foreach (AnimationState s in states.Values) s.enabled = false; }
        public void Stop(string name) { this[name].enabled = false; }
        public void Blend(string animation) { this[animation].enabled = true; isPlaying = true; }
        /// <summary>
        /// targetWeight and fadeLength are ignored: the state is only enabled, and its weight is
        /// never set.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength = 0.3f) { Blend(animation); }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
        public void Sample() { }
        public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
    }

    public class RuntimeAnimatorController : Object { }
    public struct AnimatorStateInfo
    {
        internal int hash;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public int shortNameHash { get { return hash; } }
        public int fullPathHash { get { return hash; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
        public bool IsTag(string tag) { return false; }
    }
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        int state;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        /// <summary>
        /// string.GetHashCode can differ between runs of a .NET process, so unlike Unity's fixed
        /// hashes, these ids hold only within one run.
        /// </summary>
        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
        public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
        public void SetTrigger(int id) { parameters[id] = true; }
        public void ResetTrigger(string name) { parameters.Remove(StringToHash(name)); }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(StringToHash(name), out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(StringToHash(name), out object v) && v is int i ? i : 0; }
        public void Play(string stateName) { state = StringToHash(stateName); }
        public void Play(string stateName, int layer) { Play(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
        public void Play(int stateNameHash) { state = stateNameHash; }
        public void CrossFade(string stateName, float duration) { Play(stateName); }
        public void Rebind() { parameters.Clear(); }
        public void Update(float deltaTime) { }
        /// <summary>
        /// length is always 1 and normalizedTime always 0 here, whatever state was played.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { hash = state, length = 1f }; }
    }
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        /// <summary>
        /// Acceleration is divided by mass here, as Force is, while Unity ignores mass for
        /// Acceleration; gravity and drag are never applied.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force / (mode == ForceMode.Impulse ? mass : 1f) : force * Time.fixedDeltaTime / mass;
        }
        /// <summary>
        /// Divides by mass rather than by the inertia tensor Unity uses, and the overload that
        /// takes a mode drops it.
        /// </summary>
        public void AddTorque(Vector3 torque) { angularVelocity += torque / mass; }
        public void AddTorque(Vector3 torque, ForceMode mode) { AddTorque(torque); }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float distance = d.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(d.normalized * explosionForce * falloff, mode);
        }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
        public void MovePosition(Vector3 p) { position = p; }
    }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        /// <summary>
        /// Adds the force straight to velocity, ignoring mass, mode and time step, unlike Unity.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force; }
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force; }
    }
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// The size comes from the transform's scale alone, so a BoxCollider's size or a
        /// SphereCollider's radius has no effect, unlike Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
    public class Collider2D : Behaviour { public bool isTrigger { get; set; } }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
        public Vector3 relativeVelocity { get; set; }
    }
    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        /// <summary>
        /// This never gives -1: any name other than "Default" and "UI" hashes into layers 8 to 31,
        /// while Unity returns -1 for an undefined name.
        /// </summary>
        public static int NameToLayer(string name) { return name == "Default" ? 0 : name == "UI" ? 5 : Math.Abs(name.GetHashCode()) % 24 + 8; }
        public static string LayerToName(int layer) { return layer == 0 ? "Default" : layer == 5 ? "UI" : ""; }
        public static int GetMask(params string[] names) { int m = 0; foreach (string n in names) m |= 1 << NameToLayer(n); return m; }
    }
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        /// <summary>
        /// None of the overloads ever hit anything: each returns false with an empty hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = new RaycastHit(); return false; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }
    public class Gyroscope
    {
        public Vector3 gravity { get { return new Vector3(0f, -1f, 0f); } }
        public bool enabled { get; set; }
    }

    /// <summary>
    /// No device is attached: no key, button or touch is down unless the start program or a test
    /// presses it through Press/Release/SetMousePosition; a press is seen as "down" in the next frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> upFrame = new Dictionary<KeyCode, int>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }
        public static bool touchSupported { get { return false; } }
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { foreach (var d in downFrame) if (d.Value == Time.frameCount) return true; return false; } }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Vector3 acceleration { get { return new Vector3(0f, -1f, 0f); } }

        public static void SetMousePosition(Vector3 position) { mousePosition = position; }
        public static void Press(KeyCode key) { held.Add(key); downFrame[key] = Time.frameCount + 1; }
        public static void Release(KeyCode key) { held.Remove(key); upFrame[key] = Time.frameCount + 1; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return downFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return upFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
        /// <summary>
        /// Only KeyCode enum names parse here, so Unity key names such as "left shift" give false.
        /// </summary>
        public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKey(k); }
        public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
        public static bool GetKeyUp(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static bool GetButton(string name) { return false; }
        public static bool GetButtonDown(string name) { return false; }
        public static bool GetButtonUp(string name) { return false; }
        /// <summary>
        /// Always zero here, and the button methods always return false; no axes or buttons are
        /// defined.
        /// </summary>
        public static float GetAxis(string name) { return 0f; }
        public static float GetAxisRaw(string name) { return 0f; }
    }

    public class TouchScreenKeyboard
    {
        public string text { get; set; }
        public bool active { get; set; }
        public static bool visible { get { return false; } }
        public static bool isSupported { get { return false; } }
    }
}
