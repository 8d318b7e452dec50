// Stand-in for UnityEngine's geometric value types (engine, not rebuilt): Ray, Ray2D, Bounds, Rect,
// RectOffset, Space and LayerMask (a simple layer name <-> index table seeded with the built-in layer names).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public struct Ray
    {
        Vector3 o, d;
        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
        public Vector3 origin { get => o; set => o = value; }
        public Vector3 direction { get => d; set => d = value.normalized; }
        public Vector3 GetPoint(float distance) => o + d * distance;
        public override string ToString() => string.Format("Origin: {0}, Dir: {1}", o, d);
    }

    public struct Ray2D
    {
        Vector2 o, d;
        public Ray2D(Vector2 origin, Vector2 direction) { o = origin; d = direction.normalized; }
        public Vector2 origin { get => o; set => o = value; }
        public Vector2 direction { get => d; set => d = value.normalized; }
        public Vector2 GetPoint(float distance) => o + d * distance;
        public override string ToString() => string.Format("Origin: {0}, Dir: {1}", o, d);
    }

    public struct Bounds : IEquatable<Bounds>
    {
        Vector3 c, e;
        public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }
        public Vector3 center { get => c; set => c = value; }
        public Vector3 size { get => e * 2f; set => e = value * 0.5f; }
        public Vector3 extents { get => e; set => e = value; }
        public Vector3 min { get => c - e; set => SetMinMax(value, max); }
        public Vector3 max { get => c + e; set => SetMinMax(min, value); }
        public void SetMinMax(Vector3 mn, Vector3 mx) { e = (mx - mn) * 0.5f; c = mn + e; }
        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        public void Encapsulate(Bounds b) { Encapsulate(b.c - b.e); Encapsulate(b.c + b.e); }
        public void Expand(float amount) { e += new Vector3(amount, amount, amount) * 0.5f; }
        public void Expand(Vector3 amount) { e += amount * 0.5f; }
        public bool Contains(Vector3 p)
        {
            Vector3 mn = min, mx = max;
            return p.x >= mn.x && p.x <= mx.x && p.y >= mn.y && p.y <= mx.y && p.z >= mn.z && p.z <= mx.z;
        }
        public bool Intersects(Bounds b)
        {
            Vector3 amn = min, amx = max, bmn = b.min, bmx = b.max;
            return amn.x <= bmx.x && amx.x >= bmn.x && amn.y <= bmx.y && amx.y >= bmn.y && amn.z <= bmx.z && amx.z >= bmn.z;
        }
        public Vector3 ClosestPoint(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));
        public float SqrDistance(Vector3 p) => (ClosestPoint(p) - p).sqrMagnitude;
        public bool IntersectRay(Ray ray) => IntersectRay(ray, out _);
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 mn = min, mx = max;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-12f) { if (o < mn[i] || o > mx[i]) { distance = 0f; return false; } continue; }
                float t1 = (mn[i] - o) / d, t2 = (mx[i] - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { distance = 0f; return false; }
            }
            if (tmax < 0f) { distance = 0f; return false; }
            distance = tmin < 0f ? 0f : tmin;   // starts inside: distance 0
            return true;
        }
        public static bool operator ==(Bounds a, Bounds b) => a.c == b.c && a.e == b.e;
        public static bool operator !=(Bounds a, Bounds b) => !(a == b);
        public bool Equals(Bounds o) => c.Equals(o.c) && e.Equals(o.e);
        public override bool Equals(object o) => o is Bounds b && Equals(b);
        public override int GetHashCode() => c.GetHashCode() ^ (e.GetHashCode() << 2);
        public override string ToString() => string.Format("Center: {0}, Extents: {1}", c, e);
    }

    public struct Rect : IEquatable<Rect>
    {
        float xMn, yMn, w, h;
        public Rect(float x, float y, float width, float height) { xMn = x; yMn = y; w = width; h = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
        public Rect(Rect r) : this(r.xMn, r.yMn, r.w, r.h) { }
        public static Rect zero => new Rect(0f, 0f, 0f, 0f);
        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) => new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        public void Set(float x, float y, float width, float height) { xMn = x; yMn = y; w = width; h = height; }

        public float x { get => xMn; set => xMn = value; }
        public float y { get => yMn; set => yMn = value; }
        public float width { get => w; set => w = value; }
        public float height { get => h; set => h = value; }
        public Vector2 position { get => new Vector2(xMn, yMn); set { xMn = value.x; yMn = value.y; } }
        public Vector2 size { get => new Vector2(w, h); set { w = value.x; h = value.y; } }
        public Vector2 center { get => new Vector2(xMn + w / 2f, yMn + h / 2f); set { xMn = value.x - w / 2f; yMn = value.y - h / 2f; } }
        /// <summary>
        /// This getter returns the smaller of x and x + width, so a negative width reads as a
        /// flipped rect. Unity's xMin returns x itself and xMax returns x + width even when width
        /// is negative. yMin and yMax here order the edges the same way.
        /// </summary>
        public float xMin { get => Math.Min(xMn, xMn + w); set { float mx = xMax; xMn = value; w = mx - xMn; } }
        public float yMin { get => Math.Min(yMn, yMn + h); set { float mx = yMax; yMn = value; h = mx - yMn; } }
        public float xMax { get => Math.Max(xMn, xMn + w); set => w = value - xMn; }
        public float yMax { get => Math.Max(yMn, yMn + h); set => h = value - yMn; }
        public Vector2 min { get => new Vector2(xMin, yMin); set { xMin = value.x; yMin = value.y; } }
        public Vector2 max { get => new Vector2(xMax, yMax); set { xMax = value.x; yMax = value.y; } }

        public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
        public bool Contains(Vector3 p) => Contains((Vector2)p);
        /// <summary>
        /// allowInverse is ignored. Because xMin, xMax, yMin and yMax already order the edges,
        /// every Contains and Overlaps here acts like Unity's allowInverse = true. So a rect with
        /// negative size still contains points, where Unity's overload without the flag returns
        /// false.
        /// </summary>
        public bool Contains(Vector3 p, bool allowInverse) => Contains((Vector2)p);
        public bool Overlaps(Rect o) => o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax;
        public bool Overlaps(Rect o, bool allowInverse) => Overlaps(o);
        public static Vector2 NormalizedToPoint(Rect r, Vector2 n) => new Vector2(Mathf.Lerp(r.x, r.xMax, n.x), Mathf.Lerp(r.y, r.yMax, n.y));
        public static Vector2 PointToNormalized(Rect r, Vector2 p) => new Vector2(Mathf.InverseLerp(r.x, r.xMax, p.x), Mathf.InverseLerp(r.y, r.yMax, p.y));

        public static bool operator ==(Rect a, Rect b) => a.xMn == b.xMn && a.yMn == b.yMn && a.w == b.w && a.h == b.h;
        public static bool operator !=(Rect a, Rect b) => !(a == b);
        public bool Equals(Rect o) => this == o;
        public override bool Equals(object o) => o is Rect r && this == r;
        public override int GetHashCode() => xMn.GetHashCode() ^ (w.GetHashCode() << 2) ^ (yMn.GetHashCode() >> 2) ^ (h.GetHashCode() >> 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", xMn, yMn, w, h);
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
        public Rect Add(Rect r) => new Rect(r.x - left, r.y - top, r.width + horizontal, r.height + vertical);
        public Rect Remove(Rect r) => new Rect(r.x + left, r.y + top, r.width - horizontal, r.height - vertical);
        public override string ToString() => string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", left, right, top, bottom);
    }

    public struct LayerMask
    {
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int v) => new LayerMask { mask = v };

        static readonly string[] layers = NewTable();
        static string[] NewTable()
        {
            var t = new string[32];
            t[0] = "Default"; t[1] = "TransparentFX"; t[2] = "Ignore Raycast"; t[4] = "Water"; t[5] = "UI";
            return t;
        }
        // Names not known yet are given the next free user layer (8..31) on first use.
        public static int NameToLayer(string name)
        {
            // Unity's NameToLayer returns -1 for any name not defined in the project's layer
            // settings. Here only a null or empty name, or a table whose slots 8..31 are all
            // taken, gives -1.
            if (string.IsNullOrEmpty(name)) return -1;
            lock (layers)
            {
                int i = Array.IndexOf(layers, name);
                if (i >= 0) return i;
                for (int k = 8; k < 32; k++) if (layers[k] == null) { layers[k] = name; return k; }
                return -1;
            }
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? layers[layer] ?? "" : "";
        public static int GetMask(params string[] names)
        {
            if (names == null) throw new ArgumentNullException(nameof(names));
            int m = 0;
            // NameToLayer registers unknown names, so each of them sets a bit here. Unity leaves
            // such names out of the mask.
            foreach (string n in names) { int l = NameToLayer(n); if (l != -1) m |= 1 << l; }
            return m;
        }
        public override string ToString() => mask.ToString();
    }
}
