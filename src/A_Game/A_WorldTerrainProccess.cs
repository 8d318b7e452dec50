/*
 * Streams terrain tiles around the active camera. Each frame every chunk's terrain and object root
 * is enabled within enableRange and disabled beyond it, trees and foliage follow the separate
 * enableFloraRange, and layer normal scales drop to zero at night and return from _layersCache by
 * day. Awake registers this component as the core's D4SWorld, whose RenroRix_GetCamPoses also
 * serves the sector component. Outside long-trip and dev zones it can build chunks from another
 * object's terrains and caches each chunk's grid coordinate and bounds. Start hides all chunks,
 * and Update waits for the core, fires AfterGameStart once, then runs the distance pass.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using MapMagic;

namespace A_Game
{
    /// <summary>
    /// One terrain tile: _rootMain is switched with the terrain, _notHide is kept active whatever
    /// the distance, and X and Z hold the tile's minimum and maximum world position on each axis.
    /// </summary>
    [System.Serializable]
    public class A_TerrainChunk
    {
        public bool _showed;

        [Header("Base")]
        public Terrain _terrain;
        public Vector3 coord;

        [Header(" - Objects")]
        public GameObject _rootMain;
        public GameObject _notHide;

        [Header("Runtime auto set")]
        public float _distance;
        public Vector2 X;
        public Vector2 Z;
    }

    public class A_WorldTerrainProccess : MonoBehaviour
    {
        [Header("Setup")]
        [Range(0, 30000)] public int enableRange = 300;
        [Range(0, 30000)] public int enableFloraRange = 300;
        public List<A_TerrainChunk> chunks = new List<A_TerrainChunk>();
        /// <summary>
        /// Grid spacing used by the distance test; coord comes from each terrain's own size, so
        /// both should agree: a terrain at x 4096 of size 2048 gets coord.x 2 and a test square
        /// from 4096 to 6144.
        /// </summary>
        public float terrainSize = 2048;
        public Transform _terrainsRoot;
        public bool copyFrom;
        public GameObject From;
        /// <summary>
        /// Daytime normal scale per layer index, set to 0.5 in Awake; a chunk's layers are read
        /// into it by position, so chunks may use at most as many layers as it has entries.
        /// </summary>
        public float[] _layersCache = new float[5];

        [Header(" After Game Start")]
        public UnityEvent AfterGameStart;

        [Header("Runtime")]
        public Terrain _activeTerrain;
        private Camera _activeCamera;
        private bool _dayNightChanges;
        [System.NonSerialized] private Vector3[] camPoses;
        bool AfterGameRealyStartDone;

        void Awake()
        {
            if (!enabled) return;

            RenroRix_tool_vars.GetCore().D4SWorld = this;

            // Long-trip and dev zones skip all chunk setup, so chunks keep whatever coord they
            // were given and _layersCache keeps its serialized values.
            if (!RenroRix_tool_vars.GetCore().ZONE_SETUP.itsLongTrip && !RenroRix_tool_vars.GetCore().ZONE_SETUP.itsDevZone)
            {
                if (copyFrom)
                {
                    foreach (Terrain _aTerrain in From.transform.GetComponentsInChildren<Terrain>())
                    {
                        A_TerrainChunk _CHUNK_NEW = new A_TerrainChunk();
                        _CHUNK_NEW._terrain = _aTerrain;
                        // Each copied terrain's first child becomes its object root, so every
                        // terrain under From needs at least one child.
                        _CHUNK_NEW._rootMain = _aTerrain.transform.GetChild(0).gameObject;
                        chunks.Add(_CHUNK_NEW);
                    }

                    if (From.GetComponent<MapMagic.MapMagic>()) From.GetComponent<MapMagic.MapMagic>().enabled = false;
                }

                foreach (A_TerrainChunk _CHUNK in chunks)
                {
                    _CHUNK.coord = new Vector3(_CHUNK._terrain.GetPosition().x / _CHUNK._terrain.terrainData.size.x, 0, _CHUNK._terrain.GetPosition().z / _CHUNK._terrain.terrainData.size.z);
                    _CHUNK.X = new Vector2(_CHUNK._terrain.GetPosition().x, _CHUNK._terrain.GetPosition().x + _CHUNK._terrain.terrainData.size.x);
                    _CHUNK.Z = new Vector2(_CHUNK._terrain.GetPosition().z, _CHUNK._terrain.GetPosition().z + _CHUNK._terrain.terrainData.size.z);
                    // now all position in Awake called and can be cached
                }

                for (int i = 0; i < _layersCache.Length; i++) _layersCache[i] = 0.5f;
            }
        }

        void Start()
        {
            HideAllTerrains();
        }

        void Update()
        {
            if (!RenroRix_tool_vars.GetCore().A_CORE.READY) return;
            if (RenroRix_tool_vars.GetCore().A_CORE.READY_Waiting) return;

            // fix for post-init event (some terrain auto updates)
            if (!AfterGameRealyStartDone)
            {
                // The flag is set first, so AfterGameStart runs only on the first ready frame.
                AfterGameRealyStartDone = true;
                AfterGameStart.Invoke();
            }

            // begin
            camPoses = RenroRix_GetCamPoses(camPoses);
            if (camPoses.Length == 0) return;

            Extensions.InverseTransformPoint(_terrainsRoot, camPoses);

            TerrainInput();
        }

        /// <summary>
        /// Unlike the sector pass, every chunk is processed every frame; ProcessTerrain mostly
        /// writes only values that differ.
        /// </summary>
        void TerrainInput()
        {
            foreach (A_TerrainChunk _CHUNK in chunks)
            {
                float _distance = Extensions.DistToRectAxisAligned(camPoses, _CHUNK.coord.x * terrainSize, _CHUNK.coord.z * terrainSize, terrainSize);
                _CHUNK._distance = _distance;

                if (_distance > enableRange)
                {
                    ProcessTerrain(_CHUNK, false);
                }
                else
                {
                    ProcessTerrain(_CHUNK, true);
                }
            }

            // _dayNightChanges records that night values are applied, so each switch between day
            // and night rewrites the layers once rather than every frame.
            if (!RenroRix_tool_vars.GetCore().A_CORE.ItsDay && !_dayNightChanges)
            {
                _dayNightChanges = true;
                foreach (A_TerrainChunk _CHUNK in chunks)
                {
                    foreach (TerrainLayer layer in _CHUNK._terrain.terrainData.terrainLayers)
                    {
                        layer.normalScale = 0;
                    }
                }
            }

            if (RenroRix_tool_vars.GetCore().A_CORE.ItsDay && _dayNightChanges)
            {
                _dayNightChanges = false;
                foreach (A_TerrainChunk _CHUNK in chunks)
                {
                    // i restarts at 0 for each chunk because layers are matched to _layersCache by
                    // their order on the terrain.
                    int i = 0;
                    foreach (TerrainLayer layer in _CHUNK._terrain.terrainData.terrainLayers)
                    {
                        layer.normalScale = _layersCache[i];
                        i++;
                    }
                }
            }
        }

        void HideAllTerrains()
        {
            foreach (A_TerrainChunk _CHUNK in chunks)
            {
                ProcessTerrain(_CHUNK, false);
            }

            RenroRix_tool_vars.ActiveObject(_terrainsRoot.gameObject, true);
        }

        void ProcessTerrain(A_TerrainChunk chunk, bool _show = true)
        {
            chunk._showed = _show;

            if (chunk._terrain.enabled != _show) chunk._terrain.enabled = _show;

            // Foliage depends only on distance, so a chunk beyond enableRange but within
            // enableFloraRange keeps foliage on while its terrain component is disabled.
            if (chunk._distance > enableFloraRange)
            {
                if (chunk._terrain.drawTreesAndFoliage) chunk._terrain.drawTreesAndFoliage = false;
            }
            else
            {
                if (!chunk._terrain.drawTreesAndFoliage) chunk._terrain.drawTreesAndFoliage = true;
            }

            if (chunk._rootMain != null && (chunk._rootMain.activeSelf != _show)) RenroRix_tool_vars.ActiveObject(chunk._rootMain, _show);
            if (chunk._notHide != null && (chunk._notHide.activeSelf != true)) RenroRix_tool_vars.ActiveObject(chunk._notHide, true); // always active

            // Only the Terrain component and _rootMain are toggled; the terrain's own GameObject
            // is kept active.
            RenroRix_tool_vars.ActiveObject(chunk._terrain.gameObject, true);
        }

        // cache
        public Vector3[] RenroRix_GetCamPoses(Vector3[] camPoses = null)
        {
            // The camera count is fixed at one, so the array has a single slot and a caller's
            // array of that length is reused instead of reallocated.
            int camera_p = 0;

            camera_p++;

            if (camera_p == 0)
            {
                Debug.LogError("No Main Camera to deploy");
                return new Vector3[0];
            }
            if (camPoses == null || camera_p != camPoses.Length)
                camPoses = new Vector3[camera_p];

            int int_Cached_1 = 0;

            // In a vehicle the vehicle camera is used, otherwise the player camera; if the chosen
            // one is missing, the Camera returned by FindObjectOfType is used.
            _activeCamera = RenroRix_tool_vars.GetCore().PlayerStats.inVehicle ? RenroRix_tool_vars.GetCore().RCC_CAMERA : RenroRix_tool_vars.GetCore().PLAYER_CAMERA;

            if (_activeCamera == null) _activeCamera = FindObjectOfType<Camera>();

            camPoses[0] = _activeCamera.transform.position;

            return camPoses;
        }
    }
}
