/*
 * Drives a travel map panel that lists zone and outpost entries with helipad markers. CompileMap
 * rewrites every entry's labels, distance and "you are here" markers. It works from fromHelipad
 * (the helipad the map was opened from) and the current world ID, and runs on Awake and on each
 * ShowMap. UI buttons pass "world,helipad" strings to Travel and MouseOver. Travel goes through
 * CanTravel, which either shows a warning or performs an in-zone jump via FastTravelInZone.
 * Helipad IDs are indexes into CORE.HELIPADs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_TravelMap : MonoBehaviour
    {
        [Header("SpecificUI")]
        public List<A_MapZones> ZONES = new List<A_MapZones>();

        [Header("SetUp")]
        public A_GameCore CORE;
        public GameObject CONTAINER;
        public GameObject DEV_DarkBG;

        [Header("Runtime")]
        public GameObject fromHelipad;
        public GameObject curZone;

        private void Awake()
        {
            CompileMap();
        }

        private void Start()
        {
            DEV_DarkBG.SetActive(false);
        }

        // -------------------------------------------------- EVENTS
        public void ShowMap()
        {
            // CompileMap returns true on every path, so the container is shown after each refresh.
            if (CompileMap())
            {
                CONTAINER.SetActive(true);
            }
        }
        public void HideMap(bool _fromPlayerClose)
        {
            // Only a close by the player clears the origin. Other hides keep it for the next
            // ShowMap.
            if (_fromPlayerClose)
            {
                fromHelipad = null;
            }

            CONTAINER.SetActive(false);
        }
        public void Travel(string _data = "1,0")
        {
            // Splits on ',', so "1,2" gives world 1 and helipad 2. int.Parse throws on non-numeric
            // parts, and input without a comma throws when the second part is read.
            string[] _dataSP = _data.Split(","[0]);
            int _WorldID = int.Parse(_dataSP[0]);
            int _HelipadID = int.Parse(_dataSP[1]);
            // CanTravel performs in-zone jumps itself and returns false afterwards, so this return
            // also follows a successful jump.
            if (CanTravel(_WorldID, _HelipadID) == false)
            {
                return;
            }

            CORE.Travel(_WorldID, _HelipadID);
        }
        /// <summary>
        /// Picking the origin helipad again warns "you are here". A different helipad is reached
        /// only when its POI has fuel; otherwise it warns that the helipad is not ready. With no
        /// origin it returns false and shows no warning. WORLD_ID is not read here.
        /// </summary>
        private bool CanTravel(int WORLD_ID, int TargetHelipad)
        {
            if (fromHelipad != null)
            {
                // Example: opened from HELIPADs[0]. Target 2 with FUEL > 0 jumps via
                // FastTravelInZone(2), while target 0 shows Warning_YourAreHere.
                if (GetCurrentHelipadID(fromHelipad) != TargetHelipad)
                {
                    if (ItsTargetPOIHelipadOK(TargetHelipad))
                    {
                        FastTravelInZone(TargetHelipad);
                        return false;
                    }
                    else
                    {
                        CORE.UI.Warning_HelipadIsNotReady();
                        return false;
                    }
                }
                else
                {
                    CORE.UI.Warning_YourAreHere();
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        private bool OLD_CanTravel(int WORLD_ID, int TargetHelipad)
        {
            if (WORLD_ID == CORE.ZONE_SETUP.WORLD_ID)
            {
                if (CORE.HELIPADs.Count == 1)
                {
                    CORE.UI.Warning_YourAreHere();
                    return false;
                }
            }

            if (WORLD_ID == RenroRix_tool_vars.WORLD_ID_MAIN)
            {
                // -------------------------------------------------- TUTORIAL QUESTS
                if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.Tutorial))
                {
                    CORE.UI.Warning_ActionNotAllowed();
                    return false;
                }
                // -------------------------------------------------- TUTORIAL QUESTS
                if (TargetHelipad >= 1)
                {
                    // ---------- Find Object
                    foreach (A_WorldObjectProps _OP in CORE.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_PROPS)
                    {
                        if (
                            _OP.SAVE_WORLD_ID == RenroRix_tool_vars.WORLD_ID_MAIN
                            && _OP.SAVE_itsDropedProps == false
                            && _OP.SAVE_itsBuildingProps == false
                            && _OP.SAVE_done
                            && _OP.SAVE_World_PosID.Trim() == "ID#-4158,21#417#-3987,44"
                            )
                        {
                            return true;
                        }
                    }
                    CORE.UI.Warning_WhisHelipadIsNotReady();
                    return false;
                }
                // Bez dálšího řešení pokud je cíl mimo main
                if (CORE.ZONE_SETUP.WORLD_ID != WORLD_ID)
                {
                    return true;
                }
                // Jinak řeším rychlý přesun po mapě
                if (fromHelipad != null)
                {
                    if (!ActiveHelipad(fromHelipad, TargetHelipad))
                    {
                        FastTravelInZone(TargetHelipad);
                        return false;
                    }
                    else
                    {
                        CORE.UI.Warning_YourAreHere();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the panel of the hovered entry in the given world only. A default entry
        /// (_itsNextHelipad false) shows only for helipad 0; an extra-helipad entry shows only when
        /// the ID equals its _helipadID. Example: "1,2" shows only the entry with WORLD_ID 1,
        /// _itsNextHelipad true and _helipadID 2, and hides every other panel.
        /// </summary>
        public void MouseOver(string _data = "1,0")
        {
            string[] _dataSP = _data.Split(","[0]);
            int _WorldID = int.Parse(_dataSP[0]);
            int _HelipadID = int.Parse(_dataSP[1]);
            foreach (A_MapZones _zone in ZONES)
            {
                // Pokud je tohle zóna co chci
                if (_zone.WORLD_ID == _WorldID)
                {
                    if (_zone._itsNextHelipad == false && _HelipadID == 0)
                    {
                        _zone.PANEL.SetActive(true);
                    }
                    // chci info o HELIPADU, ale ne tom vychozím, tedy udávám pokuď nejsem ve stejné zóně na stejném helipadu
                    else if (_zone._itsNextHelipad == true && _HelipadID == _zone._helipadID)
                    {
                        _zone.PANEL.SetActive(true);
                    }
                    else
                    {
                        _zone.PANEL.SetActive(false);
                    }
                }
                else
                {
                    _zone.PANEL.SetActive(false);
                }
            }
        }

        // -------------------------------------------------- FUNCTIONS

        private bool CompileMap()
        {
            // vždy najdu aktualní zónu na mapě
            curZone = GetCurrentZone();

            // ------------------------------------------ POI
            foreach (A_MapZones _mz in ZONES)
            {
                // nejprve všem vypnu panel
                _mz.PANEL.SetActive(false);

                // je to outpost ?
                if (_mz._itsOutpost)
                {
                    // Outposts use the POI name for both the panel label and the button label.
                    _mz.UI_Name.text = _mz.UI_ButtonName.text = _mz.POI.GetName(false);
                }
                else
                {
                    if (_mz._itsNextHelipad == false) // vychozí
                    {
                        _mz.UI_Name.text = _mz.UI_ButtonName.text = _mz.ZONE.GetName();
                    }

                    if (_mz._itsNextHelipad == true)
                    {
                        // Extra helipads get a 1-based suffix, so _helipadID 1 shows "Name #2".
                        // Their button label is not set here.
                        _mz.UI_Name.text = _mz.ZONE.GetName() + " #" + ((_mz._helipadID ) + 1);
                    }
                }

                // Přidám měření vzdálenosti pro přehled
                if (curZone != null)
                {
                    // Distance uses only X and Y of the local positions, because converting a
                    // Vector3 to a Vector2 drops Z. Without a current zone, the previous Distance
                    // stays.
                    _mz.Distance = Vector2.Distance(curZone.transform.localPosition, _mz._ROOT.transform.localPosition);
                }

                // Shown as twice the distance, rounded up: 12.3 becomes 24.6 and displays "25".
                _mz.UI_Distance.text = Mathf.Ceil(_mz.Distance * 2).ToString("F0");

                // nejprve setup pro vypnuti
                _mz.UI_PlayerIco.gameObject.SetActive(false);
                // Every entry is first reset to the plain dot, then only the matching entries
                // switch to the player icon.
                _mz.UI_OnMap_PlayerIco.SetActive(false);
                _mz.UI_OnMap_Dot.SetActive(true);
                // pokud se aktualní zóna rovná této zóně
                if (_mz._itsOutpost)
                {
                    // An outpost matches when the origin helipad belongs to its POI, whatever the
                    // world ID.
                    if (ActiveHelipadNEW(fromHelipad, _mz.POI))
                    {
                        // UI_Name was reassigned earlier in this pass, so the suffix does not pile
                        // up across refreshes.
                        _mz.UI_Name.text += " (you are here)";
                        _mz.UI_Distance.text = "0";
                        _mz.UI_PlayerIco.gameObject.SetActive(true);
                        _mz.UI_OnMap_PlayerIco.SetActive(true);
                        _mz.UI_OnMap_Dot.SetActive(false);
                    }
                }
                else
                {
                    if (_mz.WORLD_ID == CORE.ZONE_SETUP.WORLD_ID)
                    {
                        // A zone entry matches when it is in the current world and the origin
                        // helipad's index equals its _helipadID.
                        if (ActiveHelipad(fromHelipad, _mz._helipadID))
                        {
                            _mz.UI_Name.text += " (you are here)";
                            _mz.UI_Distance.text = "0";
                            _mz.UI_PlayerIco.gameObject.SetActive(true);
                            _mz.UI_OnMap_PlayerIco.SetActive(true);
                            _mz.UI_OnMap_Dot.SetActive(false);
                        }
                    }
                }


            }

            return true;
        }
        /// <summary>
        /// Returns the first match in ZONES order. An outpost entry yields the origin's exit point
        /// when that exit point appears in CORE.HELIPADs. A zone entry yields its _ROOT when its
        /// WORLD_ID is the current world. Returns null when nothing matches.
        /// </summary>
        public GameObject GetCurrentZone()
        {
            foreach (A_MapZones _mz in ZONES)
            {
                // pokud je outpost
                if (_mz._itsOutpost)
                {
                    foreach (A_Helipads _h in CORE.HELIPADs)
                    {
                        if (_h.helipadExitPoint.gameObject == fromHelipad)
                        {
                            return _h.helipadExitPoint.gameObject;
                        }
                    }
                }
                else
                {
                    if (_mz.WORLD_ID == CORE.ZONE_SETUP.WORLD_ID)
                    {
                        return _mz._ROOT;
                    }
                }
            }

            return null;
        }
        public int GetCurrentHelipadID(GameObject _from)
        {
            int helipadCount = 0;
            foreach (A_Helipads _h in CORE.HELIPADs)
            {
                if (_h.helipadExitPoint.gameObject == _from)
                {
                    return helipadCount;
                }

                helipadCount++;
            }

            // 999 marks "not found", which includes a null origin.
            return 999;
        }
        /// <summary>
        /// A helipad is ready when a ZONES entry has this _helipadID and its POI has a saved record
        /// in the current world with materials and FUEL &gt; 0. The first matching record decides.
        /// Without a record, the search moves on to later entries, and the result is false if none
        /// decides.
        /// </summary>
        public bool ItsTargetPOIHelipadOK(int TargetHelipad)
        {
            foreach (A_MapZones _mz in ZONES)
            {
                if (_mz._helipadID == TargetHelipad)
                {
                    foreach (A_WorldPOIDataForSave _dataPOI in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
                    {
                        if (
                          _dataPOI.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID
                            &&
                          _mz.POI == _dataPOI.POI_DATA
                          )
                        {
                            if (_dataPOI.CUR_MATERIALS != null && _dataPOI.CUR_MATERIALS.FUEL > 0)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True only when _from is the exit point at index _ThID of CORE.HELIPADs. A null origin is
        /// never active.
        /// </summary>
        private bool ActiveHelipad(GameObject _from, int _ThID)
        {
            if(_from == null)
            {
                return false;
            }

            int helipadCount = 0;
            foreach (A_Helipads _h in CORE.HELIPADs)
            {
                if (_h.helipadExitPoint.gameObject == _from)
                {
                    if (_ThID == helipadCount)
                    {
                        return true;
                    }
                }

                helipadCount++;
            }

            return false;
        }
        /// <summary>
        /// True when any helipad in CORE.HELIPADs has _from as its exit point and belongs to the
        /// given POI.
        /// </summary>
        private bool ActiveHelipadNEW(GameObject _from, SO_POIs POI)
        {
            if (_from == null)
            {
                return false;
            }

            foreach (A_Helipads _h in CORE.HELIPADs)
            {
                if ((_h.helipadExitPoint.gameObject == _from) && (_h.POI == POI))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Moves the player to a helipad of the current world behind a fully dark overlay. It hides
        /// the UI, turns canCalculateTraveled off before the move, sends cars to their slots via
        /// SetAllCarsToHisGarageSlots, then fades the overlay out. toHelipad must be a valid index
        /// into CORE.HELIPADs. It always returns true, and CanTravel ignores the result.
        /// </summary>
        private bool FastTravelInZone(int toHelipad)
        {
            CORE.UI.ClickHideUI();

            CORE.PlayerStats.canCalculateTraveled = false;

            // Alpha is set to 1 before the position change, and Hide fades it out afterwards.
            CORE.UI.DarkOverlay._this.alpha = 1;
           
            CORE.GARAGE.SetAllCarsToHisGarageSlots();

            CORE.PLAYER.transform.position = CORE.HELIPADs[toHelipad].helipadExitPoint.position;

            // The flag is handed to this coroutine only after the move. It is started on
            // PlayerStats, so it runs on that component.
            CORE.PlayerStats.StartCoroutine(CORE.PlayerStats.canCalculateTraveledWait(false));

            CORE.UI.DarkOverlay.Hide(1, false, 0);

            return true;
        }

        // -------------------------------------------------- SUB CLASS
        [System.Serializable]
        public class A_MapZones
        {
            public SO_POIs POI;
            public GameObject _ROOT;
            public GameObject PANEL;
            public SO_Faction ZONE;
            public int WORLD_ID;
            /// <summary>
            /// Marks an extra helipad entry within a world, labeled by _helipadID. Entries without
            /// it are the world's default entry.
            /// </summary>
            public bool _itsNextHelipad;
            /// <summary>
            /// Defaults to true, so an entry counts as an outpost unless this is cleared in the
            /// inspector.
            /// </summary>
            public bool _itsOutpost = true;
            public int _helipadID;
            /// <summary>
            /// Filled by CompileMap and displayed doubled and rounded up.
            /// </summary>
            public float Distance;
            [Header("Panel UI")]
            public Text UI_Name;
            public Text UI_Distance;
            public GameObject UI_OnMap_PlayerIco;
            public GameObject UI_OnMap_Dot;

            [Header("Button UI")]
            public Text UI_ButtonName;
            public Image UI_PlayerIco;
        }
    }

    /// <summary>
    /// One helipad of the current world. Its index in CORE.HELIPADs is the helipad ID the map uses,
    /// and POI links it to outpost entries.
    /// </summary>
    [System.Serializable]
    public class A_Helipads
    {
        public Transform helipadExitPoint;
        public A_Garage_EnterExit helipadCarGarage;
        public SO_POIs POI;
    }
}
