// Stand-in for UnityEngine's Random (engine, not rebuilt): seedable random numbers from one System.Random
// (int Range excludes max, float Range includes both ends).
using System;

namespace UnityEngine
{
    public static class Random
    {
        [Serializable]
        public struct State { public int seed; public long draws; }

        /// <summary>
        /// Numbers come from System.Random, so a given seed yields other values than Unity's
        /// xorshift generator. State here keeps the seed and a draw count, and its setter replays
        /// that many draws. Unity's State instead holds the generator's internal words.
        /// </summary>
        static System.Random rng = new System.Random();
        static int seed = Environment.TickCount;
        static long draws;

        public static void InitState(int s) { seed = s; rng = new System.Random(s); draws = 0; }
        public static int seedLegacy { get => seed; set => InitState(value); }
        public static State state
        {
            get => new State { seed = seed, draws = draws };
            set { InitState(value.seed); for (long i = 0; i < value.draws; i++) rng.Next(); draws = value.draws; }
        }

        static int Next(int n) { draws++; return rng.Next(n); }
        public static float value { get { draws++; return rng.Next(16777217) / 16777216f; } }   // 0..1 inclusive

        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + Next(max - min) : min - Next(min - max);   // (max, min] when reversed
        }
        public static float Range(float min, float max) => min + (max - min) * value;

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(Math.Max(0f, 1f - z * z));
                return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
            }
        }
        public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0);
        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(value); return new Vector2(r * Mathf.Cos(a), r * Mathf.Sin(a)); }
        }
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, u2 = Range(0f, Mathf.PI * 2f), u3 = Range(0f, Mathf.PI * 2f);
                float s1 = Mathf.Sqrt(1f - u1), s2 = Mathf.Sqrt(u1);
                return Quaternion.Normalize(new Quaternion(s1 * Mathf.Sin(u2), s1 * Mathf.Cos(u2), s2 * Mathf.Sin(u3), s2 * Mathf.Cos(u3)));
            }
        }
        public static Quaternion rotationUniform => rotation;
        public static Color ColorHSV() => ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f);
        public static Color ColorHSV(float hMin, float hMax, float sMin, float sMax, float vMin, float vMax, float aMin = 1f, float aMax = 1f)
        {
            Color c = Color.HSVToRGB(Range(hMin, hMax), Range(sMin, sMax), Range(vMin, vMax), true);
            c.a = Range(aMin, aMax);
            return c;
        }
    }
}
