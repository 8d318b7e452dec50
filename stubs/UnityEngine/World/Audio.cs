// Stand-in for UnityEngine's audio (engine, not rebuilt): AudioSource, AudioClip, AudioListener and the
// UnityEngine.Audio mixer types. They keep what is set on them and play no sound: Play sets isPlaying, Stop clears
// it; a clip keeps its float samples; a snapshot's TransitionTo records itself as its mixer's current snapshot.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private float[] data = new float[0];
        private AudioClip() { }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var c = new AudioClip { samples = lengthSamples, channels = channels, frequency = frequency };
            c.name = name;
            c.data = new float[System.Math.Max(0, lengthSamples * channels)];
            return c;
        }
        public bool GetData(float[] buffer, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = data.Length == 0 ? 0f : data[(start + i) % data.Length];
            return true;
        }
        public bool SetData(float[] buffer, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < buffer.Length && data.Length > 0; i++) data[(start + i) % data.Length] = buffer[i];
            return data.Length > 0;
        }
    }

    public class AudioSource : Behaviour
    {
        private float _volume = 1f;
        public AudioClip clip { get; set; }
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float time { get; set; }
        /// <summary>
        /// Stays true until Stop or Pause, since time never advances and the clip never ends,
        /// unlike Unity.
        /// </summary>
        [field: System.NonSerialized] public bool isPlaying { get; private set; }

        public void Play() { time = 0f; isPlaying = true; }
        /// <summary>
        /// The delay is ignored: this, PlayDelayed and PlayScheduled all start at once, where Unity
        /// starts the sound later.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayScheduled(double time) => Play();
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) => isPlaying = true;
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
        /// <summary>
        /// Empty here; Unity plays the clip from a temporary object at the point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();
        private readonly List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();
        private AudioMixer() { }
        public AudioMixerSnapshot currentSnapshot { get; internal set; }
        /// <summary>
        /// Returns true for any name, where Unity returns false for a parameter the mixer does not
        /// expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
        public AudioMixerSnapshot FindSnapshot(string name)
        {
            foreach (var s in snapshots) if (s.name == name) return s;
            var n = new AudioMixerSnapshot(this) { name = name };
            snapshots.Add(n);
            return n;
        }
    }

    public class AudioMixerSnapshot : Object
    {
        private AudioMixerSnapshot() { }
        internal AudioMixerSnapshot(AudioMixer mixer) { audioMixer = mixer; }
        public AudioMixer audioMixer { get; private set; }
        public void TransitionTo(float timeToReach)
        {
            if (audioMixer != null) audioMixer.currentSnapshot = this;
        }
    }

    public class AudioMixerGroup : Object
    {
        private AudioMixerGroup() { }
        public AudioMixer audioMixer { get; private set; }
    }
}
