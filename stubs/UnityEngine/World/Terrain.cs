// Stand-in for UnityEngine's terrain and particles (engine, not rebuilt): Terrain, TerrainData (a real alphamap
// store), TerrainLayer, TreeInstance and ParticleSystem. The ground is flat (SampleHeight is 0) and no particle moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct TreeInstance
    {
        public Vector3 position;
        public float widthScale, heightScale, rotation;
        public Color32 color, lightmapColor;
        public int prototypeIndex;
    }

    public sealed class TerrainLayer : Object
    {
        public TerrainLayer() { }
        public Texture2D diffuseTexture { get; set; }
        public Texture2D normalMapTexture { get; set; }
        public float normalScale { get; set; } = 1f;
        public Vector2 tileSize { get; set; } = new Vector2(15f, 15f);
    }

    public sealed class TerrainData : Object
    {
        private float[,,] alphamaps;
        private int _alphamapResolution = 512;
        private TerrainLayer[] layers = new TerrainLayer[0];
        public TerrainData() { }
        public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);
        public int heightmapResolution { get; set; } = 513;
        public int alphamapResolution { get => _alphamapResolution; set { _alphamapResolution = Mathf.Max(16, value); alphamaps = null; } }
        public int alphamapWidth => _alphamapResolution;
        public int alphamapHeight => _alphamapResolution;
        public int alphamapLayers => layers.Length;
        public TerrainLayer[] terrainLayers { get => (TerrainLayer[])layers.Clone(); set { layers = value != null ? (TerrainLayer[])value.Clone() : new TerrainLayer[0]; alphamaps = null; } }
        public TreeInstance[] treeInstances { get; set; } = new TreeInstance[0];

        private float[,,] Store()
        {
            if (alphamaps == null || alphamaps.GetLength(2) != alphamapLayers)
            {
                alphamaps = new float[alphamapHeight, alphamapWidth, alphamapLayers];
                if (alphamapLayers > 0)
                    for (int y = 0; y < alphamapHeight; y++) for (int x = 0; x < alphamapWidth; x++) alphamaps[y, x, 0] = 1f;
            }
            return alphamaps;
        }
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            var s = Store();
            var r = new float[height, width, alphamapLayers];
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    for (int l = 0; l < alphamapLayers; l++) r[j, i, l] = s[y + j, x + i, l];
            return r;
        }
        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            var s = Store();
            int n = Mathf.Min(map.GetLength(2), alphamapLayers);
            for (int j = 0; j < map.GetLength(0); j++)
                for (int i = 0; i < map.GetLength(1); i++)
                    for (int l = 0; l < n; l++) s[y + j, x + i, l] = map[j, i, l];
        }
    }

    public sealed class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
        public bool drawTreesAndFoliage { get; set; } = true;
        public float treeDistance { get; set; } = 5000f;
        public float detailObjectDistance { get; set; } = 80f;

        public static Terrain activeTerrain
        {
            get { foreach (var t in Object.FindObjectsOfType<Terrain>()) if (t.enabled) return t; return null; }
        }
        public static Terrain[] activeTerrains
        {
            get
            {
                var r = new List<Terrain>();
                foreach (var t in Object.FindObjectsOfType<Terrain>()) if (t.enabled) r.Add(t);
                return r.ToArray();
            }
        }
        public Vector3 GetPosition() => transform.position;
        /// <summary>
        /// Always 0 in this stub; Unity samples the terrain's heightmap under the given point.
        /// </summary>
        public float SampleHeight(Vector3 worldPosition) => 0f;
    }

    public sealed class ParticleSystem : Component
    {
        [System.NonSerialized] private bool playing, paused;

        public bool isPlaying => playing;
        public bool isPaused => paused;
        public bool isStopped => !playing && !paused;

        public void Play(bool withChildren = true) { playing = true; paused = false; ForChildren(withChildren, p => p.Play(false)); }
        public void Stop(bool withChildren = true) { playing = false; paused = false; ForChildren(withChildren, p => p.Stop(false)); }
        public void Pause(bool withChildren = true) { if (playing) { playing = false; paused = true; } ForChildren(withChildren, p => p.Pause(false)); }
        /// <summary>
        /// Empty in this stub; Unity's Clear removes the system's live particles.
        /// </summary>
        public void Clear(bool withChildren = true) { }

        private void ForChildren(bool withChildren, System.Action<ParticleSystem> a)
        {
            if (!withChildren) return;
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (!ReferenceEquals(p, this)) a(p);
        }
    }
}
