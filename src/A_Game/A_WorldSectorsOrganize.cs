/*
 * Turns world sector objects on and off by their distance from the active camera. Awake derives
 * each sector's grid coordinate from its position, registers this component with the core and
 * builds the map UI, and Start deactivates every sector. Once the core is ready, the first Update
 * copies saved flags onto sectors with matching coordinates. Later frames take the camera position
 * from the core's terrain component and switch sectors against WorldSectorEnableRange.
 */
using UnityEngine;
using System.Collections.Generic;
using MapMagic;

namespace A_Game
{
    [System.Serializable]
    public class A_WorldSectorDataSAVE
    {
        public Vector3 SAVE_coord;
        public bool SAVE_visited;
        public bool SAVE_osvobozen;
    }

    public class A_WorldSectorsOrganize : MonoBehaviour
    {
        [Header("Setup")]
        public int activeSector = 0;
        [Range(0, 2048)] public int sectorSize = 500;
        public List<A_WorldSectorData> SECTOR_LIST = new List<A_WorldSectorData>();
        /// <summary>
        /// Holds the saved records that matched a sector plus any added later; SaveData hands this
        /// same list object to the save variables.
        /// </summary>
        List<A_WorldSectorDataSAVE> DATA_FOR_SAVE = new List<A_WorldSectorDataSAVE>();

        public Transform _sectorRoot;

        [Header("Runtime")]
        private Camera _activeCamera;
        [System.NonSerialized] private Vector3[] camPoses;
        bool DataLoadedFromSave;

        void Awake()
        {
            if (!enabled) return;

            // Coordinates must exist before LoadSavedData, which matches saved records by them.
            RecalculateSector();
            RenroRix_tool_vars.GetCore().ENV.SECTORS = this;
            RenroRix_tool_vars.GetCore().WORLD_MAP.CreateSectorsUI(SECTOR_LIST);
        }

        void Start()
        {
            HideAllSectors();
        }

        void Update()
        {
            if (!RenroRix_tool_vars.GetCore().A_CORE.READY) return;
            if (RenroRix_tool_vars.GetCore().A_CORE.READY_Waiting) return;

            // The first ready frame only loads saved data and skips the distance pass.
            if (!DataLoadedFromSave)
            {
                LoadSavedData();
                return;
            }

            camPoses = RenroRix_tool_vars.GetCore().D4SWorld.RenroRix_GetCamPoses(camPoses);
            if (camPoses.Length == 0) return;

            Extensions.InverseTransformPoint(_sectorRoot, camPoses);

            SectorInput();
        }

        void SectorInput()
        {
            // activeSector is recounted on every pass as the number of sectors within range.
            activeSector = 0;

            for (int i = 0; i < SECTOR_LIST.Count; i++)
            {
                // The test square starts at coord times sectorSize with side sectorSize, e.g.
                // coord (2,0,3) and size 500 gives x 1000 to 1500 and z 1500 to 2000.
                float sectorDist = Extensions.DistToRectAxisAligned(camPoses, SECTOR_LIST[i].coord.x * sectorSize, SECTOR_LIST[i].coord.z * sectorSize, sectorSize);
                SECTOR_LIST[i]._distance = sectorDist;

                if (sectorDist > RenroRix_tool_vars.GetCore().GAME_SETUP.WorldSectorEnableRange)
                {
                    if (SECTOR_LIST[i]._showed)
                        ProcessSector(SECTOR_LIST[i], false);
                }
                else
                {
                    activeSector++;

                    if (!SECTOR_LIST[i]._showed)
                        ProcessSector(SECTOR_LIST[i], true);
                }
            }
        }

        void HideAllSectors()
        {
            foreach (A_WorldSectorData _SECTOR in SECTOR_LIST)
            {
                ProcessSector(_SECTOR, false);
            }

            RenroRix_tool_vars.ActiveObject(_sectorRoot.gameObject, true);
        }

        void ProcessSector(A_WorldSectorData sector, bool _show = true)
        {
            sector._showed = _show;

            // _showed is always set, but the object is only switched when its active state
            // differs; SectorInput also calls this only when _showed has to change.
            if (sector.gameObject != null && (sector.gameObject.activeSelf != _show)) RenroRix_tool_vars.ActiveObject(sector.gameObject, _show);
        }

        public void RecalculateSector()
        {
            foreach (A_WorldSectorData _SECTOR in SECTOR_LIST)
            {
                // Gives the cell index for an object at a cell centre: x 1250 with size 500 gives
                // (1250 - 250) / 500 = 2; off-centre positions give fractional coordinates.
                _SECTOR.coord = new Vector3((_SECTOR.gameObject.transform.position.x - sectorSize / 2) / sectorSize, 0, (_SECTOR.gameObject.transform.position.z - sectorSize / 2) / sectorSize);
            }
        }

        void LoadSavedData()
        {
            foreach (A_WorldSectorDataSAVE _SAVED_SECTOR in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_SECTORS)
            {
                foreach (A_WorldSectorData _SECTOR in SECTOR_LIST)
                {
                    // Vector3 equality in Unity is approximate, so coordinates only need to agree
                    // closely; saved records that match no sector are left out of DATA_FOR_SAVE
                    // and are dropped when SaveData replaces the saved list.
                    if (_SAVED_SECTOR.SAVE_coord == _SECTOR.coord)
                    {
                        _SECTOR._visited = _SAVED_SECTOR.SAVE_visited;
                        _SECTOR._osvobozen = _SAVED_SECTOR.SAVE_osvobozen;
                        DATA_FOR_SAVE.Add(_SAVED_SECTOR);
                    }
                }
            }

            DataLoadedFromSave = true;
            SaveData();
        }

        public void SaveNewData(A_WorldSectorDataSAVE _newSave)
        {
            // Contains compares references here, so only the same record object is skipped as a
            // duplicate.
            if (!DATA_FOR_SAVE.Contains(_newSave)) DATA_FOR_SAVE.Add(_newSave);

            SaveData();
        }

        void SaveData()
        {
            RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_SECTORS = DATA_FOR_SAVE;
        }
    }
}
