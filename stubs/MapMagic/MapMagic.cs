// Stand-in for the MapMagic asset (third-party, not in this repository; its IFactory and the game's
// BlendGenerator2 are in src/MapMagic): the MapMagic component keeps its seed and generates at once
// (IsWorking is true only inside Generate), Extensions does the point maths the game's terrain and
// sector streaming call, and the generator graph types (Generator with its nested Input/Output,
// Matrix, CoordRect, Chunk, GeneratorsAsset) pass maps between generators. Layout is the editor GUI:
// it draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MapMagic
{
    public class MapMagic : MonoBehaviour
    {
        public int seed = 12345;
        public GeneratorsAsset gens;
        public bool IsWorking { get; private set; }
        public Chunk.Results results = new Chunk.Results();

        public void ClearResults() { results.Clear(); }

        public void Generate(bool force = false)
        {
            IsWorking = true;
            try
            {
                if (force) ClearResults();
                // The graph runs once for the whole component, with a zero-size CoordRect and a
                // default Chunk.Size, unlike MapMagic, which generates each terrain chunk with
                // that chunk's own rect.
                if (gens != null) gens.Generate(new CoordRect(0, 0, 0, 0), results, new Chunk.Size(), seed);
            }
            finally { IsWorking = false; }
        }
    }

    public static class Extensions
    {
        public static void InverseTransformPoint(Transform tfm, Vector3[] points)
        {
            if (tfm == null || points == null) return;
            Quaternion inv = Quaternion.Inverse(tfm.rotation);
            Vector3 pos = tfm.position, scale = tfm.localScale;
            for (int i = 0; i < points.Length; i++)
            {
                Vector3 p = inv * (points[i] - pos);
                points[i] = new Vector3(scale.x != 0 ? p.x / scale.x : p.x, scale.y != 0 ? p.y / scale.y : p.y, scale.z != 0 ? p.z / scale.z : p.z);
            }
        }

        // Least distance in the XZ plane from any of the points to the square [x, x+size] x [z, z+size].
        public static float DistToRectAxisAligned(Vector3[] points, float rectPosX, float rectPosZ, float rectSize)
        {
            float min = float.MaxValue;
            for (int i = 0; i < points.Length; i++)
            {
                float dx = Mathf.Max(rectPosX - points[i].x, 0f, points[i].x - (rectPosX + rectSize));
                float dz = Mathf.Max(rectPosZ - points[i].z, 0f, points[i].z - (rectPosZ + rectSize));
                min = Mathf.Min(min, Mathf.Sqrt(dx * dx + dz * dz));
            }
            return min;
        }
    }

    public enum InoutType { Map, Objects, Spatial, Voxels }

    [AttributeUsage(AttributeTargets.Class)]
    public class GeneratorMenu : Attribute
    {
        public string menu, name, helpLink;
        public bool disengageable;
    }

    [Serializable]
    public struct CoordRect
    {
        public int offsetX, offsetZ, sizeX, sizeZ;

        public CoordRect(int offsetX, int offsetZ, int sizeX, int sizeZ)
        {
            this.offsetX = offsetX; this.offsetZ = offsetZ; this.sizeX = sizeX; this.sizeZ = sizeZ;
        }

        public int Count { get { return Mathf.Max(0, sizeX) * Mathf.Max(0, sizeZ); } }
    }

    [Serializable]
    public class Matrix
    {
        public CoordRect rect;
        public float[] array;

        public Matrix(CoordRect rect, float[] array = null)
        {
            this.rect = rect;
            this.array = array ?? new float[rect.Count];
        }

        public Matrix Copy() { return new Matrix(rect, (float[])array.Clone()); }

        public void Clamp01()
        {
            for (int i = 0; i < array.Length; i++) array[i] = Mathf.Clamp01(array[i]);
        }
    }

    public class Chunk
    {
        public class Results
        {
            readonly Dictionary<Generator.Output, object> products = new Dictionary<Generator.Output, object>();

            public object Get(Generator.Output output)
            {
                object obj;
                return output != null && products.TryGetValue(output, out obj) ? obj : null;
            }

            public void Set(Generator.Output output, object obj) { products[output] = obj; }

            public void Clear() { products.Clear(); }
        }

        public class Size
        {
            public int resolution = 512;
            public float dimensions = 1000f, height = 200f;
        }
    }

    [Serializable]
    public abstract class Generator
    {
        [Serializable]
        public class Input
        {
            public InoutType type;
            public Output link;

            public Input(InoutType type) { this.type = type; }

            public object GetObject(Chunk.Results results) { return link == null || results == null ? null : results.Get(link); }

            public void Link(Output output) { link = output; }

            public void DrawIcon(Layout layout, string label = null) { }
        }

        [Serializable]
        public class Output
        {
            public InoutType type;

            public Output(InoutType type) { this.type = type; }

            public void SetObject(Chunk.Results results, object obj) { if (results != null) results.Set(this, obj); }

            public void DrawIcon(Layout layout, string label = null) { }
        }

        public bool enabled = true;
        [NonSerialized] public Layout layout = new Layout();

        public virtual IEnumerable<Input> Inputs() { yield break; }

        public virtual IEnumerable<Output> Outputs() { yield break; }

        public abstract void Generate(CoordRect rect, Chunk.Results results, Chunk.Size terrainSize, int seed, Func<float, bool> stop = null);

        public virtual void OnGUI(GeneratorsAsset gens) { }
    }

    public class GeneratorsAsset : ScriptableObject
    {
        public Generator[] list = new Generator[0];

        // Runs the generators in list order; each reads the outputs of those linked to its inputs.
        public void Generate(CoordRect rect, Chunk.Results results, Chunk.Size terrainSize, int seed)
        {
            foreach (Generator gen in list)
                if (gen != null && gen.enabled) gen.Generate(rect, results, terrainSize, seed);
        }
    }

    public class Layout
    {
        public int margin, rightMargin;

        public void Par(int height = 18) { }

        public Rect Inset(float width = 1f) { return new Rect(); }

        public void Label(string label, Rect rect = default(Rect)) { }

        public void Icon(string textureName, Rect rect = default(Rect)) { }

        public void Field<T>(ref T value, Rect rect = default(Rect), bool disabled = false) { }

        public void DrawArrayAdd<T>(ref T[] array, ref int selected, Rect rect, bool reverse = false, Func<T> createElement = null) { }

        public void DrawArrayRemove<T>(ref T[] array, ref int selected, Rect rect, bool reverse = false) { }

        public void DrawArrayDown<T>(ref T[] array, ref int selected, Rect rect, bool reverse = false) { }

        public void DrawArrayUp<T>(ref T[] array, ref int selected, Rect rect, bool reverse = false) { }

        public void DrawLayer(Action<Layout, bool, int> onDraw, ref int selected, int num, int iconMulti = 1, int iconSingle = 1) { }
    }
}
