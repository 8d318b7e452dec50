/*
 * Keeps the runtime registry of saveable world objects in WORLD_PROPS, along with lists of revive
 * points, AI waypoints, vehicles, animals, corpses and events. Props are keyed by a
 * position-derived string ID. Loading matches a saved record by that ID and merges its data into
 * the live item, and spawning registers a new record; deleting removes it. Every registry method
 * returns true at once, leaving WORLD_PROPS untouched, when the zone is a long trip or a dev zone.
 * Nearest-point helpers rank candidates by squared distance and take the first.
 */
using MalbersAnimations.Controller;
using SOEvent;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using uConstruct.Core.Saving;
namespace A_Game
{
    public class A_WorldEnvironment : MonoBehaviour
    {
        public A_GameCore CORE;
        public A_WorldSectorsOrganize SECTORS;
        public List<A_WorldObjectProps> WORLD_PROPS = new List<A_WorldObjectProps>();
        public List<Vector3> REVIVE_POINTS = new();
        public List<MWayPoint> WAYPOINTS_AI = new();
        public List<Transform> WAYPOINTS_CAR_AI = new();
        public List<A_VehicleAI> ENEMY_CAR_AI = new();
        public List<A_AI_Base> ANIMAL_AI = new();
        public List<GameObject> CORPSES = new();
        public List<GameObject> FREE_CARS = new();
        public List<A_WorldSectorPOIEventsSpawn> POI_EVENTS_ACTIVE = new();
        public List<BuildingGroupSaveData> BGSD = new();
        public SO_Item_Data[] SO_DATA;

        public bool BGSD_LOADING;
        public bool startBGSD;
        public bool placingBGSDtrigger;
        public int curBGSDint;
        public BuildingGroupSaveData curBGSD;

        void Awake()
        {
            // Loads every SO_Item_Data asset under Resources path "ItemData/Items/", so
            // GetCorrectSODATA can look items up by ID from the first frame.
            SO_DATA = Resources.LoadAll<SO_Item_Data>("ItemData/Items/");
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        /// <summary>
        /// Loads every building of a saved group in order; only the instance created at index 0
        /// receives RunInitialBuildingAction.
        /// </summary>
        void ReloadBSGD(BuildingGroupSaveData _bgsd)
        {
            for (int i = 0; i < _bgsd.buildingsData.Count; i++)
            {
                var buildingData = _bgsd.buildingsData[i];
                var _instance = _bgsd.LoadSpecificData(buildingData);
                if (i == 0)
                {
                    _bgsd.RunInitialBuildingAction(_instance);
                }
            }
        }

        /// <summary>
        /// Places a single building of the group and records its index in curBGSDint; as in
        /// ReloadBSGD, the initial building action runs only for index 0.
        /// </summary>
        void ReloadBSGD_placeBuilding(BuildingGroupSaveData _bgsd, int i)
        {
            curBGSDint = i;
            var buildingData = _bgsd.buildingsData[i];
            var _instance = _bgsd.LoadSpecificData(buildingData);
            if (i == 0)
            {
                _bgsd.RunInitialBuildingAction(_instance);
            }
        }

        /// <summary>
        /// Waits on the shared RenroRix_tool_vars.WAIT_0_01_SEC yield before placing building i.
        /// </summary>
        IEnumerator ReloadBSGD_placeBuildingWait(BuildingGroupSaveData _bgsd, int i)
        {
            yield return RenroRix_tool_vars.WAIT_0_01_SEC;
            ReloadBSGD_placeBuilding(_bgsd, i);
        }

        /// <summary>
        /// Linear search by ID that falls back to the first loaded item when nothing matches, so
        /// SO_DATA must hold at least one entry or the fallback read throws.
        /// </summary>
        public SO_Item_Data GetCorrectSODATA(string ID)
        {
            SO_Item_Data returnData = SO_DATA[0];
            for (int i = 0; i < SO_DATA.Length; i++)
            {
                SO_Item_Data data = SO_DATA[i];
                if(data.ID == ID)
                {
                    returnData = data;
                    break;
                }
            }
            return returnData;
        }

        /// <summary>
        /// Builds the key used to match saved props. Normal props join the raw x, y and z with "#",
        /// e.g. "ID#1.5#0#3". Raft props prefix the building's prefabID and round each axis to two
        /// decimals, e.g. "...ID#1.50#0.00#3.00".
        /// </summary>
        public string CreateWorld_PosID(GameObject _obj, bool _raftProps = false, A_SaveBuildingWorldProps _data = null)
        {
            string id;
            if (!_raftProps)
            {
                id = "ID#" + _obj.transform.position.x + "#" + _obj.transform.position.y + "#" + _obj.transform.position.z;
            }
            else
            {
                id = _data._currentBuilding.prefabID + "ID#" + _obj.transform.position.x.ToString("F2") + "#" + _obj.transform.position.y.ToString("F2") + "#" + _obj.transform.position.z.ToString("F2");
            }
            return id;
        }

        /// <summary>
        /// Returns true without registering anything when a saved record already has this
        /// World_PosID; otherwise registers a new record for the current world.
        /// </summary>
        public bool LoadWorldPropsWO(A_SaveWorldProps _data)
        {
            //VERS 2
            if (CORE.ZONE_SETUP.itsLongTrip) return true;
            if (CORE.ZONE_SETUP.itsDevZone) return true;

            bool alreadyExists = false;
            foreach (A_WorldObjectProps wp in WORLD_PROPS)
            {
                if (wp.SAVE_World_PosID == _data.World_PosID)
                {
                    alreadyExists = true;
                    // Links the live object to the existing saved record so later saves update
                    // that record.
                    _data._propsData = wp;
                    bool editData = true;
                    if(_data._item.ITEM_DATA._itemFamily == _item_Family.PurifierMain)
                    {
                        editData = false; //maguba ang mga data
                    }
                    if (editData)
                    {
                        // The check is by reference: when the record still holds a separate list,
                        // each saved entry is rebuilt and appended to the live item's DATA, then
                        // the record adopts the live list, so a repeat call skips the merge.
                        if (wp.SAVE_data != _data._item.DATA)
                        foreach (A_ItemData d in wp.SAVE_data) //ek-ek gibugalan ang mga data
                        {
                            _data._item.DATA.Add(d.CreateDataFromSave(CORE, d, true));
                        }
                        wp.SAVE_data = _data._item.DATA;
                        // A random storage box loaded from a save is flagged as already opened.
                        if(_data._item.ITEM_DATA._itemSubFamily == _item_subFamily.storageBox && _data._item.ITEM_DATA._itemSpecialFamily == _item_subFamily.random) //ek-ek gibugalan ang mga data
                        {
                            _data._item._randomStorageDataOpened = true;
                        }
                    }
                    _data.CompileSavedData();
                    break;
                }
            }
            if (alreadyExists)
            {
                return true; //ayaw na e create kun naa na siya sa list
            }
            else
            {
                return CreateNewWorldPropsWO(CORE.ZONE_SETUP.WORLD_ID, _data); //wala sa list, boy!
            }
        }

        /// <summary>
        /// Recreates a dropped item from its save record: instantiates the prefab found by SAVE_ID
        /// under CORE.WorldObjectHandler and moves it to the saved position.
        /// </summary>
        public bool CreateNewWorldDropedPropsWOPrefabObjectFromSave(A_WorldObjectProps _wp)
        {
            //VERS 2
            if (CORE.ZONE_SETUP.itsLongTrip) return true;
            if (CORE.ZONE_SETUP.itsDevZone) return true;

            var newItemOBJ = Instantiate(GetCorrectSODATA(_wp.SAVE_ID).Prefab, CORE.WorldObjectHandler, true);

            newItemOBJ.transform.position = _wp.SAVE_pos;
            // Items saved in another world stay spawned but inactive.
            if (_wp.SAVE_WORLD_ID != CORE.ZONE_SETUP.WORLD_ID)
            {
                newItemOBJ.SetActive(false);
            }
            // Passes _addToList false, so WORLD_PROPS gets no new entry, and _loadData true, so
            // _loaded is not preset.
            return CreateNewWorldDropedPropsWO(_wp.SAVE_WORLD_ID, newItemOBJ.GetComponent<vp_Interactable>(), false, true);
        }

        /// <summary>
        /// _interactable must not be null, since its _root is read first. An existing
        /// A_SaveWorldProps on the root is reused; otherwise one is added and filled from the
        /// interactable.
        /// </summary>
        public bool CreateNewWorldDropedPropsWO(int WORLD_ID = 0, vp_Interactable _interactable = null, bool _addToList = true, bool _loadData = true)
        {
            //VERS 2
            if (CORE.ZONE_SETUP.itsLongTrip) return true;
            if (CORE.ZONE_SETUP.itsDevZone) return true;

            A_SaveWorldProps saveWorldProps = _interactable._root.GetComponent<A_SaveWorldProps>();
            if (saveWorldProps == null)
            {
                saveWorldProps = _interactable._root.AddComponent<A_SaveWorldProps>();
                saveWorldProps.CORE = CORE;
                saveWorldProps._item = _interactable.ITEM;
                saveWorldProps._interactable = _interactable;
                saveWorldProps._pos = saveWorldProps.gameObject.transform.position;
                // Paused until CreateNewWorldPropsWO links the record and clears the flag.
                saveWorldProps._paused = true;
                if (!_loadData)
                {
                    // With _loadData false the component is marked as already loaded.
                    saveWorldProps._loaded = true;
                }
            }
            return CreateNewWorldPropsWO(WORLD_ID, saveWorldProps, true, _addToList);
        }

        public bool DeleteWorldDropedPropsWO(vp_Interactable _interactable)
        {
            //VERS 2
            if (CORE.ZONE_SETUP.itsLongTrip) return true;
            if (CORE.ZONE_SETUP.itsDevZone) return true;

            A_SaveWorldProps saveWorldProps = _interactable._root.GetComponent<A_SaveWorldProps>();
            if (saveWorldProps == null)
            {
                return true;
            }
            else
            {
                return DeleteWorldPropsWO(saveWorldProps);
            }
        }

        /// <summary>
        /// A WORLD_ID of 0 stands for the current zone's WORLD_ID. The new record shares the item's
        /// DATA list by reference, so later changes to the item's data show in the record.
        /// </summary>
        public bool CreateNewWorldPropsWO(int WORLD_ID, A_SaveWorldProps _data, bool _itsDropedProps = false, bool _addToList = true)
        {
            //VERS 2
            if (CORE.ZONE_SETUP.itsLongTrip) return true;
            if (CORE.ZONE_SETUP.itsDevZone) return true;

            A_WorldObjectProps newWorldProps = new A_WorldObjectProps();
            newWorldProps.SAVE_WORLD_ID = WORLD_ID==0? CORE.ZONE_SETUP.WORLD_ID : WORLD_ID;
            newWorldProps.SAVE_itsBuildingProps = false;
            newWorldProps.SAVE_itsDropedProps = _itsDropedProps;
            if (_itsDropedProps)
            {
                // Only dropped props store the item ID, which
                // CreateNewWorldDropedPropsWOPrefabObjectFromSave later uses to pick the prefab.
                newWorldProps.SAVE_ID = _data._item.ITEM_DATA.ID;
            }
            newWorldProps.SAVE_World_PosID = _data.World_PosID;
            newWorldProps._root = _data._interactable._root;
            newWorldProps.SAVE_data = _data._item.DATA;
            if (_addToList)
            {
                WORLD_PROPS.Add(newWorldProps);
            }
            // Assigned even when _addToList is false, so the object always ends up linked to a
            // record.
            _data._propsData = newWorldProps;
            _data._paused = false;
            return true;
        }

        /// <summary>
        /// Null input counts as success. Records are matched by _root object reference, not by
        /// position ID.
        /// </summary>
        public bool DeleteWorldPropsWO(A_SaveWorldProps _data)
        {
            //VERS 2
            if (CORE.ZONE_SETUP.itsLongTrip) return true;
            if (CORE.ZONE_SETUP.itsDevZone) return true;

            if(_data == null)
            {
                return true;
            }

            foreach (A_WorldObjectProps wp in WORLD_PROPS)
            {
                if(wp._root == _data._interactable._root)
                {
                    // Removing inside foreach is only valid because the loop breaks at once;
                    // continuing would make the enumerator throw.
                    WORLD_PROPS.Remove(wp);
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Computes the building's position ID, then either links to an existing record or adds a
        /// new one; _meSavedata always points at whichever record is kept.
        /// </summary>
        public bool SaveBuildingPropsWO(A_SaveBuildingWorldProps _data)
        {
            //VERS 2
            if (CORE.ZONE_SETUP.itsLongTrip) return true;
            if (CORE.ZONE_SETUP.itsDevZone) return true;

            _data.CORE = CORE;
            _data.World_PosID = CreateWorld_PosID(_data.gameObject, _data._itsRaftProps, _data);

            A_WorldObjectProps newBuildingProps = new A_WorldObjectProps();
            newBuildingProps.SAVE_WORLD_ID = CORE.ZONE_SETUP.WORLD_ID;
            newBuildingProps.SAVE_itsBuildingProps = true;
            newBuildingProps.SAVE_World_PosID = _data.World_PosID;
            newBuildingProps.SAVE_ID = _data.ID.ToString();

            newBuildingProps.SAVE_pos = _data._pos;
            newBuildingProps.SAVE_rot = _data._rot;

            newBuildingProps._root = _data.gameObject;
            newBuildingProps.SAVE_data = _data._item.DATA;
            newBuildingProps.SAVE_itsRaftProps = _data._itsRaftProps;

            bool alreadyExists = false;
            foreach (A_WorldObjectProps wp in WORLD_PROPS)
            {
                // A match needs both the same position ID and the same raft flag, so a raft prop
                // and a normal prop at the same spot stay separate.
                if (wp.SAVE_World_PosID == newBuildingProps.SAVE_World_PosID && wp.SAVE_itsRaftProps == newBuildingProps.SAVE_itsRaftProps)
                {
                    alreadyExists = true;
                    bool editData = true;
                    // PurifierMain items keep their own data and skip the merge.
                    if (_data._item.ITEM_DATA._itemFamily == _item_Family.PurifierMain)
                    {
                        editData = false; //maguba ang mga data
                    }
                    if (editData)
                    {
                        // Same by-reference merge as in LoadWorldPropsWO: saved entries are
                        // appended to the live item's DATA, then the record adopts that list.
                        if (wp.SAVE_data != _data._item.DATA)
                        foreach (A_ItemData d in wp.SAVE_data) //ek-ek gibugalan ang mga data
                        {
                            _data._item.DATA.Add(d.CreateDataFromSave(CORE, d, true));
                        }
                        wp.SAVE_data = _data._item.DATA;
                    }
                    _data._meSavedata = wp;
                    break;
                }
            }
            // The prepared newBuildingProps is used only when no match was found; otherwise it is
            // discarded.
            if (!alreadyExists)
            {
                _data._meSavedata = newBuildingProps;
                WORLD_PROPS.Add(newBuildingProps);
            }
            return true;
        }

        /// <summary>
        /// Uses the same position-ID and raft-flag match as SaveBuildingPropsWO, and removes at
        /// most one record.
        /// </summary>
        public bool DeleteBuildingPropsWO(A_SaveBuildingWorldProps _data)
        {
            //VERS 2
            if (CORE.ZONE_SETUP.itsLongTrip) return true;
            if (CORE.ZONE_SETUP.itsDevZone) return true;

            foreach (A_WorldObjectProps wp in WORLD_PROPS)
            {
                if (wp.SAVE_World_PosID == _data.World_PosID && wp.SAVE_itsRaftProps == _data._itsRaftProps)
                {
                    WORLD_PROPS.Remove(wp);
                    break;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the revive point nearest the player; with none registered it falls back to the
        /// start position for the current world ID.
        /// </summary>
        public Vector3 FindPosibleRevivePoint()
        {
            if (REVIVE_POINTS.Count > 0)
            {
                return REVIVE_POINTS.OrderBy(p => (p - CORE.PLAYER.transform.position).sqrMagnitude).FirstOrDefault();
            }
            else
            {
                return CORE.GAME_SETUP.GetCorrectStartPlayerPos(CORE.ZONE_SETUP.WORLD_ID);
            }
        }

        /// <summary>
        /// Reads the waypoint list through RenroRix_tool_vars.GetCore().ENV, not this instance's
        /// field. Returns the waypoint nearest the AI, or null when the list is empty.
        /// </summary>
        public Transform AutoSearchNextWaypoint(GameObject _fromAI)
        {
            if(RenroRix_tool_vars.GetCore().ENV.WAYPOINTS_AI.Count > 0)
            {
                return RenroRix_tool_vars.GetCore().ENV.WAYPOINTS_AI.OrderBy(t => (t.transform.position - _fromAI.transform.position).sqrMagnitude).FirstOrDefault().transform;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Candidates are waypoints other than fromWP that have no next targets yet. The one
        /// nearest the AI is appended to fromWP.NextTargets; with no candidates nothing is added.
        /// </summary>
        public void AutoSetNextWaypoint(GameObject _fromAI, MWayPoint fromWP)
        {
            if (RenroRix_tool_vars.GetCore().ENV.WAYPOINTS_AI.Count > 0)
            {
                List<MWayPoint> cache = new();
                foreach (MWayPoint wp in RenroRix_tool_vars.GetCore().ENV.WAYPOINTS_AI)
                {
                    if(wp != fromWP && wp.NextTargets.Count <= 0)
                    {
                        cache.Add(wp);
                    }
                }
                if (cache.Count > 0)
                fromWP.NextTargets.Add(cache.OrderBy(t => (t.transform.position - _fromAI.transform.position).sqrMagnitude).FirstOrDefault().transform);
                cache.Clear();
            }
        }

        /// <summary>
        /// _cache is a caller-supplied buffer that is cleared and refilled. With nothing passed,
        /// the nearest of all car waypoints wins; otherwise the nearest not yet passed wins, or
        /// null once every waypoint has been passed.
        /// </summary>
        public Transform GetNearCarWaypoint(Transform _car, List<Transform> _passed, List<Transform> _cache)
        {
            Transform toReturn = null;
            if(_passed.Count < 1)
            {
                toReturn = WAYPOINTS_CAR_AI.OrderBy(t => (t.position - _car.position).sqrMagnitude).FirstOrDefault();
            }
            else
            {
                _cache.Clear();
                foreach (Transform ct in WAYPOINTS_CAR_AI)
                {
                    if (!_passed.Contains(ct))
                    {
                        _cache.Add(ct);
                    }
                }
                toReturn = _cache.OrderBy(t => (t.position - _car.position).sqrMagnitude).FirstOrDefault();
            }

            return toReturn;
        }

        /// <summary>
        /// Same choice as GetNearCarWaypoint but returned as an index into WAYPOINTS_CAR_AI.
        /// </summary>
        public int GetNearCarWaypointIndex(Transform _car, List<Transform> _passed, List<Transform> _cache)
        {
            Transform toReturn = null;
            if(_passed.Count < 1)
            {
                toReturn = WAYPOINTS_CAR_AI.OrderBy(t => (t.position - _car.position).sqrMagnitude).FirstOrDefault();
            }
            else
            {
                _cache.Clear();
                foreach (Transform ct in WAYPOINTS_CAR_AI)
                {
                    if (!_passed.Contains(ct))
                    {
                        _cache.Add(ct);
                    }
                }
                toReturn = _cache.OrderBy(t => (t.position - _car.position).sqrMagnitude).FirstOrDefault();
            }

            // IndexOf(null) yields -1, so -1 means no waypoint remains.
            return WAYPOINTS_CAR_AI.IndexOf(toReturn);
        }
    }
}
