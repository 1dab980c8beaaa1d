// Stand-in for Unity's renderers, animation, audio, physics and asset types: plain data that keeps what the
// scripts set (an AudioSource whether it plays, printing the clip it plays and stops). Nothing is drawn or
// heard; animators and animations take the calls and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string m_Text = "";
        public string text { get { return m_Text; } }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; } = new Texture2D();
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity's Shader.Find returns null for a shader it
        /// can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material() { }
        /// <summary>
        /// The shader is ignored, while Unity's constructor builds the material from it.
        /// </summary>
        public Material(Shader shader) { }
    }

    public class Mesh : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }
    /// <summary>
    /// Every clip lasts one second here, whatever it holds.
    /// </summary>
    public class AnimationClip : Object { public float length { get; } = 1f; }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public void SetColors(Color start, Color end) { }
        public void SetWidth(float start, float end) { }
    }

    public class Camera : Behaviour { }

    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log("[Audio] plays " + (clip != null ? clip.name : "nothing")); }
        public void Stop() { if (isPlaying) Debug.Log("[Audio] stops " + (clip != null ? clip.name : "nothing")); isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        public void Play(string stateName) { }
        public void Play(int stateNameHash) { }
        public void SetBool(int id, bool value) { }
        public void SetFloat(int id, float value) { }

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

    public enum QueueMode { PlayNow }
    public enum WrapMode { Once = 1, Loop = 2 }

    public class AnimationState { public WrapMode wrapMode; public float length; }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        public AnimationClip clip { get; } = new AnimationClip();
        public AnimationState this[string name]
        {
            get
            {
                if (!m_States.TryGetValue(name, out AnimationState s)) m_States[name] = s = new AnimationState();
                return s;
            }
        }
        /// <summary>
        /// Always true, while Unity's Play returns false when the animation can't be played.
        /// </summary>
        public bool Play(string name) { return true; }
        public void CrossFade(string name, float fadeLength) { }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode) { return this[name]; }
        public void Blend(string name, float targetWeight, float fadeLength) { }
    }
}
