// Stand-in for UnityEngine's animation (engine, not rebuilt): Animator keeps its parameters and the state last
// played, Animation keeps its clips and which one plays, RuntimeAnimatorController and AnimationClip are plain
// assets. Nothing is sampled or blended: a clip's events reach its object's scripts when it starts playing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
    }

    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public AnimationClip() { }
        public float length { get; set; }
        public AnimationEvent[] events { get => m_Events.ToArray(); set { m_Events.Clear(); m_Events.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) => m_Events.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController() { }
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public int shortNameHash => stateName == null ? 0 : Animator.StringToHash(stateName);
        public bool IsName(string name) => stateName == name;
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        [System.NonSerialized] private readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        [System.NonSerialized] private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        [System.NonSerialized] private readonly Dictionary<int, string> states = new Dictionary<int, string>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        /// <summary>
        /// Ids come from this stub's own string hash, so they need not equal the numbers Unity
        /// gives for the same name; compare only ids made here.
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => floats[id] = value;
        /// <summary>
        /// The damping and delta time are ignored and the value is set at once, where Unity eases
        /// toward it over repeated calls.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetInteger(string name, int value) => ints[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => ints.TryGetValue(id, out var v) ? v : 0;
        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        /// <summary>
        /// A trigger is stored as a bool and stays set until ResetTrigger, since no transition
        /// consumes it as in Unity; GetBool on the same id reads true.
        /// </summary>
        public void SetTrigger(int id) => bools[id] = true;
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => bools[id] = false;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => states[Mathf.Max(0, layer)] = stateName;
        /// <summary>
        /// The transition time is ignored: the state switches at once, as with Play.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) => Play(stateName, layer, normalizedTime);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { stateName = states.TryGetValue(layerIndex, out var s) ? s : null };
    }

    public class Animation : Behaviour
    {
        private List<string> clipNames = new List<string>();
        private List<AnimationClip> clips = new List<AnimationClip>();
        [System.NonSerialized] private string playing;
        public AnimationClip clip { get; set; }
        public bool isPlaying => playing != null;

        public void AddClip(AnimationClip c, string newName)
        {
            int i = clipNames.IndexOf(newName);
            if (i >= 0) clips[i] = c; else { clipNames.Add(newName); clips.Add(c); }
        }
        public AnimationClip GetClip(string name)
        {
            int i = clipNames.IndexOf(name);
            return i >= 0 ? clips[i] : (clip != null && clip.name == name ? clip : null);
        }
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string animation)
        {
            AnimationClip c = GetClip(animation);
            if (c == null) return false;
            playing = animation;
            foreach (AnimationEvent e in c.events) SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
            return true;
        }
        public void Stop() => playing = null;
        public void Stop(string name) { if (playing == name) playing = null; }
        public bool IsPlaying(string name) => playing == name;
    }
}
