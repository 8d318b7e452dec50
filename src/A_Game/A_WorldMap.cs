/*
 * Runs the in-game world map panel. While the map is open, each frame it follows the player or
 * their vehicle, zooms around the cursor and rescales the icons to match the zoom. ActiveWorldMap
 * opens the map: it hides the overlays of visited sectors, centres the map, builds
 * point-of-interest (POI), map and quest icons from the saved data of the current world ID, and
 * fills the resource summary panel. CreateSectorsUI must run before that, because it creates the
 * sector overlays that CompileSectorsUI later hides. A map position is a world position's x and z
 * divided by WorldMapCoef. Icons are deduplicated by map position, so repeat openings only
 * recolour existing icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_WorldMap : MonoBehaviour
    {
        [Header("SetUp")]
        public A_GameCore CORE;
        public A_OutpostAttackEvent ATK_Event;
        public GameObject DEV_DarkBG;
        public RectTransform SECTOR_PREFAB;
        /// <summary>
        /// World units per map unit. GetIconMapPos, GetMainMapAnchorPos and CreateSectorsUI all
        /// divide world x and z by this value, so changing it moves every icon and sector together.
        /// </summary>
        public float WorldMapCoef = 3;
        [Serializable]
        public class A_WorldMapSectorsUI
        {
            /// <summary>
            /// The world sector whose _visited flag CompileSectorsUI checks to decide whether to
            /// hide SectorUI.
            /// </summary>
            public A_WorldSectorData SectorData;
            public RectTransform SectorUI;
        }

        /// <summary>
        /// MinZoom and MaxZoom clamp MAP_CONTAINER's scale in ZoomUpdate, and ZoomStep is the scale
        /// change per wheel tick or button press. All three also feed the icon-scale percentage.
        /// </summary>
        public float MinZoom = 0.1f;
        public float MaxZoom = 2f;
        public float ZoomStep = 0.1f;

        [Header("UI SETUP")]
        public RectTransform MAP_CONTAINER;
        public RectTransform SECTORs_CONTAINER;
        public RectTransform MAP_ICONs_CONTAINER;
        public RectTransform UI_PLAYER_POS;
        public RectTransform UI_PLAYER_CAR_POS;

        // UI
        [Header("Map Icons Prefabs")]
        public RectTransform ICO_Default;
        public RectTransform ICO_Garage;
        public RectTransform ICO_Kostel;
        public RectTransform ICO_Quest;
        public RectTransform ICO_GasStation;
        public RectTransform ICO_Watchtower;
        public RectTransform ICO_Outpost_NotSafe;
        public RectTransform ICO_Outpost_Safe;
        public RectTransform ICO_Cave;
        public RectTransform ICO_MCPO;
        public RectTransform ICO_BuildingArea;
        public RectTransform ICO_Junkyard;
        [Header(" - resources")]
        public RectTransform ICO_FoodSource;
        public RectTransform ICO_WaterSource;
        public RectTransform ICO_EnergySource;
        public RectTransform ICO_FuelSource;
        public RectTransform ICO_MaterialsSource;
        public RectTransform ICO_AmmoSource;
        public RectTransform ICO_MedsSource;
        public RectTransform ICO_BedsSource;

        [Header("Map Icons Special Sprite")]
        public Sprite Outpost_Safe;
        public Sprite Outpost_NotSafe;
        public Sprite MCPO_Done;

        [Header("UI SETUP")]
        //POI RESOURCES
        public Text UI_Resource_Food;
        public Text UI_Resource_Food_next;
        public Text UI_Resource_Water;
        public Text UI_Resource_Water_next;
        public Text UI_Resource_Energy;
        public Text UI_Resource_Energy_next;
        public Text UI_Resource_Fuel;
        public Text UI_Resource_Fuel_next;
        public Text UI_Resource_Materials;
        public Text UI_Resource_Materials_next;
        public Text UI_Resource_Ammo;
        public Text UI_Resource_Ammo_next;
        public Text UI_Resource_Meds;
        public Text UI_Resource_Meds_next;
        public Text UI_Resource_Beds;
        public Text UI_Resource_Beds_next;
        public Text UI_Resource_Rewards;

        [Header(" - Detail info")]
        public GameObject UI_Resource_DetailContainer;
        public Text UI_Resource_Food_Detail;
        public Text UI_Resource_Water_Detail;
        public Text UI_Resource_Energy_Detail;
        public Text UI_Resource_Fuel_Detail;
        public Text UI_Resource_Materials_Detail;
        public Text UI_Resource_Ammo_Detail;
        public Text UI_Resource_Meds_Detail;
        public Text UI_Resource_Beds_Detail;
        /// <summary>
        /// Pending "name + value" detail lines for production and for consumption. Both lists are
        /// cleared at the start of CompilePOIInfo, merged per target Text and name by
        /// UI_CompileDetails_value, and written out by UI_CompileDetailsFinalize.
        /// </summary>
        private List<UI_DetailsValue> dr_cache_details = new List<UI_DetailsValue>();
        private List<UI_DetailsValue> dr_cache_details_consume = new List<UI_DetailsValue>();
        /// <summary>
        /// One detail line waiting to be written: the target Text, the label, and the summed
        /// magnitude of every value merged into it.
        /// </summary>
        public class UI_DetailsValue
        {
            public Text where;
            public string name;
            public int value;
        }
        //WORLD MAP
        public List<A_WorldMapSectorsUI> UI_SECTORs = new List<A_WorldMapSectorsUI>();
        /// <summary>
        /// Every icon whose scale follows the zoom. It also serves as the lookup table that
        /// CompileMapIconsUI searches by POS to recolour icons. Start adds the car icon first, with
        /// only _rect set.
        /// </summary>
        public List<A_ActiveMapIconsData> Active_MAP_Icons_Rect = new List<A_ActiveMapIconsData>();
        /// <summary>
        /// Map positions that already have an icon or a recorded revive point. CompileMapIconsUI
        /// checks this list before creating anything, so reopening the map does not duplicate
        /// icons. Entries are never removed.
        /// </summary>
        private List<Vector2> Active_MAP_Icons = new List<Vector2>();
        /// <summary>
        /// Quest icon transforms. Unlike other icons, these are destroyed and rebuilt on every
        /// CompileMapIconsUI call.
        /// </summary>
        private List<RectTransform> Active_Map_Icons_ForQuest = new List<RectTransform>();

        [Header("Ico Select Info")]
        public GameObject INFO_ICO;
        public GameObject INFO_Container;
        public Text INFO_Title;
        public GameObject INFO_Managment;
        public Text INFO_ManagmentText;

        [Header("Runtime")]
        public bool _anyOutpostDone = false;
        public bool _active = false;
        /// <summary>
        /// Cursor position in MAP_CONTAINER's local space, refreshed on each zoom step and used to
        /// keep the point under the cursor in place.
        /// </summary>
        private Vector2 relativeMousePosition;
        private void Start()
        {
            // The car icon is registered here, once, so that ZoomUpdate scales it along with the
            // POI icons.
            DEV_DarkBG.SetActive(false);
            A_ActiveMapIconsData PLAYER_ICO = new A_ActiveMapIconsData();
            PLAYER_ICO._rect = UI_PLAYER_CAR_POS;
            Active_MAP_Icons_Rect.Add(PLAYER_ICO);
        }

        private void Update()
        {
            // Tracking and zoom run only between ActiveWorldMap and DeActiveWorldMap.
            if (!_active) return;
            PlayerPosition();
            ZoomUpdate();
        }

        /// <summary>
        /// The order matters. The scale is reset to 1 before centring, because GetMainMapAnchorPos
        /// does not take the scale into account. Icons are built after centring, and the info popup
        /// is hidden last so no stale selection stays shown. Always returns true.
        /// </summary>
        public bool ActiveWorldMap()
        {
            _active = true;
            // Sector overlays are only hidden here, never shown again, so visiting a sector
            // permanently clears its overlay.
            CompileSectorsUI();
            MAP_CONTAINER.localScale = RenroRix_tool_vars.Vector3one;
            // Centres on the vehicle the player is driving, falling back to the player's own
            // transform.
            if (CORE.CurVehicle != null) MAP_CONTAINER.anchoredPosition = GetMainMapAnchorPos(CORE.CurVehicle.gameObject.transform);
            else MAP_CONTAINER.anchoredPosition = GetMainMapAnchorPos(CORE.PLAYER.transform);
            CompileMapIconsUI();
            CompilePOIInfo();
            INFO_ICO.SetActive(false);
            return true;
        }
        /// <summary>
        /// Only stops the per-frame updates. Icons, sectors and texts stay in place, so the next
        /// ActiveWorldMap reuses them.
        /// </summary>
        public bool DeActiveWorldMap()
        {
            _active = false;
            return true;
        }

        /// <summary>
        /// Places UI_PLAYER_POS on whoever is moving (the current vehicle or the player) and
        /// UI_PLAYER_CAR_POS on the garage's active car. The car icon is hidden when that car is
        /// the one being driven, when it has no GameObject, or when its saved height is 499 or
        /// more.
        /// </summary>
        private void PlayerPosition()
        {
            if (CORE.CurVehicle != null)
            {
                RenroRix_tool_vars.ActiveObject(UI_PLAYER_POS.gameObject, true);
                UI_PLAYER_POS.anchoredPosition = GetIconMapPos(CORE.CurVehicle.gameObject.transform);
                // The inverse of a rotation about z by the yaw angle gives a z rotation of minus
                // the yaw. For example, a yaw of 90 turns the icon -90 degrees on the map.
                UI_PLAYER_POS.rotation = Quaternion.Inverse(Quaternion.Euler(0, 0, CORE.CurVehicle.gameObject.transform.rotation.eulerAngles.y));
                if (CORE.CurVehicle == CORE.GARAGE._activeSlotCar.VehicleScript) // player in active vehile, hide active vehicle
                {
                    RenroRix_tool_vars.ActiveObject(UI_PLAYER_CAR_POS.gameObject, false);
                }
                else if (CORE.GARAGE._activeSlotCar.VehicleGO != null) // player not in vehicle, but have on
                {
                    // The comparison uses the saved height, not the car's live transform.
                    if (CORE.GARAGE._activeSlotCar.SAVE_CarWorldPos.y < 499) // inactive vehicle-  DEV mode is 999, dont show on map
                    {
                        RenroRix_tool_vars.ActiveObject(UI_PLAYER_CAR_POS.gameObject, true);
                        UI_PLAYER_CAR_POS.anchoredPosition = GetIconMapPos(CORE.GARAGE._activeSlotCar.VehicleGO.transform);
                    }
                    else { RenroRix_tool_vars.ActiveObject(UI_PLAYER_CAR_POS.gameObject, false); }
                }
                else { RenroRix_tool_vars.ActiveObject(UI_PLAYER_CAR_POS.gameObject, false); }
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(UI_PLAYER_POS.gameObject, true);
                UI_PLAYER_POS.anchoredPosition = GetIconMapPos(CORE.PLAYER.transform);
                UI_PLAYER_POS.rotation = Quaternion.Inverse(Quaternion.Euler(0, 0, CORE.PLAYER.transform.rotation.eulerAngles.y));
                if (CORE.GARAGE._activeSlotCar.VehicleGO != null)
                {
                    if (CORE.GARAGE._activeSlotCar.SAVE_CarWorldPos.y < 499) // -DEV mode is 999, dont show on map
                    {
                        RenroRix_tool_vars.ActiveObject(UI_PLAYER_CAR_POS.gameObject, true);
                        UI_PLAYER_CAR_POS.anchoredPosition = GetIconMapPos(CORE.GARAGE._activeSlotCar.VehicleGO.transform);
                    }
                    else { RenroRix_tool_vars.ActiveObject(UI_PLAYER_CAR_POS.gameObject, false); }
                }
                else { RenroRix_tool_vars.ActiveObject(UI_PLAYER_CAR_POS.gameObject, false); }
            }

        }
        /// <summary>
        /// Computes where MAP_CONTAINER must be anchored to bring a world position into view. The
        /// two ternaries negate both axes in every case, because -|p| equals -p for positive p and
        /// |p| equals -p otherwise. For example, with WorldMapCoef 3, world x 300 gives 100, then
        /// -100, and below zero it becomes 400. World x -900 gives 300, which is above 250, so it
        /// becomes 800. World x -600 gives 200 and stays at 200.
        /// </summary>
        private Vector2 GetMainMapAnchorPos(Transform _ico)
        {
            float pos_x = _ico.position.x / WorldMapCoef;
            float pos_y = _ico.position.z / WorldMapCoef;

            // force same main point
            pos_x = pos_x > 0 ? -Mathf.Abs(pos_x) : 0 + Mathf.Abs(pos_x);
            pos_y = pos_y > 0 ? -Mathf.Abs(pos_y) : 0 + Mathf.Abs(pos_y);


            // The y axis always gets the 500 offset. The x axis only gets it outside the 0 to 250
            // range, as shown in the example above.
            pos_y += 500;
            if(pos_x>250) pos_x += 500;
            if(pos_x<0) pos_x += 500;

            return new Vector2(pos_x, pos_y);
        }
        /// <summary>
        /// World x maps to map x and world z maps to map y, after adding _koef. For example, world
        /// (300, any, -600) with coefficient 3 becomes (100, -200).
        /// </summary>
        private Vector2 GetIconMapPos(Transform _ico, float _koef = 0)
        {
            return new Vector2((_koef + _ico.position.x) / WorldMapCoef, (_koef + _ico.position.z) / WorldMapCoef);
        }
        /// <summary>
        /// Same mapping for positions already stored as x and z in a Vector2, such as the saved POS
        /// values.
        /// </summary>
        private Vector2 GetIconMapPos(Vector2 _pos, float _koef = 0)
        {
            return new Vector2((_koef + _pos.x) / WorldMapCoef, (_koef + _pos.y) / WorldMapCoef);
        }

        /// <summary>
        /// Wheel down or the previous-weapon button zooms out by ZoomStep, and wheel up or
        /// next-weapon zooms in. After that, the icon scale is recomputed from the current map
        /// scale, every frame.
        /// </summary>
        private void ZoomUpdate()
        {
            if (vp_Input.GetButtonDown("SetPrevWeapon") || vp_Input.GetAxisRaw("Mouse ScrollWheel") < 0)
            {
                // A null camera makes Unity treat the screen point as belonging to a Screen Space
                // Overlay canvas.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(MAP_CONTAINER, Input.mousePosition, null, out relativeMousePosition);

                var delta = ZoomStep;
                var x = MAP_CONTAINER.localScale.x - delta;
                var y = MAP_CONTAINER.localScale.y - delta;

                MAP_CONTAINER.localScale = new Vector3(Mathf.Max(x, MinZoom), Mathf.Max(y, MinZoom), 1);

                // Shrinking the scale by delta moves the local point p toward the pivot by p times
                // delta, so adding that offset back keeps the content under the cursor roughly
                // still. No shift happens on the step that lands exactly on MinZoom.
                if (Mathf.Max(x, MinZoom) > MinZoom)
                    MAP_CONTAINER.anchoredPosition += relativeMousePosition * delta;
            }
            if (vp_Input.GetButtonDown("SetNextWeapon") || vp_Input.GetAxisRaw("Mouse ScrollWheel") > 0)
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(MAP_CONTAINER, Input.mousePosition, null, out relativeMousePosition);

                var delta = ZoomStep;
                var x = MAP_CONTAINER.localScale.x + delta;
                var y = MAP_CONTAINER.localScale.y + delta;

                MAP_CONTAINER.localScale = new Vector3(Mathf.Min(x, MaxZoom), Mathf.Min(y, MaxZoom), 1);

                // The mirror of the zoom-out step: growing the scale pushes p outward, so the same
                // offset is subtracted. There is no shift once the clamp to MaxZoom takes effect.
                if (Mathf.Min(x, MaxZoom) < MaxZoom)
                    MAP_CONTAINER.anchoredPosition -= relativeMousePosition * delta;
            }

            // Percentage of the zoom range still left before MaxZoom. With 0.1 and 2, a scale of 1
            // gives about 52.6, so the icons are at 0.526. A scale of 0.1 gives 100, so the icons
            // are at 1. A scale of 1.5 gives about 26.3, which is clamped to 0.5.
            float N = MaxZoom - MinZoom;
            float perc = (MaxZoom - MAP_CONTAINER.localScale.y) / (N / 100);
            // At exactly MaxZoom the percentage is 0, and it is replaced by 64, which gives an
            // icon scale of 0.64.
            if (perc <= 0) perc = 64;
            float _icons_scale = 0.01f * perc;
            if (_icons_scale < 0.5f) _icons_scale = 0.5f;
            if (_icons_scale > 1f) _icons_scale = 1f; 
            Vector3 icons_scale = new Vector3(_icons_scale, _icons_scale, 1);
            foreach (A_ActiveMapIconsData icoloop in Active_MAP_Icons_Rect)
            {
                icoloop._rect.localScale = icons_scale;
            }
        }

        /// <summary>
        /// Runs in four passes over the current world only. The first creates icons for explored
        /// POIs that are not yet drawn. The second recolours POI icons by outpost state and
        /// management. The third adds the other saved map icons and the revive points. The fourth
        /// rebuilds the quest icons. Always returns true.
        /// </summary>
        public bool CompileMapIconsUI()
        {
            foreach (var icoloop in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                if (icoloop.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    if (icoloop.EXPLORED)
                    {
                        // Deduplication is by exact map position. A new save entry that lands on
                        // the same map spot as an existing icon gets no icon of its own.
                        if (!Active_MAP_Icons.Contains(GetIconMapPos(icoloop.POS)))
                        {
                            // The done flag only changes the prefab for Outposts, picking the safe
                            // or the unsafe one.
                            RectTransform new_ico = Instantiate(GetCorrectIconPrefab(icoloop.TYPE, icoloop.DONE));
                            new_ico.SetParent(MAP_ICONs_CONTAINER);
                            new_ico.localScale = RenroRix_tool_vars.Vector3one;
                            new_ico.anchoredPosition = GetIconMapPos(icoloop.POS);
                            Active_MAP_Icons.Add(new_ico.anchoredPosition);

                            A_ActiveMapIconsData new_data = new A_ActiveMapIconsData();
                            new_data._rect = new_ico;
                            new_data.TYPE = icoloop.TYPE;
                            new_data.POS = icoloop.POS;
                            new_data.DONE = icoloop.DONE;
                            new_data.ICO = new_ico.GetComponent<Image>();
                            new_data.itsPOi = true;
                            new_data.DATA_POI = icoloop;
                            new_data.UI = new_ico.GetComponentInChildren<A_WorldMapIcon_UI>();
                            new_data.UI.MAP_ICO = new_data;
                            Active_MAP_Icons_Rect.Add(new_data);
                        }
                    }
                }
            }
            // This second pass runs for every POI in the world, explored or not, and reapplies
            // sprites and colours on each opening. It matches icons by their stored world POS.
            foreach (var icoloop in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                if (icoloop.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    // UPDATE MCPO POINT && OUTPOST ICON
                    if (icoloop.TYPE == _worldMapIconType.MCPO_Point && icoloop.DONE == true)
                    {
                        foreach (var iconranderloop in Active_MAP_Icons_Rect)
                        {
                            // The sprite is only swapped when it is not already the target one, so
                            // a repeat opening leaves these icons untouched.
                            if (iconranderloop.POS == icoloop.POS && iconranderloop.ICO.sprite != MCPO_Done)
                            {
                                iconranderloop.ICO.sprite = MCPO_Done;
                            }
                        }
                    }
                    if (icoloop.TYPE == _worldMapIconType.Outpost && icoloop.DONE == true)
                    {
                        // Set from every done Outpost entry, even one without an icon yet.
                        _anyOutpostDone = true;
                        foreach (var iconranderloop in Active_MAP_Icons_Rect)
                        {
                            if (iconranderloop.POS == icoloop.POS && iconranderloop.ICO.sprite != Outpost_Safe)
                            {
                                iconranderloop.ICO.sprite = Outpost_Safe;
                                iconranderloop.ICO.color = RenroRix_tool_vars.GetCore().UI.ColorGreen;
                                // The last matching icon under attack, in loop order, becomes the
                                // attack event's icon. Icons not under attack have their attack
                                // marker hidden.
                                if (icoloop.underAttack) ATK_Event._poiMapIconUI = iconranderloop.UI;
                                // Like the swap above, this only runs when the sprite changes, so
                                // the attack state of an already-safe icon is updated by the
                                // management block below, if at all.
                                if (!icoloop.underAttack) iconranderloop.UI.ATK_Container.SetActive(false);
                            }
                        }

                    }
                    if (icoloop.TYPE == _worldMapIconType.Outpost && icoloop.DONE == false)
                    {
                        foreach (var iconranderloop in Active_MAP_Icons_Rect)
                        {
                            if (iconranderloop.POS == icoloop.POS && iconranderloop.ICO.sprite != Outpost_NotSafe)
                            {
                                iconranderloop.ICO.sprite = Outpost_NotSafe;
                                iconranderloop.ICO.color = RenroRix_tool_vars.GetCore().UI.ColorRed;
                                iconranderloop.UI.ATK_Container.SetActive(false);
                            }
                        }
                    }

                    // CHECK MANAGMENT
                    if (icoloop.POI_DATA != null)
                    {
                        if (icoloop.POI_DATA.haveManagment)
                        {
                            foreach (var iconranderloop in Active_MAP_Icons_Rect)
                            {
                                if (iconranderloop.POS == icoloop.POS)
                                {
                                    iconranderloop.UI.OK.SetActive(false);
                                    iconranderloop.UI.BAD.SetActive(false);
                                    if (icoloop.TYPE != _worldMapIconType.Outpost) iconranderloop.ICO.color = Color.white;
                                    iconranderloop.UI.ATK_Container.SetActive(false);
                                }
                            }
                        }
                    }
                    // When POIManagmentDone reports true, OK or BAD shows whether management is
                    // running. Non-outposts are tinted cyan when it is running and red otherwise.
                    if (RenroRix_tool_vars.GetCore().GAME_ALL_POIS.POIManagmentDone(icoloop) && icoloop.POI_DATA.haveManagment)
                    {
                        foreach (var iconranderloop in Active_MAP_Icons_Rect)
                        {
                            if (iconranderloop.POS == icoloop.POS)
                            {
                                iconranderloop.UI.OK.SetActive(icoloop.Managment_Run);
                                iconranderloop.UI.BAD.SetActive(!icoloop.Managment_Run);
                                if (icoloop.TYPE != _worldMapIconType.Outpost)
                                {
                                    if (icoloop.Managment_Run) iconranderloop.ICO.color = RenroRix_tool_vars.GetCore().UI.ColorCyan;
                                    else iconranderloop.ICO.color = RenroRix_tool_vars.GetCore().UI.ColorRed;
                                }

                                if (icoloop.underAttack) ATK_Event._poiMapIconUI = iconranderloop.UI;
                                if (!icoloop.underAttack) iconranderloop.UI.ATK_Container.SetActive(false);
                            }
                        }
                    }
                }
            }
            foreach (var icoloop in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_MAP_ICONS)
            {
                if (icoloop.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    if (!Active_MAP_Icons.Contains(GetIconMapPos(icoloop.POS)))
                    {
                        // RevivePoint entries get no icon. Their position is still recorded, which
                        // stops the revive point from being added to ENV.REVIVE_POINTS again on
                        // later openings.
                        if (icoloop.TYPE != _worldMapIconType.RevivePoint)
                        {
                            RectTransform new_ico = Instantiate(GetCorrectIconPrefab(icoloop.TYPE, false));
                            new_ico.SetParent(MAP_ICONs_CONTAINER);
                            new_ico.localScale = RenroRix_tool_vars.Vector3one;
                            new_ico.anchoredPosition = GetIconMapPos(icoloop.POS);
                            Active_MAP_Icons.Add(new_ico.anchoredPosition);

                            A_ActiveMapIconsData new_data = new A_ActiveMapIconsData();
                            new_data._rect = new_ico;
                            new_data.TYPE = icoloop.TYPE;
                            new_data.POS = icoloop.POS;
                            new_data.itsOther = true;
                            new_data.DATA_OTHER = icoloop;
                            new_data.UI = new_ico.GetComponentInChildren<A_WorldMapIcon_UI>();
                            new_data.UI.MAP_ICO = new_data;
                            Active_MAP_Icons_Rect.Add(new_data);

                            // A Garage icon also registers its 3D position as a revive point,
                            // once, together with the icon's creation.
                            if (icoloop.TYPE == _worldMapIconType.Garage)
                            {
                                RenroRix_tool_vars.GetCore().ENV.REVIVE_POINTS.Add(icoloop.V3POS);
                            }
                        }
                        else
                        {
                            RenroRix_tool_vars.GetCore().ENV.REVIVE_POINTS.Add(icoloop.V3POS);
                            Active_MAP_Icons.Add(GetIconMapPos(icoloop.POS));
                        }
                    }
                        
                }
            }

            // The rebuild starts by dropping the old quest entries from the scale and lookup list
            // and destroying their GameObjects. It then recreates icons for all active quests that
            // want one, so finished quests disappear.
            Active_MAP_Icons_Rect.RemoveAll(d => d.itsQuest);
            foreach (var item in Active_Map_Icons_ForQuest)
            {
                Destroy(item.gameObject);
            }
            Active_Map_Icons_ForQuest.Clear();
            foreach (var icoloop in RenroRix_tool_vars.GetCore().QUESTS.ACTIVE_QUESTS)
            {
                if (icoloop.Q_OBJECT.HaveMapIcon)
                {
                    RectTransform new_ico = Instantiate(GetCorrectIconPrefab(_worldMapIconType.Quest));
                    new_ico.SetParent(MAP_ICONs_CONTAINER);
                    new_ico.localScale = RenroRix_tool_vars.Vector3one;
                    // The quest's world x and z are converted, leaving out the height.
                    new_ico.anchoredPosition = GetIconMapPos(new Vector2(icoloop.Q_OBJECT.Q_WorldMapIcoPos.x, icoloop.Q_OBJECT.Q_WorldMapIcoPos.z));
                    Active_Map_Icons_ForQuest.Add(new_ico);

                    A_ActiveMapIconsData new_data = new A_ActiveMapIconsData();
                    new_data._rect = new_ico;
                    new_data.TYPE = _worldMapIconType.Quest;
                    // Unlike POI and other icons, a quest stores its map position in POS, not its
                    // world position. The world-position lookups in the second pass therefore do
                    // not match quest icons.
                    new_data.POS = new_ico.anchoredPosition;
                    new_data.itsQuest = true;
                    new_data.DATA_QUEST = icoloop;
                    new_data.UI = new_ico.GetComponentInChildren<A_WorldMapIcon_UI>();
                    new_data.UI.MAP_ICO = new_data;
                    Active_MAP_Icons_Rect.Add(new_data);
                }
            }
            return true;
        }
        /// <summary>
        /// Named types fall back to ICO_Default when their prefab field is unassigned. Both Outpost
        /// branches return, picked by _done. Resource source types return their field as it stands,
        /// with no fallback. Any other type gets ICO_Default.
        /// </summary>
        private RectTransform GetCorrectIconPrefab(_worldMapIconType TYPE, bool _done = false)
        {
            if (TYPE == _worldMapIconType.Garage)
            {
                if (ICO_Garage) return ICO_Garage;
                else return ICO_Default;
            }
            if (TYPE == _worldMapIconType.Kostel)
            {
                if (ICO_Kostel) return ICO_Kostel;
                else return ICO_Default;
            }
            if (TYPE == _worldMapIconType.Quest)
            {
                if (ICO_Quest) return ICO_Quest;
                else return ICO_Default;
            }
            if (TYPE == _worldMapIconType.Cave)
            {
                if (ICO_Cave) return ICO_Cave;
                else return ICO_Default;
            }
            if (TYPE == _worldMapIconType.MCPO_Point)
            {
                if (ICO_MCPO) return ICO_MCPO;
                else return ICO_Default;
            }
            if (TYPE == _worldMapIconType.GasStation)
            {
                if (ICO_GasStation) return ICO_GasStation;
                else return ICO_Default;
            }
            if (TYPE == _worldMapIconType.Watchtower)
            {
                if (ICO_Watchtower) return ICO_Watchtower;
                else return ICO_Default;
            }        
            if (TYPE == _worldMapIconType.BuildingArea)
            {
                if (ICO_BuildingArea) return ICO_BuildingArea;
                else return ICO_Default;
            }
            if (TYPE == _worldMapIconType.Junkyard)
            {
                if (ICO_Junkyard) return ICO_Junkyard;
                else return ICO_Default;
            }
            
            if (TYPE == _worldMapIconType.Outpost)
            {
                if (_done)
                {
                    if (ICO_Outpost_Safe) return ICO_Outpost_Safe;
                    else return ICO_Default;
                }
                if (!_done)
                {
                    if (ICO_Outpost_NotSafe) return ICO_Outpost_NotSafe;
                    else return ICO_Default;
                }
            }

            if (TYPE == _worldMapIconType.FoodSource) return ICO_FoodSource;
            if (TYPE == _worldMapIconType.WaterSource) return ICO_WaterSource;
            if (TYPE == _worldMapIconType.EnergySource) return ICO_EnergySource;
            if (TYPE == _worldMapIconType.FuelSource) return ICO_FuelSource;
            if (TYPE == _worldMapIconType.MaterialsSource) return ICO_MaterialsSource;
            if (TYPE == _worldMapIconType.AmmoSource) return ICO_AmmoSource;
            if (TYPE == _worldMapIconType.MedsSource) return ICO_MedsSource;
            if (TYPE == _worldMapIconType.BedsSource) return ICO_BedsSource;
            return ICO_Default;
        }

        /// <summary>
        /// Hides the overlay of every visited sector. The entries come from CreateSectorsUI, so it
        /// has nothing to do before that has run.
        /// </summary>
        private void CompileSectorsUI()
        {
            foreach (var sectorloop in UI_SECTORs)
            {
                if (sectorloop.SectorData._visited)
                {
                    RenroRix_tool_vars.ActiveObject(sectorloop.SectorUI.gameObject, false);
                }
            }
        }
        /// <summary>
        /// Creates one overlay per sector, centred on the sector's world x and z divided by
        /// WorldMapCoef, with a fixed size. Entries are appended, so calling it twice creates
        /// duplicate overlays. Always returns true.
        /// </summary>
        public bool CreateSectorsUI(List<A_WorldSectorData> SECTOR_LIST)
        {
            float _koef = 166.66667f; // area 2000x2000 / sector_list 12 = 166.666 

            foreach (var sectorloop in SECTOR_LIST)
            {
                RectTransform new_sector = Instantiate(SECTOR_PREFAB);
                new_sector.SetParent(SECTORs_CONTAINER);
                new_sector.localScale = RenroRix_tool_vars.Vector3one;
                new_sector.anchoredPosition = new Vector2(sectorloop.gameObject.transform.position.x / WorldMapCoef, sectorloop.gameObject.transform.position.z / WorldMapCoef);
                new_sector.sizeDelta = new Vector2(_koef, _koef);
                A_WorldMapSectorsUI new_data = new A_WorldMapSectorsUI();
                new_data.SectorData = sectorloop;
                new_data.SectorUI = new_sector;
                UI_SECTORs.Add(new_data);
            }

            return true;
        }

        private void CompilePOIInfo()
        {
            UI_Resource_DetailContainer.SetActive(false);

            // Three totals are built. DAILY_Produce and DAILY_Consume start from ResetMaterials.
            // PLAYER starts from the cached player materials, and the output of every managed POI
            // is then added to it. CheckMaterial uses PLAYER to decide whether rewards are listed.
            A_PlayerOutpostMaterials PLAYER = new A_PlayerOutpostMaterials();
            A_PlayerOutpostMaterials DAILY_Produce = new A_PlayerOutpostMaterials();
            A_PlayerOutpostMaterials DAILY_Consume = new A_PlayerOutpostMaterials();
            RenroRix_tool_vars.GetCore().GAME_ALL_POIS.ResetMaterials(DAILY_Produce);
            RenroRix_tool_vars.GetCore().GAME_ALL_POIS.ResetMaterials(DAILY_Consume);
            PLAYER = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.CreateCachePlayerMaterial(PLAYER);

            // details
            UI_Resource_Food_Detail.text = "";
            UI_Resource_Water_Detail.text = "";
            UI_Resource_Energy_Detail.text = "";
            UI_Resource_Fuel_Detail.text = "";
            UI_Resource_Materials_Detail.text = "";
            UI_Resource_Ammo_Detail.text = "";
            UI_Resource_Meds_Detail.text = "";
            UI_Resource_Beds_Detail.text = "";
            dr_cache_details.Clear();
            dr_cache_details_consume.Clear();
            foreach (var loop in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {              
                if (loop.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    // Only POIs in the current world whose management is done and enabled count
                    // towards the daily figures and detail lines.
                    if (RenroRix_tool_vars.GetCore().GAME_ALL_POIS.POIManagmentDone(loop) && loop.POI_DATA.haveManagment)
                    {
                        DAILY_Produce = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.UpdateMaterial(DAILY_Produce, loop.POI_DATA, false, true);
                        DAILY_Consume = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.UpdateMaterial(DAILY_Consume, loop.POI_DATA, true, false);
                        PLAYER = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.UpdateMaterial(PLAYER, loop.POI_DATA, false, false);
                        // Called once per resource. Zero values are skipped, so a POI only appears
                        // under resources it actually affects.
                        UI_CompileDetails(loop, loop.POI_DATA.FOOD, UI_Resource_Food_Detail);
                        UI_CompileDetails(loop, loop.POI_DATA.WATER, UI_Resource_Water_Detail);
                        UI_CompileDetails(loop, loop.POI_DATA.ENERGY, UI_Resource_Energy_Detail);
                        UI_CompileDetails(loop, loop.POI_DATA.FUEL, UI_Resource_Fuel_Detail);
                        UI_CompileDetails(loop, loop.POI_DATA.MATERIALS, UI_Resource_Materials_Detail);
                        UI_CompileDetails(loop, loop.POI_DATA.AMMO, UI_Resource_Ammo_Detail);
                        UI_CompileDetails(loop, loop.POI_DATA.MEDS, UI_Resource_Meds_Detail);
                        UI_CompileDetails(loop, loop.POI_DATA.BEDS, UI_Resource_Beds_Detail);
                    }                  
                }
            }
            bool bCanExpoOutposts = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.CheckMaterial(PLAYER);
            
            // Totals
            UI_Resource_Food.text = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.FOOD.ToString();
            UI_Resource_Food_next.text = UI_POI_DailyResult(DAILY_Consume.FOOD, DAILY_Produce.FOOD);
            UI_Resource_Water.text = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.WATER.ToString();
            UI_Resource_Water_next.text = UI_POI_DailyResult(DAILY_Consume.WATER, DAILY_Produce.WATER);
            UI_Resource_Energy.text = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.ENERGY.ToString(); 
            UI_Resource_Energy_next.text = UI_POI_DailyResult(DAILY_Consume.ENERGY, DAILY_Produce.ENERGY);
            UI_Resource_Fuel.text = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.FUEL.ToString();
            UI_Resource_Fuel_next.text = UI_POI_DailyResult(DAILY_Consume.FUEL, DAILY_Produce.FUEL);
            UI_Resource_Materials.text = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.MATERIALS.ToString();
            UI_Resource_Materials_next.text = UI_POI_DailyResult(DAILY_Consume.MATERIALS, DAILY_Produce.MATERIALS);
            UI_Resource_Ammo.text = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.AMMO.ToString();
            UI_Resource_Ammo_next.text = UI_POI_DailyResult(DAILY_Consume.AMMO, DAILY_Produce.AMMO);
            UI_Resource_Meds.text = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.MEDS.ToString();
            UI_Resource_Meds_next.text = UI_POI_DailyResult(DAILY_Consume.MEDS, DAILY_Produce.MEDS);
            UI_Resource_Beds.text = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.BEDS.ToString();
            UI_Resource_Beds_next.text = UI_POI_DailyResult(DAILY_Consume.BEDS, DAILY_Produce.BEDS);

            // Reward
            if (bCanExpoOutposts)
            {
                // The text is cleared first, then one "units x name" entry is appended for each
                // compiled daily reward. When CheckMaterial fails, a fixed message is shown
                // instead.
                UI_Resource_Rewards.text = "";
                foreach (var rewardloop in RenroRix_tool_vars.GetCore().GAME_ALL_POIS.POICompileDailyRewards())
                {
                    UI_Resource_Rewards.text += rewardloop._units + " x " + rewardloop._item._systemName + " ";
                }
            } else
            {
                UI_Resource_Rewards.text = "None - Outposts not have all income...";
            }
            

            // Must run after every UI_CompileDetails call, because it writes out the merged lists
            // built by those calls.
            UI_CompileDetailsFinalize();
        }
        /// <summary>
        /// Returns the first argument minus the second. As called above, that is DAILY_Consume's
        /// value minus DAILY_Produce's value. Negative results are red. Zero or more is green with
        /// a leading plus, for example "+5/Day".
        /// </summary>
        private string UI_POI_DailyResult(int produce, int consume)
        {
            int result = produce - consume;
            if (result < 0)
            {
                return "<color=#" +RenroRix_tool_vars.StringColorRED+ ">"+ result + "/Day</color>";
            } else
            {
                return "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">+" + result + "/Day</color>";
            }
        }
        private void UI_CompileDetails(A_WorldPOIDataForSave _data, int _value, Text _where)
        {
            // The Outpost flag sends every outpost's value into one shared "Outposts" line instead
            // of one line per outpost.
            if (_value == 0) return;
            UI_CompileDetails_value(_data, _value, _where, (_data.POI_DATA.WORLD_MAP_ICO_TYPE == _worldMapIconType.Outpost));
        }
        /// <summary>
        /// For each Text, all the green production lines are appended before the red consumption
        /// lines, each one on its own line.
        /// </summary>
        private void UI_CompileDetailsFinalize()
        {
            foreach (var loop in dr_cache_details)
            {
                loop.where.text += "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + loop.name + " + "+ loop.value + "</color>" + "\n";
            }
            foreach (var loop in dr_cache_details_consume)
            {
                loop.where.text += "<color=#" + RenroRix_tool_vars.StringColorRED + ">" + loop.name + " - " + loop.value + "</color>" + "\n";
            }
        }
        /// <summary>
        /// Merges a value into the production list when positive, or the consumption list when
        /// negative, keyed on the target Text and the label. For example, outposts with FOOD -3 and
        /// -2 produce a single red line "Outposts - 5" in the food detail. Always returns true.
        /// </summary>
        private bool UI_CompileDetails_value(A_WorldPOIDataForSave _data, int _value, Text _where, bool outpost)
        {
            string string_name = "";
            // The POI's own name is used when POI_DATA is present. Otherwise the name is looked up
            // by ID and type.
            if (_data.POI_DATA != null) string_name = _data.POI_DATA.GetName(true);
            else string_name = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.GetName(_data.ID, _data.TYPE);
            if (outpost) string_name = "Outposts";

            List<UI_DetailsValue> list = dr_cache_details;
            if (_value < 0) list = dr_cache_details_consume;
            foreach (var loop in list)
            {
                if (_where == loop.where && loop.name == string_name)
                {
                    // The list already shows the sign through its colour and the +/- symbol, so
                    // only magnitudes are summed.
                    loop.value += Mathf.Abs(_value);
                    return true;
                }
            }
            UI_DetailsValue build = new UI_DetailsValue();
            build.where = _where;
            build.name = string_name;
            build.value = Mathf.Abs(_value);
            list.Add(build);
            return true;
        }
    }
}
