// Stand-in for UnityEngine's AnimationCurve, Keyframe, WrapMode, Gradient and its keys (engine, not rebuilt):
// curves evaluate as cubic Hermite between keys, gradients blend (or step) between colour and alpha keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public struct Keyframe
    {
        /// <summary>
        /// inWeight and outWeight are stored but Evaluate never reads them, and this stub has no
        /// weightedMode field, so every key evaluates as plain unweighted Hermite. Unity instead
        /// uses the weights on keys marked as weighted.
        /// </summary>
        public float time, value, inTangent, outTangent, inWeight, outWeight;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
            inWeight = outWeight = 1f / 3f;
        }
        public override string ToString() => string.Format("Keyframe({0}, {1})", time, value);
    }

    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> k = new List<Keyframe>();
        public WrapMode preWrapMode = WrapMode.ClampForever, postWrapMode = WrapMode.ClampForever;

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { if (keys != null) foreach (var x in keys) AddKey(x); }

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float s = t1 != t0 ? (v1 - v0) / (t1 - t0) : 0f;
            return new AnimationCurve(new Keyframe(t0, v0, 0f, s), new Keyframe(t1, v1, s, 0f));
        }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1)
            => new AnimationCurve(new Keyframe(t0, v0, 0f, 0f), new Keyframe(t1, v1, 0f, 0f));
        public static AnimationCurve Constant(float t0, float t1, float v)
            => new AnimationCurve(new Keyframe(t0, v, 0f, 0f), new Keyframe(t1, v, 0f, 0f));

        public Keyframe[] keys
        {
            get => k.ToArray();
            set { k.Clear(); if (value != null) foreach (var x in value) AddKey(x); }
        }
        public int length => k.Count;
        public Keyframe this[int i] => k[i];

        public int AddKey(Keyframe key)
        {
            for (int i = 0; i < k.Count; i++)
            {
                if (k[i].time == key.time) return -1;
                if (k[i].time > key.time) { k.Insert(i, key); return i; }
            }
            k.Add(key); return k.Count - 1;
        }
        public int AddKey(float time, float value)
        {
            int i = AddKey(new Keyframe(time, value));
            if (i >= 0) SmoothTangents(i, 0f);
            return i;
        }
        public int MoveKey(int index, Keyframe key) { k.RemoveAt(index); return AddKey(key); }
        public void RemoveKey(int index) => k.RemoveAt(index);
        public void ClearKeys() => k.Clear();
        public void SmoothTangents(int index, float weight)
        {
            Keyframe c = k[index]; float s = 0f;
            bool hasPrev = index > 0, hasNext = index < k.Count - 1;
            if (hasPrev && hasNext) s = (k[index + 1].value - k[index - 1].value) / (k[index + 1].time - k[index - 1].time);
            else if (hasPrev) s = (c.value - k[index - 1].value) / (c.time - k[index - 1].time);
            else if (hasNext) s = (k[index + 1].value - c.value) / (k[index + 1].time - c.time);
            c.inTangent = c.outTangent = s * (1f - weight);
            k[index] = c;
        }

        public float Evaluate(float t)
        {
            int n = k.Count;
            if (n == 0) return 0f;
            if (n == 1) return k[0].value;
            float t0 = k[0].time, t1 = k[n - 1].time, len = t1 - t0;
            if (t < t0) t = Wrap(t, t0, len, preWrapMode);
            else if (t > t1) t = Wrap(t, t0, len, postWrapMode);
            if (t <= t0) return k[0].value;
            if (t >= t1) return k[n - 1].value;
            int i = 0;
            while (i < n - 2 && t > k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;   // stepped key
            float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
                 + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
        static float Wrap(float t, float t0, float len, WrapMode m)
        {
            if (len <= 0f) return t0;
            if (m == WrapMode.Loop) return t0 + Mathf.Repeat(t - t0, len);
            if (m == WrapMode.PingPong) return t0 + Mathf.PingPong(t - t0, len);
            return t;
        }
    }

    public enum GradientMode { Blend = 0, Fixed = 1 }

    public struct GradientColorKey
    {
        public Color color; public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        GradientColorKey[] ck = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] ak = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public GradientMode mode = GradientMode.Blend;

        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])ck.Clone();
            set { ck = (GradientColorKey[])(value ?? new GradientColorKey[0]).Clone(); Array.Sort(ck, (p, q) => p.time.CompareTo(q.time)); }
        }
        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])ak.Clone();
            set { ak = (GradientAlphaKey[])(value ?? new GradientAlphaKey[0]).Clone(); Array.Sort(ak, (p, q) => p.time.CompareTo(q.time)); }
        }
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

        public Color Evaluate(float t)
        {
            t = Mathf.Clamp01(t);
            Color c = Color.white;
            if (ck.Length > 0)
            {
                int i = Seg(ck.Length, j => ck[j].time, t);
                if (mode == GradientMode.Fixed) c = ck[Next(ck.Length, j => ck[j].time, t)].color;
                else if (i < 0) c = ck[0].color;
                else if (i >= ck.Length - 1) c = ck[ck.Length - 1].color;
                else c = Color.LerpUnclamped(ck[i].color, ck[i + 1].color, Frac(ck[i].time, ck[i + 1].time, t));
            }
            float a = 1f;
            if (ak.Length > 0)
            {
                int i = Seg(ak.Length, j => ak[j].time, t);
                if (mode == GradientMode.Fixed) a = ak[Next(ak.Length, j => ak[j].time, t)].alpha;
                else if (i < 0) a = ak[0].alpha;
                else if (i >= ak.Length - 1) a = ak[ak.Length - 1].alpha;
                else a = Mathf.LerpUnclamped(ak[i].alpha, ak[i + 1].alpha, Frac(ak[i].time, ak[i + 1].time, t));
            }
            c.a = a;
            return c;
        }
        // index of the last key at or before t (-1 if t is before the first key)
        static int Seg(int n, Func<int, float> time, float t)
        {
            int i = -1;
            while (i + 1 < n && time(i + 1) <= t) i++;
            return i;
        }
        // first key at or after t (the last key if none)
        static int Next(int n, Func<int, float> time, float t)
        {
            for (int j = 0; j < n; j++) if (time(j) >= t) return j;
            return n - 1;
        }
        static float Frac(float a, float b, float t) => b > a ? (t - a) / (b - a) : 1f;
    }
}
