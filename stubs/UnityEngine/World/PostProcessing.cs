// Stand-in for UnityEngine.Rendering.PostProcessing (the post-processing stack, not rebuilt): layers, volumes and
// profiles keep their settings; a profile hands out one settings object per effect type, made when first asked.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public abstract class ParameterOverride
    {
        public bool overrideState;
    }

    public class ParameterOverride<T> : ParameterOverride
    {
        public T value;
        public ParameterOverride() { }
        public ParameterOverride(T value) { this.value = value; }
        public void Override(T x) { overrideState = true; value = x; }
        public static implicit operator T(ParameterOverride<T> prop) => prop.value;
    }

    [Serializable] public sealed class FloatParameter : ParameterOverride<float> { }
    [Serializable] public sealed class BoolParameter : ParameterOverride<bool> { }

    public class PostProcessEffectSettings : ScriptableObject
    {
        public bool active = true;
        public BoolParameter enabled = new BoolParameter { value = true };
    }

    public sealed class Bloom : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public sealed class Vignette : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        /// <summary>
        /// A missing effect is created and added to the profile in this stub; the post-processing
        /// stack's GetSetting returns null instead and leaves the profile unchanged.
        /// </summary>
        public T GetSetting<T>() where T : PostProcessEffectSettings
        {
            foreach (var s in settings) if (s is T t) return t;
            var n = (T)CreateInstance(typeof(T));
            settings.Add(n);
            return n;
        }
        /// <summary>
        /// Always true in this stub, because GetSetting adds the effect; the stack returns false
        /// and adds nothing when the profile lacks that effect.
        /// </summary>
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = GetSetting<T>();
            return true;
        }
        public bool HasSettings<T>() where T : PostProcessEffectSettings => settings.Exists(s => s is T);
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile sharedProfile;
        public bool isGlobal;
        public float blendDistance;
        public float weight = 1f;
        public float priority;
        private PostProcessProfile instanced;
        public PostProcessProfile profile
        {
            get
            {
                if (instanced == null && sharedProfile != null)
                {
                    instanced = ScriptableObject.CreateInstance<PostProcessProfile>();
                    foreach (var s in sharedProfile.settings) instanced.settings.Add(Instantiate(s));
                }
                return instanced;
            }
            set => instanced = value;
        }
    }

    public sealed class PostProcessLayer : MonoBehaviour
    {
        public enum Antialiasing { None, FastApproximateAntialiasing, SubpixelMorphologicalAntialiasing, TemporalAntialiasing }
        public Transform volumeTrigger;
        public LayerMask volumeLayer;
        public Antialiasing antialiasingMode = Antialiasing.None;
    }
}
