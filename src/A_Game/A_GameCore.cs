/*
 * Serves as the scene's hub: Awake registers it with RenroRix_tool_vars.SetCore, and it holds
 * references to the player, cameras, current vehicle, terrain, water, UI and setup assets. Every
 * frame, Update applies UI hiding, switches Aura volumetric lighting against the plain light, and
 * blends the day/night reflection cubemap. LateUpdate then moves the interact object, weather and
 * vehicle cameras onto the player or vehicle, places the water, finds the terrain chunk under the
 * player and passes it to the vehicle's wheels. LongTrip and Travel lock player actions, show a
 * loading screen and start TravelWait, which saves and then loads the target scene, or undoes the
 * lock and screen if any save step fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Aura2API;
using FlatKit;
using UnityEngine.Rendering.PostProcessing;

namespace A_Game
{
    public class A_GameCore : MonoBehaviour
    {
        /// <summary>
        /// Only SetAdmin flips this flag and only GetAdmin reads it.
        /// </summary>
        private bool ADMIN = false;
        public bool GameREADY = false;
        public bool SCENARIO_ZONE = false;
        public int SCENARIO_QUEST = 0;
     
        [HeaderAttribute("A Core")]
        public A_Core.A_Core_GameBaseLogic A_CORE;

        [Header("Runtime")]
        public bool itsDay = true;
        public List<A_Helipads> HELIPADs = new List<A_Helipads>();

        [Header("SetUp")]
        public GameObject PLAYER;
        public Transform PLAYER_START_GO_collider;
        public Camera PLAYER_CAMERA;
        public Camera PLAYER_CAMERA_UnderwaterInteriors;
        public Camera RCC_CAMERA;
        public A_PlayerStats PlayerStats;
        public A_PlayerInteract PLAYER_INTERACT;
        public A_PlayerController PlayerController;
        public A_BuildingSystem BUILDING_SYSTEM;
        public A_WorldEnvironment ENV;
        public A_UI_Interact UI_INTERACT;
        public A_UI_Stats UI_STATS;
        public A_UI UI;
        public A_SceneTriggerActivate SCENE_ZONE_TRIGGER;
        public A_CORE_CutScene CUT_SCENE;


        public SO_GameSetup GAME_SETUP;
        public SO_ZoneSetting ZONE_SETUP;
        public SO_Blueprints GAME_CRAFT_LIST;
        public SO_BuildingCategories GAME_BUILDING_CATEGORIES;

        public SO_AllFactions GAME_FACTIONS_LIST;
        public SO_AllCollectibles GAME_COLLECTIBLES_LIST;
        public SO_AllPerks GAME_PERKS_LIST;
        public SO_AllPOIs GAME_ALL_POIS;

        /// <summary>
        /// Passed to RenroRix_tool_vars.SetSeed in Awake; the returned noise object is stored in
        /// _seed.
        /// </summary>
        public int _seedN = 0;
        public RenroRix_PerlinNoise _seed;

        /// <summary>
        /// The Y height that WaterUpdate forces on WATER_ObjectsHandler in each LateUpdate; X and Z
        /// are reset to 0 at the same time.
        /// </summary>
        public float WeatherWaterLvModifier = 0;
        public A_ZoneSpecificScript ZONE_SCRIPT;

        [Header("FX")]
        public CameraFilterPack_AAA_WaterDrop FX_CAMERA_waterDrop;
        public CameraFilterPack_Distortion_Wave_Horizontal FX_CAMERA_underWater;
        public FlatKit.FogImageEffect FX_CAMERA_UnderwaterInteriorFog;

        /// <summary>
        /// GetNewItemID increments before returning, so the first ID handed out is 2, then 3, and
        /// so on; the counter lives only on this instance.
        /// </summary>
        private int _lastItemID = 1;

        [Header("Events")]
        public A_Core.A_Game_UIEvent AwakeEvent;
        public A_Core.A_Game_UIEvent BeforeStart;
        public A_Core.A_Game_UIEvent AfterStart;

        [Header("Player")]
        public A_Crosshair Crosshair;
        public bool _PlayerInUndeground = false;
        public A_UndergroundEnterExit _Undeground;
        public MalbersAnimations.Tags PlayerAI_TAG;

        [Header("Radio")]
        public Crosstales.Radio.RadioManager _radioManager;
        public UnityEngine.UI.Text _UI_radioStation;
        public UnityEngine.UI.Text _UI_radioInterpret;

        [Header("Weapons & Ammo")]
        public A_InventoryAmmo AMMO;

        [Header("Vehicle")]
        public A_Garage GARAGE;
        public A_VehicleMain CurVehicle;
        public RCC_Camera RCC_Camera;
        public GameObject RCC_FixedCamera;
        public LayerMask GlobalVehicleDamageFilter;
        public RCC_Camera.CameraMode _latsVehicleCameraMode;

        [Header("Raft / Ship")]
        public A_WorldWind WORLD_WIND;
        public bool onRaft = false;
        public A_RaftMovement Raft;

        [Header("New game Setup")]
        public A_VehicleMain StartingVehicle;
        public A_Core_Logic.Biome BIOME_BEFORE_DUNGEON;
        public A_BiomeChangeTrigger ACTIVE_BIOME_TRIGGER;
        public Transform WorldObjectHandler;
        public GameObject NewGameLoot;

        [Header("WO")]
        public A_Core_Logic.Biome GLOBAL_WORLD_BIOME = A_Core_Logic.Biome.FOREST;
        public A_Core_Logic.Biome BIOME = A_Core_Logic.Biome.FOREST;

   
        public List<Texture> _terrainTextures = new List<Texture>();

        // --------------------  WATER
        public bool WATER_followPlayer = false;
        public GameObject WATER;
        public Transform WATER_ObjectsHandler;
        public Collider WATER_collider;
        public A_Interact WATER_interact;

        // --------------------  Terrains
        [Header("Terrains")]
        public MapMagic.MapMagic MM;
        public A_WorldTerrainProccess D4SWorld;
        public Terrain _activeTerrain = null;

        [Header("For Options")]
        public PostProcessLayer PPL_main; // For Options - AUTO fixed exposure
        public PostProcessProfile PPP;    // For Options - AUTO fixed exposure
        public RenroRix_CameraResolutionScaler FPS;
        /// <summary>
        /// Starts true while Hide_UI starts false, so the first OptionsUpdate sees a difference and
        /// activates every HidableUI_GO object once.
        /// </summary>
        private bool Hide_UI_Before = true;
        public bool Hide_UI = false;
        public List<GameObject> HidableUI_GO = new List<GameObject>();

        [Header(" - AURA")]
        public bool AURA_active = true;
        public AuraLight AURA_MAIN_Light;
        public AuraCamera AURA_MAIN_Camera;
        public AuraCamera AURA_RCC_Camera;
        public AuraCamera AURA_CutScene_Camera;
        public AuraVolume AURA_VOLUME;
        public GameObject TOD_NonAuraLight;
        public TOD_Rays TOD_CAMERA_RAYS;
        public TOD_Rays TOD_CAMERA_RCC_RAYS;
        public TOD_Rays TOD_CAMERA_CutScene_RAYS;

        [Header(" - PROBES")]
        public Texture _PROBES_tDay;
        public Texture _PROBES_tNight;
        [HideInInspector]
        public RenderTexture _PROBES_render;
        public float _PROBES_blendSpeed = 1f;
        /// <summary>
        /// Blend factor passed to ReflectionProbe.BlendCubemap: 0 gives the day cubemap, 1 the
        /// night one, and values between mix them.
        /// </summary>
        public float _PROBES_curBlend = 1f;

        /// <summary>
        /// Starts true, so if the player is not underwater on the first Update, ProbesChangeWater
        /// runs once to set the probes' active state.
        /// </summary>
        private bool _beforeUnderwater = true;


        [Header("Weather")]
        public A_Weather WEATHER;

        [Header("Quests")]
        public A_Quests QUESTS;

        [Header("Travel")]
        public A_TravelMap TRAVEL;

        [Header("World Map")]
        public A_WorldMap WORLD_MAP;

        [Header("Confirm Notify")]
        public A_ConfirmNotify CONFIRM_NOTIFY;// Confirm actions
        public float WATER_ObjectsHandlerPosYdefault = 0f;
        private A_QuestGiver q_daily_cedule;

        private void Awake()
        {
            RenroRix_tool_vars.SetCore(this);  // Settings core script
            _seed = RenroRix_tool_vars.SetSeed(_seedN);
            // The vehicle camera stays hidden until something else enables it.
            RCC_Camera.gameObject.SetActive(false);
            _latsVehicleCameraMode = global::RCC_Camera.CameraMode.TPS;
            AwakeEvent.Invoke();
            if (WATER_collider != null) WATER_collider.enabled = false;
            PLAYER_CAMERA_UnderwaterInteriors.gameObject.SetActive(false); // Disable here !!!
            // Records the handler's starting height; WaterUpdate later overwrites the position, so
            // this is the only copy of the scene value.
            WATER_ObjectsHandlerPosYdefault = WATER_ObjectsHandler.position.y;
        }
        private void Start()
        {
            // Day length is set before the probe blend is initialised from the sky's current day
            // state.
            A_CORE.TOD_TIME.DayLengthInMinutes = GAME_SETUP.Weather_NormalDayLenght;
            // ---------- AURA ------------
            ProbesInitialize();
        }
        private void Update()
        {
            // Hides the crosshair every frame while in a vehicle; nothing in this class turns it
            // back on.
            if (PlayerStats.inVehicle) { Crosshair._crosshair.gameObject.SetActive(false); }
            OptionsUpdate();
            // ---------- AURA ------------
            AuraUpdate();
            ProbesUpdate();
            itsDay = A_CORE.ItsDay;
        }
        private void LateUpdate()
        {
            // Order matters: the interact object is moved first so GetActiveTerrain tests the
            // current position, and the terrain is found before it is passed to the vehicle
            // wheels.
            UpdateInteractObjectPosition();
            if (WATER_followPlayer) { UpdateWaterColliderPosition(); }  
            WaterUpdate();
            GetActiveTerrain();
            if (CurVehicle != null) { SetActiveTerrainToVehicle(); }
        }
        private void WaterUpdate()
        {
            // Exact float comparison, so the position is written only when the Y value actually
            // differs.
            if(WATER_ObjectsHandler.position.y != WeatherWaterLvModifier)
            {
                WATER_ObjectsHandler.position = new Vector3(0, WeatherWaterLvModifier, 0);
            }
        }
        private void OptionsUpdate()
        {
            // Works only on a change, so the UI objects are toggled once per change of Hide_UI
            // rather than every frame.
            if (Hide_UI != Hide_UI_Before)
            {
                foreach (GameObject UI_GO in HidableUI_GO) { UI_GO.SetActive(!Hide_UI); }
                Hide_UI_Before = Hide_UI;
            }
        }
        private void AuraUpdate()
        {
            // Chained assignment: the light and volume share the AURA_active value, and the
            // non-Aura light always takes the opposite state.
            AURA_MAIN_Light.enabled = AURA_VOLUME.enabled = AURA_active;
            TOD_NonAuraLight.SetActive(!AURA_active);
            AURA_MAIN_Camera.enabled = AURA_active;
            AURA_RCC_Camera.enabled = AURA_active;
            AURA_CutScene_Camera.enabled = AURA_active;
        }

        private void ProbesInitialize()
        {
            // Takes its size from the day texture with no depth buffer; the cube dimension must be
            // set before the first blend writes into it.
            _PROBES_render = new RenderTexture(_PROBES_tDay.width, _PROBES_tDay.height, 0);
            _PROBES_render.dimension = UnityEngine.Rendering.TextureDimension.Cube;
            ProbesUpdateInstant();
        }
        private void ProbesUpdate()
        {
            // On a change between above and below water, probes are re-enabled per the matching
            // option and the blend is snapped to the current time of day.
            if (_beforeUnderwater != PlayerStats._underWater)
            {
                ProbesChangeWater();
                _beforeUnderwater = PlayerStats._underWater;
            }

            // If the reflection option for the current medium is disabled, blending stops and
            // _PROBES_curBlend keeps its last value until ProbesUpdateInstant snaps it.
            if (A_CORE.OPTIONS.WATER == A_Core.A_UI_EmumWater.DISABLED && !PlayerStats._underWater) return;
            if (A_CORE.OPTIONS.UNDERWATER == A_Core.A_UI_EmumWater.DISABLED && PlayerStats._underWater) return;
            
                // Moves toward the day cubemap; e.g. with blendSpeed 1 and deltaTime 0.02, the
                // factor drops 0.02 per frame, so going from 1 to 0 takes 50 frames, clamped at 0.
                if (A_CORE.TOD_SKY.IsDay)
                {
                    if (_PROBES_curBlend > 0f)
                    {
                        _PROBES_curBlend -= _PROBES_blendSpeed * Time.deltaTime;
                        _PROBES_curBlend = Mathf.Max(0f, _PROBES_curBlend);
                        ReflectionProbe.BlendCubemap(_PROBES_tDay, _PROBES_tNight, _PROBES_curBlend, _PROBES_render);
                    }
                }
                // The mirror case: rises toward 1 (night) and is clamped there, with no further
                // blending once it is reached.
                if (!A_CORE.TOD_SKY.IsDay)
                {
                    if (_PROBES_curBlend < 1f)
                    {
                        _PROBES_curBlend += _PROBES_blendSpeed * Time.deltaTime;
                        _PROBES_curBlend = Mathf.Min(_PROBES_curBlend, 1f);
                        ReflectionProbe.BlendCubemap(_PROBES_tDay, _PROBES_tNight, _PROBES_curBlend, _PROBES_render);
                    }
                }
        }
        public void ProbesUpdateInstant()
        {
            // Skips the gradual blend and jumps straight to 0 by day or 1 by night.
            _PROBES_curBlend = (A_CORE.TOD_SKY.IsDay) ? 0f : 1f;
            ReflectionProbe.BlendCubemap(_PROBES_tDay, _PROBES_tNight, _PROBES_curBlend, _PROBES_render);
        }

        public void ProbesChangeWater()
        {
            // Each probe in the options list is shown or hidden by the WATER option above water
            // and by the UNDERWATER option below it.
            foreach (A_ReflectionProbe _probe in A_CORE.OPTIONS.GAME_ReflectionProbes)
            {
                if (!PlayerStats._underWater) { _probe._probe.gameObject.SetActive((A_CORE.OPTIONS.WATER == A_Core.A_UI_EmumWater.DISABLED) ? false : true); }

                if (PlayerStats._underWater) { _probe._probe.gameObject.SetActive((A_CORE.OPTIONS.UNDERWATER == A_Core.A_UI_EmumWater.DISABLED) ? false : true); }
            }
            // Resyncs the cubemap, because ProbesUpdate may have stopped blending while the option
            // was disabled.
            ProbesUpdateInstant();
        }

        // --------------------- OTHER METHODS 

        public Camera GetActiveCamera()
        {
            // Outside play mode, for example in the editor, PlayerStats is not consulted and
            // Camera.main is returned.
            if(!Application.isPlaying) { return Camera.main; }

            if (!PlayerStats.inVehicle) { return PLAYER_CAMERA; }
            else { return RCC_CAMERA; }
        }
        public Transform GetActualPlayerTransform()
        {
            // Relies on CurVehicle being set whenever inVehicle is true.
            if(!PlayerStats.inVehicle) return PLAYER.transform;
            else return CurVehicle.transform;
        }
        public float GetTimeDuration()
        {
            return A_CORE.TOD_TIME.DayLengthInMinutes;
        }
        public void Pause() { Time.timeScale = 0; }
        public void UnPause() { Time.timeScale = 1; }
        public void SetNormalTime() {
            A_CORE.TOD_TIME.DayLengthInMinutes = GAME_SETUP.Weather_NormalDayLenght;
        }
        public void SetSleepTime() {
            A_CORE.TOD_TIME.DayLengthInMinutes = GAME_SETUP.Weather_SleepDayLenght;
        }
        // ---
        public Vector3 GetPlayerV3Position() {
            // Decides by whether CurVehicle is set, not by PlayerStats.inVehicle as
            // GetActualPlayerTransform does.
            if(CurVehicle != null) return CurVehicle.gameObject.transform.position;
            else return PLAYER.transform.position;
        }
        public Vector2 GetPlayerV2Position()
        {
            // Maps world X/Z onto a 2D vector and ignores height and any vehicle.
            return new Vector2(PLAYER.transform.position.x, PLAYER.transform.position.z);
        }
        public Vector2 GetVehicleV2Position()
        {
            // Falls back to the on-foot position when there is no current vehicle;
            // GetRaftV2Position does the same when Raft is null.
            if(CurVehicle == null) return GetPlayerV2Position();
            return new Vector2(CurVehicle.gameObject.transform.position.x, CurVehicle.gameObject.transform.position.z);
        }
        public Vector2 GetRaftV2Position()
        {
            if (Raft == null) return GetPlayerV2Position();
            return new Vector2(Raft.transform.position.x, Raft.transform.position.z);
        }

        private void GetActiveTerrain()
        {
            // Long-trip zones, dev zones and zones with driving disabled have no active terrain.
            if (ZONE_SETUP.itsLongTrip || ZONE_SETUP.itsDevZone || !ZONE_SETUP.canDriveHere )
            {
                _activeTerrain = null;
                return;
            }

            // Without a world object the previous _activeTerrain is kept unchanged.
            if (D4SWorld == null) { return; }
            // Uses PLAYER_INTERACT's position, which UpdateInteractObjectPosition moved onto the
            // player or vehicle earlier in the same LateUpdate.
            Vector2 CamPos = new Vector2(PLAYER_INTERACT.gameObject.transform.position.x, PLAYER_INTERACT.gameObject.transform.position.z);
            
            foreach (A_TerrainChunk _chunk in D4SWorld.chunks)
            {
                // X and Z hold a chunk's min (x) and max (y) bounds, half-open; e.g. with X = (0,
                // 500), x = 500 belongs to the next chunk. If no chunk matches, the old terrain
                // stays; if several match, the last one wins.
                if (CamPos.x >= _chunk.X.x && CamPos.x < _chunk.X.y && CamPos.y >= _chunk.Z.x && CamPos.y < _chunk.Z.y)
                {
                    // Stores the match both here and on the world object.
                    D4SWorld._activeTerrain = _activeTerrain = _chunk._terrain;
                }
            }
        }
        // -------------- VEHILCE CONTROLLER
        private void SetActiveTerrainToVehicle()
        {
            bool extraFriction = false;
            // In the same zone types as GetActiveTerrain, the wheels get no terrain and extra
            // friction instead.
            if (ZONE_SETUP.itsLongTrip || ZONE_SETUP.itsDevZone || !ZONE_SETUP.canDriveHere)
            {
                _activeTerrain = null;
                extraFriction = true;
            }
             // All four wheel colliders receive the same terrain and friction flag.
             CurVehicle._controller.RearLeftWheelCollider.SetTerrainData(this, _activeTerrain, extraFriction);
             CurVehicle._controller.RearRightWheelCollider.SetTerrainData(this, _activeTerrain, extraFriction);
             CurVehicle._controller.FrontLeftWheelCollider.SetTerrainData(this, _activeTerrain, extraFriction);
             CurVehicle._controller.FrontRightWheelCollider.SetTerrainData(this, _activeTerrain, extraFriction);
        }

        // ------------------

        private void UpdateInteractObjectPosition()
        {
            if (!PlayerStats.inVehicle)
            {
                // On foot, the RCC camera and the fixed vehicle camera are parked at the player,
                // and the weather object turns with the world wind.
                PLAYER_INTERACT.gameObject.transform.position = WEATHER.transform.position = PLAYER.transform.position;
                RCC_Camera.transform.position = RCC_FixedCamera.transform.position = PLAYER.transform.position;
                WEATHER.transform.rotation = WORLD_WIND.WorldWind.rotation;
             }
            else
            {
                // In a vehicle, the vehicle cameras are left to their own logic and only the
                // interact and weather objects follow the car.
                PLAYER_INTERACT.gameObject.transform.position = WEATHER.transform.position = CurVehicle.transform.position;
                WEATHER.transform.rotation = WORLD_WIND.WorldWind.rotation;
            }
        }
        private void UpdateWaterColliderPosition()
        {
            if (WATER == null) { return; }
            Vector3 _pos = PLAYER.transform.position;
            // Keeps the water plane at height 0 while it follows the player horizontally.
            _pos.y = 0;
            WATER.transform.position = _pos;
        }

        public List<Crosstales.Radio.RadioPlayer> _radios = new List<Crosstales.Radio.RadioPlayer>();
        /// <summary>
        /// Stops every other radio in the list that is playing, leaving _curRadio alone; the return
        /// value is always true.
        /// </summary>
        public bool StopAllRadios(Crosstales.Radio.RadioPlayer _curRadio)
        {
             foreach (Crosstales.Radio.RadioPlayer _radio in _radios)
             {
                 if (_radio != null && _radio != _curRadio && _radio._playing)
                 {
                     _radio.Stop();
                 }
             }
             foreach (Crosstales.Radio.RadioPlayer _radio in _radios)
             {
                 // Removes at most one destroyed radio per call; the break is needed because
                 // changing a list during foreach throws.
                 if (_radio == null) { _radios.Remove(_radio); break; }
             }

            return true;
        }

        public int GetNewItemID()
        {
            _lastItemID++; return _lastItemID;
        }

        public void LongTrip(bool _ToLongTrip)
        {
            // Player actions stay locked; only TravelWait's failure branch unlocks them again.
            PlayerController.canAction = false;
            if (_ToLongTrip) // ToLong
            {
                // On entering a long trip, the player is moved to the first exit point of the
                // garage's active car, and that spot is saved as the player position.
                PLAYER.transform.position = GARAGE._activeSlotCar.VehicleScript.ExitPoint[0].gameObject.transform.position;
                A_CORE.OPTIONS.SAVED_VARS.SAVE_PL_pos = PLAYER.transform.position;
            }
            // The loading screen doubles as a guard, so a second call while it is visible starts
            // no second coroutine. Both directions load the main world ID.
            if (!A_CORE.CORE_UI.LOADING_MAIN_MENU.activeSelf)
            {
                A_CORE.CORE_UI.LOADING_MAIN_MENU.SetActive(true);
                int _worldMain = RenroRix_tool_vars.WORLD_ID_MAIN;
                StartCoroutine(TravelWait(true, _worldMain));
            }
        }
        public void Travel(int ToWorldID, int TargetHelipad)
        {
            PlayerController.canAction = false;
            // The travel target is kept on OPTIONS so it survives the scene load.
            A_CORE.OPTIONS.itsTravel = true;
            A_CORE.OPTIONS.TravelToWorldID = ToWorldID;
            A_CORE.OPTIONS.TargetHelipad = TargetHelipad;

            // Short-circuit: CreateLoadingImage runs only if the loading UI is not already shown,
            // and travel starts only if it returns true.
            if (!A_CORE.OPTIONS.LOADING.UI_LOADING.activeSelf && A_CORE.OPTIONS.LOADING.LOADING_SCREENS.CreateLoadingImage() )
            {
                A_CORE.OPTIONS.LOADING.UI_LOADING.SetActive(true);
                StartCoroutine(TravelWait(false, ToWorldID));               
            }
        }
        IEnumerator TravelWait(bool _FromLongTripAction, int _ToWorldID)
        {
            yield return RenroRix_tool_vars.WAIT_0_2_SEC;

            // Probe references from this scene are dropped before it is unloaded.
            A_CORE.OPTIONS.GAME_ReflectionProbes.Clear();
            if (A_CORE.OPTIONS.SAVED_VARS.Debuging) { Debug.Log("-------------- LOAD TRIP/WORLD SCENE / MAIN SCENE ----------------"); }
            bool SaveOK = true;
            // The garage save is skipped for long-trip moves.
            if(_FromLongTripAction == false) {
                SaveOK = GARAGE.StoreSaveData();
            }
            // Runs in order: garage, world vars, then the options save; the first false result
            // skips the remaining steps and the scene load.
            if (SaveOK && A_CORE.StoreWorldSaveVars() && A_CORE.OPTIONS.SAVED_VARS.SAVE(false, true))
            {
                      UnityEngine.SceneManagement.SceneManager.LoadScene(_ToWorldID);
            }
            else
            {
                // Closes whichever screen the caller opened and unlocks actions, so the player can
                // keep playing in the current scene.
                Debug.Log("error enter/leave (long trip / WORLD) !");
                if (_FromLongTripAction) { A_CORE.CORE_UI.LOADING_MAIN_MENU.SetActive(false); }
                else { A_CORE.OPTIONS.LOADING.UI_LOADING.SetActive(false); }
                PlayerController.canAction = true;
            }
        }
        public void AfterGameStart() // Started with a little delay, by scenario setup
        {
            StartCoroutine(WaitForStartGame());
        }
        IEnumerator WaitForStartGame()
        {
            yield return RenroRix_tool_vars.WAIT_2_SEC;
            // While MapMagic is still generating, a fresh copy of this coroutine is started and
            // the current one ends, so the check repeats after each wait.
            if (MM != null && MM.IsWorking) { StartCoroutine(WaitForStartGame()); yield break; }
            GARAGE.ActiveCarAfterGameLoading();
            // The active car is restored before AfterStart listeners and the player stats run
            // their post-start logic.
            AfterStart.Invoke(); PlayerStats.AfterGameStart();

            RenroRix_tool_vars.GetCore().GAME_ALL_POIS.CompileDataAfterGameStart();
        }

        public bool GetAdmin() { return ADMIN; }
        /// <summary>
        /// Each call toggles the flag, so two calls return it to its previous state.
        /// </summary>
        public void SetAdmin() { ADMIN = !ADMIN; }

        // =======================================================================

        public void NewDayCome()
        {
            // The quest giver is looked up lazily and cached; while none exists, FindObjectOfType
            // runs again on every new day.
            if (q_daily_cedule == null) { q_daily_cedule = FindObjectOfType<A_QuestGiver>(); }
            if (q_daily_cedule != null) { q_daily_cedule.NewDayCome(); }

            GAME_ALL_POIS.GetDailyRewards();
        }

    }
}
