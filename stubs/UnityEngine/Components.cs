// Stand-in for Unity's renderers, animation, audio, physics and asset types: plain data that records what
// the scripts set or played (an Animator remembers the state it was told to play, an AudioSource whether
// it plays). Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string m_Text = "";
        public string text { get { return m_Text; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_Text); } }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] data) { return data != null; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D(2, 2);
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public class Mesh : Object { }
    public class AudioClip : Object { public float length { get; set; } }
    public class RuntimeAnimatorController : Object { }
    public class AnimationClip : Object { public float length { get; set; } = 1f; }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get; set; } = new Material[0];
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public readonly List<Vector3> Positions = new List<Vector3>();
        public Color StartColor, EndColor;
        public float StartWidth, EndWidth;
        public void SetVertexCount(int count) { while (Positions.Count < count) Positions.Add(Vector3.zero); while (Positions.Count > count) Positions.RemoveAt(Positions.Count - 1); }
        public void SetPosition(int index, Vector3 position) { if (index >= Positions.Count) SetVertexCount(index + 1); Positions[index] = position; }
        public void SetColors(Color start, Color end) { StartColor = start; EndColor = end; }
        public void SetWidth(float start, float end) { StartWidth = start; EndWidth = end; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 1f;
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class Light : Behaviour { public float intensity { get; set; } = 1f; }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public void AddForce(Vector3 force) { velocity = velocity + force; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log("[Audio] plays " + (clip != null ? clip.name : "nothing")); }
        public void Stop() { if (isPlaying) Debug.Log("[Audio] stops " + (clip != null ? clip.name : "nothing")); isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
    }

    public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        /// <summary>The state the scripts last told it to play (not Unity API: what a test reads).</summary>
        public string CurrentState { get; private set; } = "";
        public int CurrentStateHash { get; private set; }

        public void Play(string stateName) { Play(stateName, 0, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { CurrentState = stateName; CurrentStateHash = StringToHash(stateName); }
        public void Play(int stateNameHash) { Play(stateNameHash, 0, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { CurrentStateHash = stateNameHash; }
        public void CrossFade(string stateName, float duration) { Play(stateName); }
        public void CrossFade(int stateNameHash, float duration) { Play(stateNameHash); }
        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void SetTrigger(int id) { m_Parameters[id.ToString()] = true; }
        public void ResetTrigger(string name) { m_Parameters.Remove(name); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public void SetBool(int id, bool value) { m_Parameters[id.ToString()] = value; }
        public bool GetBool(string name) { return m_Parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public bool GetBool(int id) { return GetBool(id.ToString()); }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public void SetFloat(int id, float value) { m_Parameters[id.ToString()] = value; }
        public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public void SetInteger(int id, int value) { m_Parameters[id.ToString()] = value; }
        public int GetInteger(string name) { return m_Parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { m_Hash = CurrentStateHash }; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        public int nameHash { get { return m_Hash; } }
        public int fullPathHash { get { return m_Hash; } }
        public int shortNameHash { get { return m_Hash; } }
        public float normalizedTime { get { return 0f; } }
        public float length { get { return 1f; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash; }
    }

    public enum QueueMode { CompleteOthers, PlayNow }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public WrapMode wrapMode;
        public float speed = 1f;
        public float time;
        public float length = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        /// <summary>What the scripts played last (not Unity API: what a test reads).</summary>
        public string LastPlayed { get; private set; }
        public AnimationClip clip { get; set; } = new AnimationClip();
        public bool isPlaying { get { return LastPlayed != null; } }
        public AnimationState this[string name]
        {
            get
            {
                if (!m_States.TryGetValue(name, out AnimationState s)) m_States[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool Play() { return true; }
        public bool Play(string name) { LastPlayed = name; return true; }
        public void CrossFade(string name) { LastPlayed = name; }
        public void CrossFade(string name, float fadeLength) { LastPlayed = name; }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode) { LastPlayed = name; return this[name]; }
        public void Blend(string name, float targetWeight, float fadeLength) { LastPlayed = name; }
        public void Stop() { LastPlayed = null; }
        public bool IsPlaying(string name) { return LastPlayed == name; }
    }
}
