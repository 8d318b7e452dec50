/*
 * Runs a game scene from loading into play. On the first Update it either rebuilds the world from
 * the saved-variables object held by the options object or takes the new-game path. A coroutine
 * then places the player, restores or seeds stats and loads any extra zone scenes one after
 * another, ending in FinalReady, which hides loading, starts the sky clock and saves once. After
 * that, each frame refreshes the day/night flag, counts a new day when night turns to day (UI
 * banner, game-core hook, autosave) and copies live state back into the saved variables. READY,
 * READY_Waiting and _finalGameStarted gate these phases so each setup step runs once.
 */
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using Opsive.UltimateCharacterController.Camera.ViewTypes;
using Opsive.UltimateCharacterController.Camera;
using Opsive.UltimateCharacterController.AddOns.Multiplayer;

using uConstruct;
using uConstruct.Core.BaseBuilding;
using uConstruct.Core.Manager;
using TOD;
using AnojeanGames;
using Opsive.UltimateCharacterController.Game;
using ES3Types;
using A_Game;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;

using A_Core;

using ArabellaTech.QuickBuild;

namespace A_Core
{
    public class A_Core_GameBaseLogic : MonoBehaviour
    {
        [Header("-- Game Logic")]
        public int Day = 1;
        /// <summary>
        /// Set true once LoadWorldSaveVars returns; from then on Update evaluates DayNight every
        /// frame.
        /// </summary>
        public bool READY = false;
        /// <summary>
        /// True from the first Update until FinalReady; while set, Update skips NewDay and
        /// StoreSaveCoreVars so loading-time state is not copied into the saved variables.
        /// </summary>
        public bool READY_Waiting = false;
        public bool GAME_OVER = false;
        [Header("Game Data:")]
        public A_GameCore GAME_CORE;

        [Header("Scripts:")]
        [Header("-- Steam")]
        public A_Core_Client STEAM;
        [Header("-- Options")]
        public A_Core_Options OPTIONS;

        public A_Core_MasterAudio MASTER_AUDIO;
        /// <summary>
        /// Days survived in this run; AutoSave compares it with the Steam STAT_DAY value.
        /// </summary>
        public int DaySurvive = 0;
        [Header("-- Weather")]
        public A_Core_Logic.SeansonType SEANSON;
        public A_Core_Logic.WeatherType WEATHER;
        public TOD_Sky TOD_SKY;
        public TOD_Time TOD_TIME;
        public bool ItsDay = false;
        public bool ItsDayArcherTime = false;
        /// <summary>
        /// Latched true on any night frame and consumed by NewDay on the first day frame after it.
        /// </summary>
        private bool NewDayCome = false;


        [Header("-- Core UI")]
        public A_Core_GameUI CORE_UI;
        [Header("Next")]
        public StandaloneInputModule InputModule;
        /// <summary>
        /// Copy of SAVE_NewGame taken before that flag is cleared, so WaitToFinalReady still knows
        /// which path to take.
        /// </summary>
        public bool _cacheNewGame = false;
        /// <summary>
        /// Guards FinalReady so its start-up work and first save run once, even if several loading
        /// coroutines reach it.
        /// </summary>
        private bool _finalGameStarted = false;

        private void Awake()
        {
            // Without a saved-variables object in the loaded scenes, goes back to build index 0
            // and skips the rest of setup.
            if (FindObjectOfType<A_Core_SavedVars>() == null)
            {
                SceneManager.LoadScene(0);
                return;
            }
            // Resets the static building-group id counter so ids in this scene start again from
            // zero.
            BaseBuildingGroup.lastID = 0;
            STEAM = FindObjectOfType<A_Core_Client>();
            OPTIONS = FindObjectOfType<A_Core_Options>();
            if (OPTIONS != null)
                OPTIONS.GAME_UI = CORE_UI;
            // Drive4Survive starts at hour 7 of day 1 with no survived days; for a loaded game
            // LoadWorldSaveVars overwrites these values later.
            if (GAME_CORE.GAME_SETUP.GAME == SO_GameName.Drive4Survive)
            {
                TOD_SKY.Cycle.Hour = 7.0f;  // Start Hour
                Day = 1;                    // Actual Day   
                DaySurvive = 0;             // Player Survive Days
            }
        }
        private void Start()
        {
            // The sky clock stays frozen through loading; FinalReady turns it back on.
            TOD_TIME.ProgressTime = false;
            if (STEAM == null)
                STEAM = FindObjectOfType<A_Core_Client>();
            if (OPTIONS == null)
                OPTIONS = FindObjectOfType<A_Core_Options>();
            // Reassigns only when a GAME_UI is already set; Awake handled the case of an options
            // object found there.
            if (OPTIONS != null && OPTIONS.GAME_UI != null)
                OPTIONS.GAME_UI = CORE_UI;
            // Fires the game core's BeforeStart event once, before the first Update runs.
            GAME_CORE.BeforeStart.Invoke();
        }

        // Scene GameZone Loaded.
        private void Update()
        {
            // Runs on the first frame only, because READY_Waiting is set at once;
            // distance-travelled tracking stays off until FinalReady.
            if (!READY && !READY_Waiting)
            {
                GAME_CORE.PlayerStats.canCalculateTraveled = false;
                READY_Waiting = true;
                if (STEAM == null)
                    STEAM = FindObjectOfType<A_Core_Client>();
                if (OPTIONS == null)
                    OPTIONS = FindObjectOfType<A_Core_Options>();
                if (OPTIONS.GAME_UI != null)
                    OPTIONS.GAME_UI = CORE_UI;
                OPTIONS.UpdateInputModule();

                // For a new game LoadWorldSaveVars returns true without restoring anything;
                // otherwise it restores first. SAVE_NewGame is cleared afterwards so later saves
                // record a continuing game.
                if (LoadWorldSaveVars())
                {
                    _cacheNewGame = OPTIONS.SAVED_VARS.SAVE_NewGame;
                    OPTIONS.SAVED_VARS.SAVE_NewGame = false;
                    READY = true;
                    StartCoroutine(WaitToFinalReady(_cacheNewGame));
                }
            }
            // DayNight runs during loading too, so ItsDay is current; NewDay and state copying
            // wait until FinalReady clears READY_Waiting.
            if (!READY)
                return;
            DayNight();
            if (READY_Waiting)
                return;
            NewDay();
            // Only copies state into the saved-variables object each frame; writing it out is done
            // by the SAVE calls in FinalReady, AutoSave and the UI buttons.
            StoreSaveCoreVars();
        }

        /// <summary>
        /// Loaded game: restores position, raft and active zone, waits five seconds, then restores
        /// stats, slot counts, last weapon and scenario seeds and removes new-game objects. New
        /// game: picks a start point and moves the starting vehicle into the garage. Both paths end
        /// in additive zone loading or FinalReady.
        /// </summary>
        IEnumerator WaitToFinalReady(bool _newGame)
        {
            OPTIONS.LOADING.ChangeLoadinText(2);
            if (!_newGame)
            {
                // Long-trip and dev zones keep the player where the scene placed them.
                if (!GAME_CORE.ZONE_SETUP.itsLongTrip && !GAME_CORE.ZONE_SETUP.itsDevZone)
                {
                    // Normal load uses the saved position; arriving by travel uses the target
                    // helipad's exit, records this zone's world id and clears the travel request.
                    if (!OPTIONS.itsTravel)
                        GAME_CORE.PLAYER.transform.position = GAME_CORE.PLAYER_START_GO_collider.position = OPTIONS.SAVED_VARS.SAVE_PL_pos;
                    else
                    {
                        GAME_CORE.PLAYER.transform.position = GAME_CORE.PLAYER_START_GO_collider.position = GAME_CORE.HELIPADs[OPTIONS.TargetHelipad].helipadExitPoint.position;
                        OPTIONS.SAVED_VARS.SAVE_WORLD_ID = GAME_CORE.ZONE_SETUP.WORLD_ID;

                        OPTIONS.itsTravel = false;
                        OPTIONS.TargetHelipad = 0;
                    }
                }
                if (GAME_CORE.Raft != null)
                {
                    GAME_CORE.Raft.SetPositionFromSave(
                        OPTIONS.SAVED_VARS.SAVE_SKILLS.RaftPosition,
                        OPTIONS.SAVED_VARS.SAVE_SKILLS.RaftRotation,
                        OPTIONS.SAVED_VARS.SAVE_SKILLS.RaftFuel
                    );
                }
                if (GAME_CORE.SCENE_ZONE_TRIGGER != null)
                    GAME_CORE.SCENE_ZONE_TRIGGER.ActiveZoneFromSave(OPTIONS.SAVED_VARS.SAVE_SKILLS.activeZone);
            }
            // Stats, slots and weapons are restored five seconds after the player has been placed.
            yield return RenroRix_tool_vars.WAIT_5_SEC;
            if (!_newGame)
            {
                GAME_CORE.PlayerStats.SetCredits(OPTIONS.SAVED_VARS.SAVE_PlayerCoins);
                GAME_CORE.PlayerStats.SKILLS = OPTIONS.SAVED_VARS.SAVE_SKILLS;
                GAME_CORE.PlayerStats.MATERIALS = OPTIONS.SAVED_VARS.SAVE_MATERIALS;
                // Inventory slot counts come from the saved skills, the same object assigned to
                // PlayerStats just above.
                GAME_CORE.UI.PlayerBackpack._curAvailableSlots = OPTIONS.SAVED_VARS.SAVE_SKILLS.curPlayerInvBackpackSlots;
                GAME_CORE.UI.WeaponList._curAvailableSlots = OPTIONS.SAVED_VARS.SAVE_SKILLS.curPlayerInvWeaponsSlots;
                GAME_CORE.UI.ArmorList._curAvailableSlots = OPTIONS.SAVED_VARS.SAVE_SKILLS.curPlayerInvArmorsSlots;
                GAME_CORE.PlayerController.vpPlayer.SetWeapon.TryStart(
                    OPTIONS.SAVED_VARS.SAVE_PL_LastWeaponSlot
                );
                // Releases the pause that LoadWorldSaveVars set before re-adding saved weapons.
                GAME_CORE.AMMO._pause = false;
                if (GAME_CORE.StartingVehicle != null)
                    Destroy(GAME_CORE.StartingVehicle.gameObject);
                // A loaded game drops the new-game loot and starting vehicle, since its items come
                // from the save.
                Destroy(GAME_CORE.NewGameLoot);
                // Scenario seeds are kept as strings in the player's next-values and parsed with
                // int.Parse, which throws FormatException on non-numeric text.
                if (OPTIONS.SAVED_VARS._itsScenario && !GAME_CORE.ZONE_SETUP.itsFreeBuildZone)
                    GAME_CORE.ZONE_SCRIPT.ScenarioSetLoadedGameSeed(
                        int.Parse(
                            GAME_CORE.PlayerStats.GetNextValue(
                                A_PlayerNextValuesTypes.ScenarioSeed
                            ).SAVE_Values
                        ),
                        int.Parse(
                            GAME_CORE.PlayerStats.GetNextValue(
                                A_PlayerNextValuesTypes.DynamicMMWorldSeed
                            ).SAVE_Values
                        )
                    );
            }
            else
            {

                // --->> SET PLAYER POSITION BEFORE START <<--
                if (!GAME_CORE.ZONE_SETUP.itsDevZone)
                {
                    // Outside scenarios the start point comes from the game setup, keyed by the
                    // saved world id.
                    if (!OPTIONS.SAVED_VARS._itsScenario)
                        GAME_CORE.PLAYER.transform.position =
                            GAME_CORE.PLAYER_START_GO_collider.position =
                            GAME_CORE.GAME_SETUP.GetCorrectStartPlayerPos(OPTIONS.SAVED_VARS.SAVE_WORLD_ID);
                    else
                    {
                        // Scenario Base.
                        if (GAME_CORE.ZONE_SCRIPT.ScenarioSetNewGameSeed())
                        {
                            // If a scenario seed is set, the helipad at index ScenarioSeed is
                            // used; otherwise a random one. Random.Range with int bounds excludes
                            // the maximum, so 4 helipads give an index from 0 to 3.
                            GAME_CORE.PLAYER.transform.position =
                                GAME_CORE.PLAYER_START_GO_collider.position =
                                GAME_CORE.HELIPADs[GAME_CORE.ZONE_SCRIPT.ScenarioSeed].helipadExitPoint.position;
                        }
                        else
                        {
                            int _result = Random.Range(0, GAME_CORE.HELIPADs.Count);
                            GAME_CORE.PLAYER.transform.position =
                                GAME_CORE.PLAYER_START_GO_collider.position =
                                GAME_CORE.HELIPADs[_result].helipadExitPoint.position;
                        }
                        OPTIONS.SAVED_VARS.SAVE_WORLD_ID = GAME_CORE.ZONE_SETUP.WORLD_ID;
                        if (GAME_CORE.ZONE_SETUP.itsFreeBuildZone)
                        {
                            // Free-build zones start each inventory list with 24 slots.
                            GAME_CORE.UI.PlayerBackpack._curAvailableSlots = 24;
                            GAME_CORE.UI.WeaponList._curAvailableSlots = 24;
                            GAME_CORE.UI.ArmorList._curAvailableSlots = 24;
                        }
                    }
                }

                if (GAME_CORE.StartingVehicle != null)
                {
                    // The scene's starting vehicle is hidden and registered as a new garage car;
                    // its scene object is destroyed only when SetStartCar returns true, otherwise
                    // it stays inactive.
                    GAME_CORE.StartingVehicle.gameObject.SetActive(false);
                    if (GAME_CORE.GARAGE.SetStartCar(
                        GAME_CORE.GARAGE.StoreNewCarToGarage(
                            GAME_CORE.StartingVehicle.CAR_ITEM.ITEM_DATA, true
                            ), GAME_CORE.StartingVehicle.gameObject.transform
                        )
                    )
                        Destroy(GAME_CORE.StartingVehicle.gameObject);
                }
                if (GAME_CORE.SCENE_ZONE_TRIGGER != null)
                    GAME_CORE.SCENE_ZONE_TRIGGER.ActiveZoneFromSave(0);
                if (GAME_CORE.Raft != null)
                    GAME_CORE.Raft.SetPositionFromNewGame();
            }
            // Extra zone scenes load one after another starting at index 0; the coroutine for the
            // last one reaches FinalReady.
            if (GAME_CORE.ZONE_SETUP.ZONE_SCENES_ASYNCH_LOADING.Count > 0)
            {
                StartCoroutine(
                    LoadZoneAsyncScene(0)
                );
            }
            else
                FinalReady();
        }
        private void FinalReady()
        {
            // Every later call returns at once; the flag also ends the waiting loop in
            // LoadZoneAsyncScene.
            if (_finalGameStarted)
                return;
            _finalGameStarted = true;
            OPTIONS.LOADING.ChangeLoadinText(3);
            GAME_CORE.AfterGameStart();
            OPTIONS.LOADING.HideLoading();
            // Restarting the clock and clearing READY_Waiting lets Update begin counting days and
            // copying state.
            TOD_TIME.ProgressTime = true;
            READY_Waiting = false;
            GAME_CORE.PlayerStats.canCalculateTraveled = true;

            // Saves once right after start, and unloads unused assets only after that save
            // succeeds.
            if (StoreSaveCoreVars())
                if (OPTIONS.SAVED_VARS.SAVE(
                        false,
                        true
                    )
                )
                    Resources.UnloadUnusedAssets();

        }
        /// <summary>
        /// While activation is held back Unity's progress stops at 0.9, so dividing by 0.9 maps it
        /// to 0–1: progress 0.45 gives 0.5 and the text "LOADING 50%". Activation is allowed once
        /// 0.9 is reached, letting the load finish.
        /// </summary>
        IEnumerator LoadZoneAsyncScene(int _id)
        {
            OPTIONS.LOADING.ChangeLoadinText(2);
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(
                GAME_CORE.ZONE_SETUP.ZONE_SCENES_ASYNCH_LOADING[_id],
                LoadSceneMode.Additive
            );
            asyncLoad.allowSceneActivation = false;
            while (!asyncLoad.isDone)
            {
                OPTIONS.LOADING.curLoadingProgress = Mathf.Clamp01(asyncLoad.progress / 0.9f);
                OPTIONS.LOADING.LoadingFillBar.fillAmount = OPTIONS.LOADING.curLoadingProgress;
                OPTIONS.LOADING.LoadingFillBarValue.text =
                    "LOADING " +
                        (OPTIONS.LOADING.curLoadingProgress * 100).ToString("F0") +
                    "%";
                if (asyncLoad.progress >= 0.9f)
                    asyncLoad.allowSceneActivation = true;
                yield return null;
            }
            // Each coroutine loads one scene and starts the next only after its own load is done,
            // so scenes load strictly in list order.
            if (_id + 1 < GAME_CORE.ZONE_SETUP.ZONE_SCENES_ASYNCH_LOADING.Count)
                StartCoroutine(LoadZoneAsyncScene(_id + 1));
            // Only the coroutine for the last index gets here with the condition true; it calls
            // FinalReadyPre, and the loop ends once FinalReady has set _finalGameStarted.
            while (asyncLoad.isDone && _id + 1 == GAME_CORE.ZONE_SETUP.ZONE_SCENES_ASYNCH_LOADING.Count && !_finalGameStarted)
            {
                if (!_finalGameStarted)
                {
                    FinalReadyPre(_id);
                    yield return null;
                }
            }
        }

        // Metodo do parada de segurança em caso se um multiple coroutines de loading.
        public void FinalReadyPre(int _id)
        {
            StopCoroutine(
                LoadZoneAsyncScene(
                    _id
                )
            );
            // FinalReady's own guard returns at once on repeat calls.
            FinalReady();
        }

        /// <summary>
        /// Boundary hours count as night: ItsDay is false at or after TIME_NIGHT_START and at or
        /// before TIME_DAY_START.
        /// </summary>
        public void DayNight()
        {
            if (TOD_SKY.Cycle.Hour >= A_Core_Logic.TIME_NIGHT_START || TOD_SKY.Cycle.Hour <= A_Core_Logic.TIME_DAY_START)
                ItsDay = false;
            else
                ItsDay = true;
        }
        /// <summary>
        /// Counts a day on the night-to-day edge only: a night frame latches NewDayCome, and the
        /// first day frame after it increments both counters. A game that starts during the day
        /// counts nothing until it has passed a night.
        /// </summary>
        private void NewDay()
        {
            if (!ItsDay)
                NewDayCome = true;
            if (ItsDay && NewDayCome)
            {
                Day++;
                DaySurvive++;
                NewDayCome = false;
                // The sky's calendar date is put back to day 1 of month 4 on every new day, so the
                // date shown by the sky never advances.
                TOD_SKY.Cycle.Day = 1;
                TOD_SKY.Cycle.Month = 4;
                CORE_UI.NewDayCome();
                GAME_CORE.NewDayCome();
                AutoSave();
            }
        }

        /// <summary>
        /// Copies state, writes the save and, only if that write succeeds, raises Steam STAT_DAY
        /// when DaySurvive exceeds the stored value and flags the leaderboard for saving. Returns
        /// true whatever the outcome.
        /// </summary>
        public bool AutoSave()
        {
            // Auto Save.
            if (StoreWorldSaveVars())
            {
                if (OPTIONS.SAVED_VARS.SAVE(
                    false,
                    true
                    )
                )
                {
                    // New Steam stat value.
                    if (DaySurvive > STEAM.CreateOrGetAchiStat(SteamState.STAT_DAY)._value)
                        STEAM.STATandACHI.SteamStateUpInt(SteamState.STAT_DAY, STEAM.CreateOrGetAchiStat(SteamState.STAT_DAY)._value, 1);
                    // New leaderboard scores.
                    STEAM.STEM_LB.Save = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies live game state into the saved-variables object; nothing is written out here.
        /// Returns true in every case.
        /// </summary>
        private bool StoreSaveCoreVars()
        {
            OPTIONS.SAVED_VARS.SAVE_PlayerCoins = GAME_CORE.PlayerStats.GetCredits();
            // Position is not taken in long-trip or dev zones or underground, so the save keeps
            // the last position recorded outside them.
            if (!GAME_CORE.ZONE_SETUP.itsLongTrip && !GAME_CORE.ZONE_SETUP.itsDevZone && !GAME_CORE._PlayerInUndeground)
                OPTIONS.SAVED_VARS.SAVE_PL_pos = GAME_CORE.PLAYER.transform.position;
            OPTIONS.SAVED_VARS.SAVE_SKILLS = GAME_CORE.PlayerStats.SKILLS;
            OPTIONS.SAVED_VARS.SAVE_MATERIALS = GAME_CORE.PlayerStats.MATERIALS;
            OPTIONS.SAVED_VARS.SAVE_Day = Day;
            OPTIONS.SAVED_VARS.SAVE_SurviveDays = DaySurvive;
            OPTIONS.SAVED_VARS.SAVE_Hours = TOD_SKY.Cycle.Hour;
            // A zone with world id 0 keeps the previously saved world id instead of overwriting
            // it.
            OPTIONS.SAVED_VARS.SAVE_WORLD_ID =
                GAME_CORE.ZONE_SETUP.WORLD_ID == 0 ?
                    OPTIONS.SAVED_VARS.SAVE_WORLD_ID :
                    GAME_CORE.ZONE_SETUP.WORLD_ID;
            OPTIONS.SAVED_VARS.SAVE_PL_BackPack = GAME_CORE.UI.PlayerBackpack.DATA;
            OPTIONS.SAVED_VARS.SAVE_PL_Bank = GAME_CORE.UI.Bank.DATA;
            OPTIONS.SAVED_VARS.SAVE_PL_MailBox = GAME_CORE.UI.MailBox.DATA;
            OPTIONS.SAVED_VARS.SAVE_PL_GlobalResources = GAME_CORE.UI.GlobalResources.DATA;
            OPTIONS.SAVED_VARS.SAVE_PL_LastWeaponSlot = GAME_CORE.AMMO.actualSlotActive;
            OPTIONS.SAVED_VARS.SAVE_PL_WeaponsList = GAME_CORE.AMMO.WeaponList;
            OPTIONS.SAVED_VARS.SAVE_PL_AmmoList = GAME_CORE.AMMO.AmmoList;
            OPTIONS.SAVED_VARS.SAVE_PL_EquipmentList = GAME_CORE.AMMO.EquipmentList;
            // Cars and world props are saved only when the game uses cars, and only outside
            // long-trip and dev zones, respectively; otherwise the earlier saved lists remain.
            if (GAME_CORE.GAME_SETUP.GAME_useCars)
                OPTIONS.SAVED_VARS.SAVE_CARS = GAME_CORE.GARAGE._garageSlots;
            if (!GAME_CORE.ZONE_SETUP.itsLongTrip && !GAME_CORE.ZONE_SETUP.itsDevZone)
                OPTIONS.SAVED_VARS.SAVE_WORLD_PROPS = GAME_CORE.ENV.WORLD_PROPS;
            OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA = GAME_CORE.QUESTS.ACTIVE_QUESTS;
            return true;
        }
        /// <summary>
        /// Public entry used by the UI before saving; it only forwards to StoreSaveCoreVars.
        /// </summary>
        public bool StoreWorldSaveVars()
        {
            return StoreSaveCoreVars();
        }
        /// <summary>
        /// For a new game returns at once. Otherwise restores day, survived days and hour, refills
        /// every inventory from the save, re-adds weapons, queues cars, rebuilds world props,
        /// reloads quests and map icons, and in normal zones creates the UC callbacks manager.
        /// Returns true in every case.
        /// </summary>
        private bool LoadWorldSaveVars()
        {
            if (OPTIONS.SAVED_VARS.SAVE_NewGame)
                return true;
            if (GAME_CORE.StartingVehicle != null)
                GAME_CORE.StartingVehicle.gameObject.SetActive(false);

            Day = OPTIONS.SAVED_VARS.SAVE_Day;
            DaySurvive = OPTIONS.SAVED_VARS.SAVE_SurviveDays;
            TOD_SKY.Cycle.Hour = OPTIONS.SAVED_VARS.SAVE_Hours;
            // Each saved item is rebuilt with CreateDataFromSave and added with its saved unit
            // count; the same pattern repeats for bank, mailbox, global resources, ammo and
            // equipment.
            foreach (A_ItemData BP_Item_Data in OPTIONS.SAVED_VARS.SAVE_PL_BackPack)
                GAME_CORE.UI.PlayerBackpack.AddToInventory(
                    false,
                    BP_Item_Data.CreateDataFromSave(
                        GAME_CORE,
                        BP_Item_Data,
                        false
                    ),
                    0,
                    BP_Item_Data.AID_Units,
                    true
                );
            foreach (A_ItemData BANK_Item_Data in OPTIONS.SAVED_VARS.SAVE_PL_Bank)
                GAME_CORE.UI.Bank.AddToInventory(
                    false,
                    BANK_Item_Data.CreateDataFromSave(
                        GAME_CORE,
                        BANK_Item_Data,
                        false
                    ),
                    0,
                    BANK_Item_Data.AID_Units,
                    true
                );
            foreach (A_ItemData MAIL_Item_Data in OPTIONS.SAVED_VARS.SAVE_PL_MailBox)
                GAME_CORE.UI.MailBox.AddToInventory(
                    false,
                    MAIL_Item_Data.CreateDataFromSave(
                        GAME_CORE,
                        MAIL_Item_Data,
                        false
                    ),
                    0,
                    MAIL_Item_Data.AID_Units,
                    true
                );
            foreach (A_ItemData GLOBAL_Item_Data in OPTIONS.SAVED_VARS.SAVE_PL_GlobalResources)
            {
                GAME_CORE.UI.GlobalResources.AddToInventory(
                    false,
                    GLOBAL_Item_Data.CreateDataFromSave(
                        GAME_CORE,
                        GLOBAL_Item_Data,
                        false
                    ),
                    0,
                    GLOBAL_Item_Data.AID_Units,
                    true
                );
            }
            // Ammo handling is paused while weapons are re-added; WaitToFinalReady releases it
            // after its five-second wait.
            GAME_CORE.AMMO._pause = true;
            foreach (A_ActualWeaponsList _Weapon_Data in OPTIONS.SAVED_VARS.SAVE_PL_WeaponsList)
                GAME_CORE.AMMO.AddWeaponToListFromSave(
                    _Weapon_Data
                );
            foreach (A_ItemData AMMO_Item_Data in OPTIONS.SAVED_VARS.SAVE_PL_AmmoList)
                GAME_CORE.UI.WeaponList.AddToInventory(
                    false,
                    AMMO_Item_Data.CreateDataFromSave(
                        GAME_CORE,
                        AMMO_Item_Data,
                        false
                    ),
                    0,
                    AMMO_Item_Data.AID_Units,
                    true
                );
            foreach (A_ItemData EQUIPMENT_Item_Data in OPTIONS.SAVED_VARS.SAVE_PL_EquipmentList)
                GAME_CORE.UI.ArmorList.AddToInventory(
                    false,
                    EQUIPMENT_Item_Data.CreateDataFromSave(
                        GAME_CORE,
                        EQUIPMENT_Item_Data,
                        false
                    ),
                    0,
                    EQUIPMENT_Item_Data.AID_Units,
                    true
                );
            if (GAME_CORE.GAME_SETUP.GAME_useCars)
            {
                // When travel lands on a helipad with a garage in a drivable zone, that garage
                // becomes the active one for the arriving car.
                if (GAME_CORE.ZONE_SETUP.canDriveHere && OPTIONS.itsTravel &&
                    GAME_CORE.HELIPADs[OPTIONS.TargetHelipad].helipadCarGarage)
                {
                    GAME_CORE.GARAGE._activeCarFromTravel = true;
                    GAME_CORE.GARAGE._activeGarage = GAME_CORE.HELIPADs[OPTIONS.TargetHelipad].helipadCarGarage;
                }
                // Saved car slots are only queued in the garage's cache here, not spawned.
                foreach (A_GarageSlots _CAR_SLOTS in OPTIONS.SAVED_VARS.SAVE_CARS)
                    GAME_CORE.GARAGE._cacheSaveLoadSlots.Add(
                        _CAR_SLOTS
                    );
            }
            // Start Load World Props.
            if (!GAME_CORE.ZONE_SETUP.itsLongTrip && !GAME_CORE.ZONE_SETUP.itsDevZone)
                foreach (A_WorldObjectProps Saved_Props in OPTIONS.SAVED_VARS.SAVE_WORLD_PROPS)
                {
                    // Dropped props saved below y = 0 are skipped, so they are neither rebuilt nor
                    // kept in WORLD_PROPS, and the next save leaves them out.
                    if (Saved_Props.SAVE_pos.y < 0 && Saved_Props.SAVE_itsDropedProps)
                    continue;
                    GAME_CORE.ENV.WORLD_PROPS.Add(
                        Saved_Props
                    );
                    // Only dropped props get a scene object built here; other props are just
                    // re-registered in the list.
                    if (Saved_Props.SAVE_itsDropedProps)
                        GAME_CORE.ENV.CreateNewWorldDropedPropsWOPrefabObjectFromSave(
                        Saved_Props
                        );
                }
            GAME_CORE.QUESTS.LoadSavedQuestData(OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA);
            GAME_CORE.WORLD_MAP.CompileMapIconsUI();

            // Long-trip and dev zones do not get the UC callbacks manager.
            if (!GAME_CORE.ZONE_SETUP.itsLongTrip && !GAME_CORE.ZONE_SETUP.itsDevZone)
                UCCallbacksManager.CreateAndInitialize();
            return true;
        }
    }
}
