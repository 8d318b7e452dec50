/*
 * Keeps a list of garage slots, each able to hold one owned car. Once the core is ready, it
 * rebuilds those cars from saved slot data, and on every later frame it writes their live state
 * back into the slot save fields. Update picks one of two load paths. The long-trip or dev-zone
 * path spawns only the active car at a fixed start point. The normal path spawns every unlocked
 * car into its slot and then places the active one. SetCarAsActive marks one slot active, and
 * _activeSlotCar is shared by loading, saving, garage exit, car storing and placement.
 */
using A_Game;
using MalbersAnimations.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game

{

    /// <summary>
    /// Expects _garageSlots and _cacheSaveLoadSlots to be filled from outside before the first
    /// ready frame. Cache entry i is paired with live slot i, so both lists must keep the same slot
    /// order.
    /// </summary>
    public class A_Garage : MonoBehaviour
    {

        //** Game Setup    
        [Header("Setup")]

        public A_GameCore CORE;
        /// <summary>
        /// EnterGarage moves the player to this transform's position.
        /// </summary>
        public Transform GarageEnterPoint;
        /// <summary>
        /// Shown by EnterGarage. Hidden on a normal exit or an in-car exit. After a death exit it
        /// is hidden later by the HideGo coroutine.
        /// </summary>
        public GameObject GarageModels;

        /// <summary>
        /// Order matters. TransferLoadData writes by index, and both free-slot searches walk from
        /// the front, so the first unlocked empty slot is always the one filled.
        /// </summary>
        public List<A_GarageSlots> _garageSlots = new List<A_GarageSlots>();
        /// <summary>
        /// Saved slot data staged for loading. It must not have more entries than _garageSlots,
        /// because entry i is written into _garageSlots[i].
        /// </summary>
        public List<A_GarageSlots> _cacheSaveLoadSlots = new List<A_GarageSlots>();


        //** Runtime   
        [Header("Runtime")]
        public A_Garage_EnterExit _activeGarage;
        /// <summary>
        /// When true during a normal load, the active car is placed at the current _activeGarage
        /// car exit. CompileLoadedData sets it back to false once it does that.
        /// </summary>
        public bool _activeCarFromTravel;        
        public Transform _exitJunkyardPoint;

        // **Activation        
        bool _loadingData, _loadedDada;

        /// <summary>
        /// Slot of the player's current active car. Both store steps, StoreNewCarToGarage,
        /// ActiveCarAfterGameLoading and ExitGarageFinalize read its fields directly, so it is
        /// expected to be set by loading or SetCarAsActive before they run.
        /// </summary>
        public A_GarageSlots _activeSlotCar;


        // ***************** GAME ***************

        void Start()
        {
        }
        /// <summary>
        /// Does the load once on the first ready frame. Because each load method finishes in the
        /// same call, the matching store step starts on the next frame and then repeats every
        /// frame. _loadingData stops a second load, and _loadedDada opens the store step.
        /// </summary>
        void Update()
        {
            // WORK ONLY WITH CARS
            if (!CORE.GAME_SETUP.GAME_useCars)
                return;

            // Until the core is ready, neither the load nor the store step runs, so the one-shot
            // load waits on this flag.
            if (!CORE.A_CORE.READY)
                return;

            // && binds tighter than ||. A long-trip zone always takes this branch, while a dev
            // zone takes it only when _cacheNewGame is false. For example, a dev zone with
            // _cacheNewGame true falls through to the normal load.
            if (CORE.ZONE_SETUP.itsLongTrip || CORE.ZONE_SETUP.itsDevZone && !CORE.A_CORE._cacheNewGame)
            {
                //// LOAD LONGTRIP SAVE
                //
                if (!_loadedDada && !_loadingData)
                {
                    // Set before the call. If the load never sets _loadedDada, this flag stays
                    // true and no branch starts another load.
                    _loadingData = true; // start loading process (1 Frame)
                    CompileLongTripCar();
                }
                else
                {
                    // if loaded, wait some time (end of load process (1 Frame))
                    if (_loadedDada)
                    {
                        // Refreshes only the active slot's save fields. The long-trip load spawned
                        // no other cars to save.
                        StoreLongTripCar();
                    }
                }
            }
            else // NORMAL SAVE 
            {
                //// LOAD GAME DATA
                //
                // waiting to load game
                //   LOAD PROCESS
                if (!_loadedDada && !_loadingData)
                {
                    _loadingData = true; // start loading process (1 Frame)
                    CompileLoadedData();
                }
                else
                {
                    // if loaded, wait some time (end of load process (1 Frame))
                    if (_loadedDada)
                    {
                        // Refreshes the save fields of every unlocked slot, each frame, from the
                        // live cars.
                        StoreSaveData();
                    }
                }
            }
        }
        /// <summary>
        /// Copies each cached save entry field by field into the live slot at the same index.
        /// Runtime fields such as VehicleGO, VehicleScript and Active are left alone. With an empty
        /// cache, the live slots keep the save values they already hold. It returns true in every
        /// case, so the callers' load bodies always run.
        /// </summary>
        bool TransferLoadData()
        {
            if (_cacheSaveLoadSlots.Count > 0)
            {
                // The counter pairs cache entry i with live slot i. Cache entries beyond the live
                // list size would make the indexer throw ArgumentOutOfRangeException.
                int _i = 0;
                foreach (A_GarageSlots _derData in _cacheSaveLoadSlots)
                {
                    _garageSlots[_i].SAVE_unlocked = _derData.SAVE_unlocked;
                    _garageSlots[_i].SAVE_ActiveVehicle = _derData.SAVE_ActiveVehicle;

                    _garageSlots[_i].SAVE_CAR_ID = _derData.SAVE_CAR_ID;
                    _garageSlots[_i].SAVE_CurGas = _derData.SAVE_CurGas;
                    _garageSlots[_i].SAVE_CurDamage = _derData.SAVE_CurDamage;

                    _garageSlots[_i].SAVE_CarWorldPos = _derData.SAVE_CarWorldPos;
                    _garageSlots[_i].SAVE_CarRotateY = _derData.SAVE_CarRotateY;

                    _garageSlots[_i].SAVE_STORAGE = _derData.SAVE_STORAGE;
                    _garageSlots[_i].SAVE_UPGRADES = _derData.SAVE_UPGRADES;

                    // next
                    _i += 1;
                }
            }

            return true;
        }
        /// <summary>
        /// Long-trip load. Chooses the first slot that has a saved car ID and is flagged active, or
        /// flags the first slot with a car if none is flagged. It then spawns that car alone at the
        /// fixed start point, restores its fuel, damage, storage and upgrade data, and records it
        /// in _activeSlotCar.
        /// </summary>
        void CompileLongTripCar()
        {
            if (TransferLoadData())
            {
                // SET DEFAULT ACTIVE CAR
                _activeSlotCar = null;

                // _activeSlotCar was cleared just above, so it stays null if no slot holds a car.
                // In that case no car is spawned.
                bool _carFound = false;
                // is any car active
                foreach (A_GarageSlots _slot in _garageSlots)
                {
                    // A slot counts as holding a car when SAVE_CAR_ID is not "". The first such
                    // slot that is also flagged active ends the search.
                    if (_slot.SAVE_CAR_ID != "" && _slot.SAVE_ActiveVehicle)
                    {
                        _carFound = true;
                        break;
                    }
                }
                // is not, first car active
                if (!_carFound)
                {
                    // Example: slots 0 and 1 have no ID, slot 2 has an ID, and none is flagged.
                    // Slot 2 gets SAVE_ActiveVehicle = true and becomes the car spawned below.
                    foreach (A_GarageSlots _slot in _garageSlots)
                    {
                        if (_slot.SAVE_CAR_ID != "")
                        {
                            _slot.SAVE_ActiveVehicle = true;
                            break;
                        }
                    }
                }

                // CreateVehicles
                foreach (A_GarageSlots _slot in _garageSlots)
                {
                    // The break at the end of this block means only the first matching slot is
                    // spawned, even if several are flagged active.
                    if (_slot.SAVE_CAR_ID != "" && _slot.SAVE_ActiveVehicle)
                    {
                        // The saved ID is resolved to item data, which supplies the prefab and the
                        // fuel capacity. Capacity is never taken from the save.
                        SO_Item_Data _ITEM = CORE.ENV.GetCorrectSODATA(_slot.SAVE_CAR_ID);

                        _slot.VehicleGO = CreateLongTripVehicleGO(_ITEM.Prefab);
                        _slot.VehicleScript = _slot.VehicleGO.GetComponent<A_VehicleMain>();

                        // Saved fuel goes to the controller first, and FUEL then copies the
                        // controller's values. This keeps both fuel views equal, for example 25 of
                        // 60.
                        _slot.VehicleScript._controller.fuelTank = _slot.SAVE_CurGas;
                        _slot.VehicleScript._controller.fuelTankCapacity = _ITEM.FuelMaxCapacity;
                        _slot.VehicleScript.FUEL.CurCapacity = _slot.VehicleScript._controller.fuelTank;
                        _slot.VehicleScript.FUEL.MaxCapacity = _slot.VehicleScript._controller.fuelTankCapacity;

                        _slot.VehicleScript.CAR_ITEM.itsMeCar = true;
                        _slot.VehicleScript.GarageSlot = _slot;

                        // Damage above zero clears repaired. Zero damage leaves repaired as the
                        // prefab has it.
                        if (_slot.SAVE_CurDamage > 0)
                        {
                            _slot.VehicleScript._controller.repaired = false;
                        }

                        _slot.VehicleScript._controller.GAME_CurDamage = _slot.SAVE_CurDamage;

                        _slot.VehicleScript.curDamage = _slot.SAVE_CurDamage;

                        // Each saved entry is rebuilt into item data through CreateDataFromSave
                        // and appended to the vehicle's storage. Upgrade entries are appended the
                        // same way below.
                        foreach (A_ItemData _data in _slot.SAVE_STORAGE)
                        {
                            _slot.VehicleScript.STORAGE_ITEM.DATA.Add(_data.CreateDataFromSave(CORE, _data, true));
                        }
                        foreach (A_ItemData _data in _slot.SAVE_UPGRADES)
                        {
                            _slot.VehicleScript.UPGRADE_ITEM.DATA.Add(_data.CreateDataFromSave(CORE, _data, true));
                        }

                        _slot.Active = _slot.SAVE_ActiveVehicle;
                        // Becomes the slot that StoreLongTripCar writes back every frame.
                        _activeSlotCar = _slot;

                        break;
                    }
                }


                // FINALIZE
                _loadedDada = true;


            }
        }
        /// <summary>
        /// Writes the active car's ID, fuel, damage, storage and upgrades into its slot. Position
        /// and yaw are not written, because the long-trip load places the car at a fixed start
        /// point instead. It needs _activeSlotCar and its VehicleScript to be set, and it returns
        /// true in every case.
        /// </summary>
        public bool StoreLongTripCar()
        {
            _activeSlotCar.SAVE_CAR_ID = _activeSlotCar.VehicleScript.CAR_ITEM.ITEM_DATA.ID;
            _activeSlotCar.SAVE_CurGas = _activeSlotCar.VehicleScript._controller.fuelTank;
            _activeSlotCar.SAVE_CurDamage = _activeSlotCar.VehicleScript.curDamage;

            _activeSlotCar.SAVE_STORAGE = _activeSlotCar.VehicleScript.STORAGE_ITEM.DATA;
            _activeSlotCar.SAVE_UPGRADES = _activeSlotCar.VehicleScript.UPGRADE_ITEM.DATA;

            return true;
        }
        /// <summary>
        /// Normal load. After copying the cache, it creates a hidden car, parked in its slot, for
        /// every unlocked slot with a saved ID, and restores fuel, damage, storage and applied
        /// upgrades. It then decides whether the active car goes to its saved world position, to
        /// the first helipad garage's car exit, or to the current garage's car exit after travel.
        /// </summary>
        void CompileLoadedData()
        {
            if (TransferLoadData())
            {
                // CreateVehicles
                bool _setActiveCarPosition = false;
                // Every slot is visited even after an active one is found, because all unlocked
                // cars must exist in their slots.
                foreach (A_GarageSlots _slot in _garageSlots)
                {
                    // A saved unlock only turns _unlocked on. A slot already unlocked at runtime
                    // stays unlocked even if the save says otherwise.
                    if (_slot.SAVE_unlocked)
                    {
                        _slot._unlocked = true;
                    }

                    // Locked slots get no car even if a car ID was saved for them.
                    if (_slot._unlocked && _slot.SAVE_CAR_ID != "")
                    {
                        SO_Item_Data _ITEM = CORE.ENV.GetCorrectSODATA(_slot.SAVE_CAR_ID);

                        // CreateVehicleGO parents the car to the slot transform and leaves it
                        // inactive. Only the directly placed active car is unparented below.
                        _slot.VehicleGO = CreateVehicleGO(_ITEM.Prefab, _slot);
                        _slot.VehicleScript = _slot.VehicleGO.GetComponent<A_VehicleMain>();

                        _slot.VehicleScript._controller.fuelTank = _slot.SAVE_CurGas;
                        _slot.VehicleScript._controller.fuelTankCapacity = _ITEM.FuelMaxCapacity;
                        _slot.VehicleScript.FUEL.CurCapacity = _slot.VehicleScript._controller.fuelTank;
                        _slot.VehicleScript.FUEL.MaxCapacity = _slot.VehicleScript._controller.fuelTankCapacity;


                        _slot.VehicleScript.CAR_ITEM.itsMeCar = true;
                        _slot.VehicleScript.GarageSlot = _slot;

                        if (_slot.SAVE_CurDamage > 0)
                        {
                            _slot.VehicleScript._controller.repaired = false;
                        }

                        _slot.VehicleScript._controller.GAME_CurDamage = _slot.SAVE_CurDamage;                        

                        _slot.VehicleScript.curDamage = _slot.SAVE_CurDamage;


                        // STORAGE
                        foreach (A_ItemData _data in _slot.SAVE_STORAGE)
                        {
                            _slot.VehicleScript.STORAGE_ITEM.DATA.Add(_data.CreateDataFromSave(CORE, _data, true));
                        }

                        // UPGRADES
                        foreach (A_ItemData _data in _slot.SAVE_UPGRADES)
                        {
                            _slot.VehicleScript.UPGRADE_ITEM.DATA.Add(_data.CreateDataFromSave(CORE, _data, true));
                        }

                        // APPLY UPGRADES                                            
                        _slot.VehicleScript.UpgradeCompileLoadedUpgradeData(_slot);

                        // D - ACTIVE BY DEFAULT
                        _slot.Active = _slot.SAVE_ActiveVehicle;

                        // Inactive cars stay parked and hidden in their slots with their waypoint
                        // hidden. Active ones are placed or queued for placement.
                        if (_slot.Active)
                        {
                            // Three cases. A saved height of 499 or more without travel defers
                            // placement to the first helipad's garage. Travel defers placement to
                            // the current garage. Otherwise the car is placed at its saved
                            // position plus its ground offset, with the saved yaw. Example: y 510
                            // with no travel takes the helipad route, while y 12 with no travel is
                            // placed here.
                            if (_slot.SAVE_CarWorldPos.y >= 499 && !_activeCarFromTravel)
                            {
                                _setActiveCarPosition = true;
                            }
                            else
                            {
                                if (_activeCarFromTravel)
                                {
                                    _setActiveCarPosition = true;
                                }
                                else
                                {
                                    _slot.VehicleGO.transform.position = _slot.SAVE_CarWorldPos + _slot.VehicleScript.CorrectCarGroundPos;
                                    _slot.VehicleGO.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, _slot.SAVE_CarRotateY, 0));
                                    _slot.VehicleGO.gameObject.transform.SetParent(null);
                                }
                            }

                            // If several slots were saved as active, each one passes here and the
                            // last one ends up in _activeSlotCar. SetCarAsActive below then leaves
                            // only that slot active.
                            _slot.GO_SignActiveVehicle.SetActive(true);
                            _activeSlotCar = _slot;
                        }
                        else
                        {
                            // Hides a parked car's waypoint, but only when the vehicle has one.
                            if (_slot.VehicleScript.CarWaypoint != null)
                            {
                                RenroRix_tool_vars.ActiveObject(_slot.VehicleScript.CarWaypoint.gameObject, false);
                            }
                            // Active SIGN
                            _slot.GO_SignActiveVehicle.SetActive(false);
                        }
                    }
                }

                // slots loaded, set first activated car
                if (SetCarAsActive(_activeSlotCar))
                {
                    // Reached only when the active car was not placed directly from its saved
                    // position above.
                    if (_setActiveCarPosition)
                    {
                        // Same test as in the loop, so the height rule still decides between the
                        // helipad route and the travel route.
                        if (_activeSlotCar.SAVE_CarWorldPos.y >= 499 && !_activeCarFromTravel)
                        {
                            // Needs at least one helipad with a garage assigned. Otherwise the
                            // active car stays hidden in its slot.
                            if (CORE.HELIPADs.Count > 0 && CORE.HELIPADs[0].helipadCarGarage)
                            {
                                // PlaceCarAfterTravel reads _activeGarage for the car exit point,
                                // so the garage must be set before the call.
                                _activeGarage = CORE.HELIPADs[0].helipadCarGarage;
                                PlaceCarAfterTravel();
                            }
                        }
                        else
                        {
                            if (_activeCarFromTravel)
                            {
                                // Cleared before placing, so a later load does not repeat the
                                // travel placement.
                                _activeCarFromTravel = false;
                                PlaceCarAfterTravel();
                            }
                        }
                    }
                }

                // FINALIZE
                _loadedDada = true;
            }
        }
        /// <summary>
        /// Runs every frame after a normal load. It first resolves pending unlocks. Then, for each
        /// unlocked slot, it writes the Active flag and, when a car exists, the car's live ID,
        /// fuel, damage, world position, yaw, storage and upgrades. Locked slots keep their old car
        /// fields. It returns true in every case.
        /// </summary>
        public bool StoreSaveData()
        {
            foreach (A_GarageSlots _slot in _garageSlots)
            {

                // A slot that needs unlocking opens once its required script reports _done.
                // Nothing here ever locks a slot again.
                if (_slot._requireUnlock && _slot._requiredScript != null && _slot._requiredScript._done)
                {
                    _slot._unlocked = true;
                }

                // The unlock state is saved for every slot, whether or not it holds a car.
                _slot.SAVE_unlocked = _slot._unlocked;

                if (_slot._unlocked)
                {
                    _slot.SAVE_ActiveVehicle = _slot.Active;

                    // An unlocked slot with no car keeps its last car fields. RemoveCarFromGarage
                    // resets them when a car leaves.
                    if (_slot.VehicleGO != null)
                    {
                        _slot.SAVE_CAR_ID = _slot.VehicleScript.CAR_ITEM.ITEM_DATA.ID;
                        _slot.SAVE_CurGas = _slot.VehicleScript._controller.fuelTank;
                        _slot.SAVE_CurDamage = _slot.VehicleScript.curDamage;

                        // The position is saved even for cars parked in slots. On load it is used
                        // only for the active car.
                        _slot.SAVE_CarWorldPos = _slot.VehicleGO.transform.position;
                        // Only the yaw is kept. The load rebuilds rotation as Euler(0, yaw, 0), so
                        // pitch and roll are lost.
                        _slot.SAVE_CarRotateY = _slot.VehicleGO.transform.rotation.eulerAngles.y;

                        _slot.SAVE_STORAGE = _slot.VehicleScript.STORAGE_ITEM.DATA;
                        _slot.SAVE_UPGRADES = _slot.VehicleScript.UPGRADE_ITEM.DATA;
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// True as soon as one unlocked slot has no car. StoreNewCarToGarage uses the same test to
        /// pick its slot.
        /// </summary>
        public bool ItsAnyFreeGarageSlot()
        {
            foreach (A_GarageSlots _slot in _garageSlots)
            {
                if (_slot._unlocked && _slot.VehicleGO == null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Clears the slot's runtime references and active sign, and resets its save fields to an
        /// empty ID, zero fuel, zero damage, zero position and empty lists. The load paths skip a
        /// slot with an empty ID, so the car is not rebuilt. It does not destroy the car object;
        /// SellScrapCar does that. It returns true in every case.
        /// </summary>
        public bool RemoveCarFromGarage(A_GarageSlots _slot)
        {
            _slot.Active = false;
            _slot.VehicleGO = null;
            _slot.VehicleScript = null;
            _slot.GO_SignActiveVehicle.SetActive(false);

            _slot.SAVE_CAR_ID = "";
            _slot.SAVE_CurGas = 0;
            _slot.SAVE_CurDamage = 0;

            _slot.SAVE_CarWorldPos = Vector3.zero;
            _slot.SAVE_CarRotateY = 0;

            _slot.SAVE_STORAGE.Clear();
            _slot.SAVE_UPGRADES.Clear();

            return true;
        }
        /// <summary>
        /// Sells or scraps the car the core reports as current. It checks whether the car may be
        /// sold, clears its slot if it is owned, makes the player exit, stops radios, then pays
        /// credits or grants scrap items, skill and a collectible count, and finally destroys the
        /// car. A refused sale also returns true, so the result does not tell refusal from success.
        /// </summary>
        public bool SellScrapCar(A_GarageSlots _slot, A_ConfirmNotifyType _type)
        {
            // The car acted on always comes from the core's CurVehicle. _slot is used only for the
            // owned-car check and for clearing the slot.
            A_VehicleMain _VehicleScript = RenroRix_tool_vars.GetCore().CurVehicle;

            // IF PLAYER IN CAR
            if (!_VehicleScript.CAR_ITEM.itsMeCar)
            {
                if (!CanSellThisCar(_VehicleScript))
                {
                    if (_type == A_ConfirmNotifyType.SellCar)
                    {
                        RenroRix_tool_vars.GetCore().UI.Warning_CannotSellThisCar();
                    }
                    if (_type == A_ConfirmNotifyType.ScrapCar)
                    {
                        RenroRix_tool_vars.GetCore().UI.Warning_CannotScrapThisCar();
                    }
                    // The matching warning is shown, and the method returns before the exit, the
                    // rewards and the destroy.
                    return true;
                }

                RenroRix_tool_vars.GetCore().PLAYER_INTERACT.ExitVehicle(true, true);
            }
            // IF PLAYER NOT IN CAR
            else
            {
                if (!CanSellThisCar(_slot))
                {
                    if (_type == A_ConfirmNotifyType.SellCar)
                    {
                        RenroRix_tool_vars.GetCore().UI.Warning_CannotSellThisCar();
                    }
                    if (_type == A_ConfirmNotifyType.ScrapCar)
                    {
                        RenroRix_tool_vars.GetCore().UI.Warning_CannotScrapThisCar();
                    }
                    return true;
                }

                // RemoveCarFromGarage always returns true, so the exit always follows the slot
                // clearing.
                if (RemoveCarFromGarage(_slot))
                {
                    RenroRix_tool_vars.GetCore().PLAYER_INTERACT.ExitVehicle(true, true);
                }
            }

            // STOP GPS/RADIO
            CORE.StopAllRadios(null);

            // GET REWARDS
            if (_type == A_ConfirmNotifyType.SellCar)
            {


                // The value is computed from the live car before it is destroyed at the end of the
                // method.
                int _value = _VehicleScript.CAR_ITEM.ITEM_DATA.GetCarSellValue(_VehicleScript);

                RenroRix_tool_vars.GetCore().PlayerStats.UpdateCredits(_value);
                RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(
                    A_notifyType.Credits,
                    RenroRix_tool_vars.GetCore().PlayerStats.CreditsSO,
                    null,
                    null,
                    _value,
                    true,
                    null,
                    null,
                    _worldMapIconType.Default,
                    A_notifyTypePerkType.none);

                RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO._sell.Play();
            }

            if (_type == A_ConfirmNotifyType.ScrapCar)
            {

                // ADD SCRAP ITEMS
                if (_VehicleScript.CAR_ITEM.ITEM_DATA._scrapData != null)
                {
                    // RANDOM SCRAP STORAGE
                    if (_VehicleScript.CAR_ITEM.ITEM_DATA._scrapData._randomStorageData != null)
                    {
                        // Random scrap contents are generated into a fresh list. Each generated
                        // item is added with its own AID_Units. When no random data exists, the
                        // fixed scrap list is used with each entry's _units.
                        List<A_ItemData> _cacheItemList = new List<A_ItemData>();
                        if (CORE.GAME_SETUP.CreateRandomStorageContent(CORE, _VehicleScript.CAR_ITEM.ITEM_DATA._scrapData._randomStorageData._data, _cacheItemList))
                        {
                            foreach (A_ItemData _item in _cacheItemList)
                            {
                                RenroRix_tool_vars.GetCore().UI.GlobalResources.AddToInventory(true, _item, 0, _item.AID_Units, true);
                            }
                        }
                    }
                    // DEFAULT STORAGE
                    else
                    {
                        foreach (_wo_interact_required_item _item in _VehicleScript.CAR_ITEM.ITEM_DATA._scrapData._scrapItems)
                        {
                            RenroRix_tool_vars.GetCore().UI.GlobalResources.AddToInventory(true, _item._item.CreateNewItemDataFromSO(RenroRix_tool_vars.GetCore(), _liquidType.None, null, null, 0, false), 0, _item._units, true);
                        }
                    }
                }
                else
                {
                    // With no scrap data, no items are given, but skill, collectible and sound
                    // still follow.
                    Debug.Log("THIS ITEM NOT HAVE SCRAP DATA!!!");
                }

                // ADD SKILLS
                if (_VehicleScript.CAR_ITEM.ITEM_DATA.CAR_SCRAP_SKILLUP != null)
                {
                    // Skill is granted only when the item defines a scrap skill-up.
                    RenroRix_tool_vars.GetCore().PlayerStats.UpdateSkill(null, _VehicleScript.CAR_ITEM.ITEM_DATA.CAR_SCRAP_SKILLUP._skill, _VehicleScript.CAR_ITEM.ITEM_DATA.CAR_SCRAP_SKILLUP._skillUp);
                }

                // UPDATE COLLECTIBLES
                RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.ScrapVehicles, 1);
                // Scrapping ends with the metal craft sound. Selling uses the _sell sound instead.
                RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO.PlaySpecialCraft(RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO.CRAFT._metal);
            }

            // DESTROY CAR
            Destroy(_VehicleScript.gameObject);

            return true;
        }
        /// <summary>
        /// A car may be sold, scrapped or stored only when its item sub-family is canSell. This
        /// overload reaches the item through the slot's vehicle, so the slot must hold a car.
        /// </summary>
        public bool CanSellThisCar(A_GarageSlots _slot)
        {
            if (_slot.VehicleScript.CAR_ITEM.ITEM_DATA._itemSubFamily != _item_subFamily.canSell)
                return false;

            return true;
        }
        /// <summary>
        /// Same test as the slot overload, taken directly from a vehicle. StoreCar and non-owned
        /// cars in SellScrapCar use this one.
        /// </summary>
        public bool CanSellThisCar(A_VehicleMain _VehicleScript)
        {
            if (_VehicleScript.CAR_ITEM.ITEM_DATA._itemSubFamily != _item_subFamily.canSell)
                return false;

            return true;
        }

        /// <summary>
        /// Consumes a delivered car. It stops radios, makes the player exit, grants scrap items and
        /// skill the same way scrapping does, adds one perk point with a notification, raises the
        /// delivery collectible count, raises the world faction's reputation value by 500 and
        /// destroys the car. It does not check or change any garage slot, and it returns true in
        /// every case.
        /// </summary>
        public bool DeliveryCar(A_VehicleMain _veh)
        {
            // STOP GPS/RADIO
            CORE.StopAllRadios(null);

            // EXIT CAR
            RenroRix_tool_vars.GetCore().PLAYER_INTERACT.ExitVehicle(true, true);

            // ADD SCRAP ITEMS
            if (_veh.CAR_ITEM.ITEM_DATA._scrapData != null)
            {
                // RANDOM SCRAP STORAGE
                if (_veh.CAR_ITEM.ITEM_DATA._scrapData._randomStorageData != null)
                {
                    // Random content goes into a fresh list first, and is added to inventory only
                    // if generation reports success.
                    List<A_ItemData> _cacheItemList = new List<A_ItemData>();
                    if (CORE.GAME_SETUP.CreateRandomStorageContent(CORE, _veh.CAR_ITEM.ITEM_DATA._scrapData._randomStorageData._data, _cacheItemList))
                    {
                        foreach (A_ItemData _item in _cacheItemList)
                        {
                            RenroRix_tool_vars.GetCore().UI.GlobalResources.AddToInventory(true, _item, 0, _item.AID_Units, true);
                        }
                    }
                }
                // DEFAULT STORAGE
                else
                {
                    foreach (_wo_interact_required_item _item in _veh.CAR_ITEM.ITEM_DATA._scrapData._scrapItems)
                    {
                        RenroRix_tool_vars.GetCore().UI.GlobalResources.AddToInventory(true, _item._item.CreateNewItemDataFromSO(RenroRix_tool_vars.GetCore(), _liquidType.None, null, null, 0, false), 0, _item._units, true);
                    }
                }
            }
            else
            {
                Debug.Log("THIS ITEM NOT HAVE SCRAP DATA!!!");
            }

            // ADD SKILLS
            if (_veh.CAR_ITEM.ITEM_DATA.CAR_SCRAP_SKILLUP != null)
            {
                RenroRix_tool_vars.GetCore().PlayerStats.UpdateSkill(null, _veh.CAR_ITEM.ITEM_DATA.CAR_SCRAP_SKILLUP._skill, _veh.CAR_ITEM.ITEM_DATA.CAR_SCRAP_SKILLUP._skillUp);
            }

            // ADD PERSPOINT
            RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.PerkPoints += 1;
            // The notification count of 1 matches the single perk point just added.
            RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(
                    A_notifyType.AquirePerks,
                    null,
                    null,
                    null,
                    1,
                    true,
                    null,
                    null,
                    _worldMapIconType.Default,
                    A_notifyTypePerkType.fromDeliveryCar);

            // UPDATE COLLECTIBLES
            RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.DeliveryCarsTruck, 1);

            // FACTION IMPROVE
            RenroRix_tool_vars.GetCore().PlayerStats.SetReputationValue(RenroRix_tool_vars.GetCore().PlayerStats.GetWorldFaction(), 500);

            // SOUND
            RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO.PlaySpecialCraft(RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO.CRAFT._metal);

            // DESTROY CAR
            Destroy(_veh.gameObject);

            return true;
        }
        /// <summary>
        /// Moves the driven car into the first free slot. It refuses with a warning when no
        /// unlocked slot is free or the car is not canSell. Otherwise it plays a sound, makes the
        /// player exit, creates a copy in the slot, notifies, stops radios and destroys the
        /// original. It returns true even when refused.
        /// </summary>
        public bool StoreCar(A_VehicleMain _veh)
        {
            // IF THERE IS ANY GARAGE SLOT
            if (!ItsAnyFreeGarageSlot())
            {
                CORE.UI.Warning_ThereIsNoSpaceInInventory(_inventoryType.Garage);
                // The free-slot check comes first, so a full garage warns about space even for a
                // car that could not be stored anyway.
                return true;
            }

            // IF CAN SELL
            if (!CanSellThisCar(_veh))
            {
                RenroRix_tool_vars.GetCore().UI.Warning_CannotStoreThisCar();
                return true;
            }

            // send quest store car
            bool _memOnQuest = RenroRix_tool_vars.GetCore().QUESTS.CheckPosibleQuestProgres(_questType.StoreAnyCarToGarage, null, 1);

            // PLAYER EXIT OUT FROM CAR
            CORE.A_CORE.MASTER_AUDIO._buy.Play();
            // The player exits before the copy is made. The next call passes the quest check
            // result as _setActive, so the copy becomes the active car only when that check
            // returned true.
            RenroRix_tool_vars.GetCore().PLAYER_INTERACT.ExitVehicle(true, true);

            // CREATE CAR
            CORE.GARAGE.StoreNewCarToGarage(_veh.CAR_ITEM.ITEM_DATA._globalResources, _memOnQuest, _veh, null);

            // NOTIFY
            CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Item, _veh.CAR_ITEM.ITEM_DATA._globalResources, null, _veh.CAR_ITEM, 1, true);

            // STOP GPS/RADIO
            CORE.StopAllRadios(null);

            // DESTROY
            Destroy(_veh.gameObject);

            return true;
        }
        /// <summary>
        /// Fills the first unlocked empty slot with a new hidden car built from the item prefab.
        /// The car gets full fuel unless _fromCar is given, in which case its fuel, damage, storage
        /// and colour carry over. A MaterialChanger can also supply the colour. Returns the filled
        /// slot, or null when no slot is free, in which case nothing is created.
        /// </summary>
        public A_GarageSlots StoreNewCarToGarage(SO_Item_Data ITEM, bool _setActive, A_VehicleMain _fromCar = null, MaterialChanger _fromMaterialChanger = null)
        {
            A_GarageSlots _GarageSlot = null;

            foreach (A_GarageSlots _slot in _garageSlots)
            {
                if (_slot._unlocked && _slot.VehicleGO == null)
                {
                    _slot.Active = _setActive;
                    _slot.VehicleGO = CreateVehicleGO(ITEM.Prefab, _slot); // first set to default '0' point
                    _slot.VehicleScript = _slot.VehicleGO.GetComponent<A_VehicleMain>();

                    // FUEL                 
                    _slot.VehicleScript._controller.fuelTankCapacity = ITEM.FuelMaxCapacity;
                    // Starts full. Example: FuelMaxCapacity 60 gives fuelTank 60, and a source car
                    // with 12 left then overrides it to 12. FUEL copies the final controller
                    // values.
                    _slot.VehicleScript._controller.fuelTank = ITEM.FuelMaxCapacity;

                    if (_fromCar != null)
                    {
                        _slot.VehicleScript._controller.fuelTank = _fromCar._controller.fuelTank;
                    }

                    _slot.VehicleScript.FUEL.CurCapacity = _slot.VehicleScript._controller.fuelTank;
                    _slot.VehicleScript.FUEL.MaxCapacity = _slot.VehicleScript._controller.fuelTankCapacity;

                    // DAMAGE
                    if (_fromCar != null)
                    {
                        // Damage above zero clears repaired. The controller and script damage
                        // values are copied separately from the source car.
                        if (_fromCar.curDamage > 0)
                        {
                            _slot.VehicleScript._controller.repaired = false;
                        }
                        _slot.VehicleScript._controller.GAME_CurDamage = _fromCar._controller.GAME_CurDamage;
                        _slot.VehicleScript.curDamage = _fromCar.curDamage;
                    }


                    // SETUP
                    _slot.VehicleScript.CAR_ITEM.itsMeCar = true;
                    _slot.VehicleScript.GarageSlot = _slot;

                    // ACTIVITY
                    if (_setActive)
                    {
                        // if there is another car, deactive old car and set to the slot else where the car was
                        if (_activeSlotCar.VehicleGO != null)
                        {
                            // The previous active car is parked back in its own slot at its ground
                            // offset, facing the slot's forward, with the engine off, before the
                            // new car takes the active flag.
                            _activeSlotCar.VehicleGO.transform.SetParent(_activeSlotCar.Slot);
                            _activeSlotCar.VehicleGO.transform.localPosition = _activeSlotCar.VehicleScript.CorrectCarGroundPos;
                            _activeSlotCar.VehicleGO.transform.rotation = Quaternion.LookRotation(_activeSlotCar.Slot.forward);
                            _activeSlotCar.VehicleScript._controller.engineRunning = false;
                        }

                        // SetCarAsActive returns true in every case, so the sign is always set
                        // here.
                        if (SetCarAsActive(_slot))
                        {
                            // Active SIGN
                            _slot.GO_SignActiveVehicle.SetActive(_slot.Active);
                        }
                    }
                    else // SET OTHER TO DEAVCITVE STATUS
                    {
                        // A car stored without being made active only has its sign matched to its
                        // false Active flag.
                        _slot.GO_SignActiveVehicle.SetActive(_slot.Active);
                    }


                    // STORAGE                        
                    if (_fromCar != null)
                    {
                        // The source car's storage data is assigned to the new car. Its colour
                        // material index is then turned into a colour upgrade item.
                        _slot.VehicleScript.STORAGE_ITEM.DATA = _fromCar.STORAGE_ITEM.DATA;
                        // UPGRADES
                        _slot.VehicleScript.UpgradeCreateCarColorItem(_slot, _fromCar.UpgradeGetCarColorMaterialIndex());
                    }
                    // color
                    if (_fromMaterialChanger != null)
                    {
                        // A MaterialChanger colour is applied after any _fromCar colour, so when
                        // both are given this one is applied last.
                        _slot.VehicleScript.UpgradeCreateCarColorItem(_slot, UpgradeGetCarColorMaterialIndex(_fromMaterialChanger));
                    }

                    _GarageSlot = _slot;

                    // Only one slot is filled per call.
                    break; // break!!!
                }
            }

            // FIX JUST IN CASE for the moment garage is open
            if (_activeGarage != null)
            {
                // With a garage open, every car is re-parked in its slot and shown, including the
                // new one that CreateVehicleGO left hidden.
                SetAllCarsToHisGarageSlots();
            }

            return _GarageSlot;
        }

        /// <summary>
        /// Returns 0 when no MaterialChanger is given. Otherwise returns its current material
        /// index.
        /// </summary>
        int UpgradeGetCarColorMaterialIndex(MaterialChanger CarColorMaterial)
        {
            if (CarColorMaterial == null)
            {
                return 0;
            }
            else
            {
                return CarColorMaterial.CurrentMaterialIndex();
            }
        }

        /// <summary>
        /// Shows the active car. The normal load creates every car inactive, so something must call
        /// this for the active car to appear.
        /// </summary>
        public void ActiveCarAfterGameLoading()
        {
            if (_activeSlotCar.VehicleGO != null)
            {
                _activeSlotCar.VehicleGO.SetActive(true);
            }
        }
        /// <summary>
        /// Turns off every slot's sign, waypoint and Active flag. Then, only if the given slot
        /// holds a car, it marks that slot active, stores it in _activeSlotCar, shows its sign and
        /// flags the car as owned. In zones where driving is not allowed, the car is hidden. For an
        /// empty slot, all slots end up inactive and _activeSlotCar keeps its previous value.
        /// Returns true in every case.
        /// </summary>
        bool SetCarAsActive(A_GarageSlots _slot)
        {
            // ALL DEACTIVE
            DeactiveAllSign();
            // SETUP ACTIVE CAR
            foreach (A_GarageSlots _slot1 in _garageSlots)
            {
                _slot1.Active = false;
            }
            //
            if (_slot.VehicleGO != null)
            {
                _slot.Active = true;
                _activeSlotCar = _slot;

                _slot.GO_SignActiveVehicle.SetActive(true);
                _slot.VehicleScript.CAR_ITEM.itsMeCar = true;

                // Hides the car in no-drive zones. Callers that show it again afterwards, such as
                // DriveBuyedCar, override this.
                if (!CORE.ZONE_SETUP.canDriveHere)
                {
                    _slot.VehicleGO.SetActive(false);
                }
            }

            return true;
        }
        /// <summary>
        /// Turns off every slot's active sign, and hides a waypoint only where a vehicle and its
        /// waypoint exist. Returns true in every case.
        /// </summary>
        bool DeactiveAllSign()
        {
            foreach (A_GarageSlots _slot in _garageSlots)
            {
                // Active SIGN
                _slot.GO_SignActiveVehicle.SetActive(false);
                // Active CarWaypoint      
                if (_slot.VehicleScript != null && _slot.VehicleScript.CarWaypoint != null)
                {
                    RenroRix_tool_vars.ActiveObject(_slot.VehicleScript.CarWaypoint.gameObject, false);
                }
            }
            return true;
        }
        /// <summary>
        /// Instantiates the prefab under the slot transform and keeps its world position. It then
        /// sets the local position to the vehicle's ground offset and faces the slot's forward. The
        /// new car starts inactive, so callers decide when it is shown.
        /// </summary>
        GameObject CreateVehicleGO(GameObject _go, A_GarageSlots _slot)
        {            
            var _godata = Instantiate(_go, _slot.Slot, true);
            // ADD OFFSET BECAUSE OF GROUND    
            _godata.transform.localPosition = _godata.GetComponent<A_VehicleMain>().CorrectCarGroundPos;
            _godata.transform.rotation = Quaternion.LookRotation(_slot.Slot.forward);
            _godata.SetActive(false);
            return _godata;
        }
        /// <summary>
        /// Spawns with no parent, so the local position is the world position. In a long-trip zone
        /// it is the long-trip start point plus the ground offset; anywhere else it is the dev-zone
        /// start point plus the offset. Rotation is identity, and the instance is left active.
        /// </summary>
        GameObject CreateLongTripVehicleGO(GameObject _go)
        {
            var _godata = Instantiate(_go, null, true);
            _godata.transform.localPosition = 
                CORE.ZONE_SETUP.itsLongTrip ? 
                    CORE.GAME_SETUP.CAR_LONGTRIP_START_POS + _godata.GetComponent<A_VehicleMain>().CorrectCarGroundPos
                    :
                    CORE.GAME_SETUP.CAR_DEVZONE_START_POS + _godata.GetComponent<A_VehicleMain>().CorrectCarGroundPos;
                // global pos
            _godata.transform.rotation = Quaternion.identity;
            return _godata;
        }
        /// <summary>
        /// Parks every existing car back in its slot with the engine stopped and shows it, even a
        /// car that was out in the world. EnterGarage calls it, and StoreNewCarToGarage calls it
        /// while a garage is open. Returns true in every case.
        /// </summary>
        public bool SetAllCarsToHisGarageSlots()
        {
            foreach (A_GarageSlots _slot in _garageSlots)
            {
                if (_slot.VehicleGO != null)
                {
                    _slot.VehicleScript._controller.engineRunning = false;

                    _slot.VehicleGO.transform.SetParent(_slot.Slot);
                    _slot.VehicleGO.transform.localPosition = _slot.VehicleScript.CorrectCarGroundPos;
                    _slot.VehicleGO.transform.rotation = Quaternion.LookRotation(_slot.Slot.forward);                    

                    _slot.VehicleGO.SetActive(true);
                }
            }

            return true;
        }

        /// <summary>
        /// Refused with a warning, returning false, while the quest states contain
        /// BlockEnterToGarage. Otherwise it switches off travelled-distance counting before moving
        /// the player, fades from full dark, records the garage used, shows the models, flags the
        /// player underground and parks all cars. It then moves the player to the entry point and
        /// starts canCalculateTraveledWait on PlayerStats.
        /// </summary>
        public bool EnterGarage(A_Garage_EnterExit _fromGarage)
        {
            if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.BlockEnterToGarage))
            {
                CORE.UI.Warning_ActionNotAllowed();
                return false;
            }

            CORE.PLAYER_INTERACT.PlayAudio(_sound_family.openGarage);

            CORE.PlayerStats.canCalculateTraveled = false;

            CORE.UI.DarkOverlay._this.alpha = 1f;
            CORE.UI.DarkOverlay.Hide(1f);

            // Recorded here because the exit methods read its exit points. They clear it when they
            // finish.
            _activeGarage = _fromGarage;
            GarageModels.SetActive(true);

            CORE._PlayerInUndeground = true;

            SetAllCarsToHisGarageSlots();

            // PLAYER POS
            CORE.PLAYER.transform.position = GarageEnterPoint.position;            

            CORE.PlayerStats.StartCoroutine(CORE.PlayerStats.canCalculateTraveledWait());

            return true;
        }
        /// <summary>
        /// Plays the close sound and runs the full exit: fade, underground flag cleared, player
        /// moved and models hidden.
        /// </summary>
        public void ExitGarage()
        {
            CORE.PLAYER_INTERACT.PlayAudio(_sound_family.closeGarage);

            ExitGarageFinalize();
        }
        /// <summary>
        /// Runs the exit steps for travel, which skip the fade, the underground reset and the
        /// player move. _activeGarage must be set first, because the active car is moved to its car
        /// exit point.
        /// </summary>
        public void PlaceCarAfterTravel()
        {
            ExitGarageFinalize(false, true);
        }
        /// <summary>
        /// The flags choose the steps. A normal exit fades, clears the underground flag, moves the
        /// player and hides the models. fromDie skips the fade and the player move, and hides the
        /// models after a delay. fromTravel skips the fade, the underground reset and the player
        /// move. The active car, if it exists, is moved to the car exit where driving is allowed
        /// and hidden where it is not. _activeGarage is then cleared.
        /// </summary>
        public void ExitGarageFinalize(bool fromDie = false, bool fromTravel = false)
        {
            if (!fromDie && !fromTravel)
            {
                CORE.UI.DarkOverlay._this.alpha = 1f;
                CORE.UI.DarkOverlay.Hide(1f);
            }

            if (!fromTravel)
            {
                CORE._PlayerInUndeground = false;
            }


            if (!fromDie && !fromTravel)
            {
                CORE.PLAYER.transform.position = _activeGarage.ExitPoint.position;
            }

            // SET ACTIVE CAR POSIITON
            if (_activeSlotCar.VehicleGO != null)
            {
                if (!CORE.ZONE_SETUP.canDriveHere)
                {                    
                    _activeSlotCar.VehicleGO.SetActive(false);
                }

                // THIS CAR CAN BE ACTIVE ON THIS ZONE
                if (CORE.ZONE_SETUP.canDriveHere)
                {
                    // The car is placed at the exit point plus its ground offset, faces the exit's
                    // forward, and is unparented from its slot so it stays in the world.
                    _activeSlotCar.VehicleGO.transform.position = _activeGarage.ExitCarPoint.position + _activeSlotCar.VehicleScript.CorrectCarGroundPos;
                    _activeSlotCar.VehicleGO.gameObject.transform.rotation = Quaternion.LookRotation(_activeGarage.ExitCarPoint.forward);
                    _activeSlotCar.VehicleGO.gameObject.transform.SetParent(null);
                }
            }

            // DIE FIX
            if (fromDie)
            {
                // Runs on this component, so the models are hidden after the wait only while this
                // component is active.
                StartCoroutine(HideGo());
            }

            if (!fromDie)
            {
                GarageModels.SetActive(false);
            }

            // Cleared last, because the steps above still read its exit points.
            _activeGarage = null;
        }
        /// <summary>
        /// Waits RenroRix_tool_vars.WAIT_3_SEC, then hides the garage models.
        /// </summary>
        IEnumerator HideGo()
        {
            yield return RenroRix_tool_vars.WAIT_3_SEC;
            GarageModels.SetActive(false);
        }
        /// <summary>
        /// Leaves the garage driving the car behind _interact. It moves the player and the car root
        /// to the exit points and unparents the car. Unless heading to a long trip, the player
        /// enters the car. It then hides the models, clears _activeGarage and makes the car's slot
        /// active. For a long trip, CORE.LongTrip runs only after the slot is made active.
        /// </summary>
        public void ExitGarageInCar(vp_Interactable _interact, bool _ToLongTrip)
        {
            CORE.PlayerStats.canCalculateTraveled = false;

            CORE.UI.DarkOverlay._this.alpha = 1f;
            CORE.UI.DarkOverlay.Hide(1f);

            CORE._PlayerInUndeground = false;

            CORE.PLAYER.transform.position = _activeGarage.ExitPoint.position;

            // The ground offset comes from the A_VehicleMain on MyModel, while the move applies to
            // _root, so both must belong to the same car.
            _interact._root.gameObject.transform.position = _activeGarage.ExitCarPoint.position + _interact.MyModel.GetComponent<A_VehicleMain>().CorrectCarGroundPos;
            _interact._root.gameObject.transform.rotation = Quaternion.LookRotation(_activeGarage.ExitCarPoint.forward);
            _interact._root.gameObject.transform.SetParent(null);

            // ACTIVE AGAIN CAR
            if (!_ToLongTrip) { CORE.PLAYER_INTERACT.EnterVehicle(_interact.MyModel.GetComponent<A_VehicleMain>()); }
            
            GarageModels.SetActive(false);

            _activeGarage = null;

            // Needs GarageSlot on the vehicle. Every spawn path here sets it, so only garage cars
            // qualify.
            if (SetCarAsActive(_interact.MyModel.GetComponent<A_VehicleMain>().GarageSlot))
            {                        
                if (_ToLongTrip)
                {
                    CORE.LongTrip(_ToLongTrip);
                }
            }

            CORE.PlayerStats.StartCoroutine(CORE.PlayerStats.canCalculateTraveledWait());
        }

        /// <summary>
        /// Places the slot's car at _pos plus its ground offset, unparents it and makes it active.
        /// SetCarAsActive hides it in no-drive zones, but the SetActive(true) that follows shows it
        /// again before the player is put inside.
        /// </summary>
        public void DriveBuyedCar(A_GarageSlots _slot, Transform _pos)
        {
            _slot.VehicleGO.transform.position = _pos.position + _slot.VehicleScript.CorrectCarGroundPos;
            _slot.VehicleGO.transform.rotation = Quaternion.LookRotation(_pos.forward);
            _slot.VehicleGO.transform.SetParent(null);

            if (SetCarAsActive(_slot))
            {
                _slot.VehicleGO.SetActive(true);
                // PLAYER ENTER IN CAR
                CORE.PLAYER_INTERACT.EnterVehicle(_slot.VehicleScript);
            }
        }
        /// <summary>
        /// Places the start-mode car the same way as DriveBuyedCar, but neither shows it nor enters
        /// it. With DisableStats it gets zero controller damage and a full tank, for example
        /// capacity 40 gives 40 in both fuel views. Otherwise it gets controller damage 100 and an
        /// empty tank.
        /// </summary>
        public bool SetStartCar(A_GarageSlots _slot, Transform _pos)
        {
            // USED FOR START MODE
            _slot.VehicleGO.transform.position = _pos.position + _slot.VehicleScript.CorrectCarGroundPos;
            _slot.VehicleGO.transform.rotation = Quaternion.LookRotation(_pos.forward);
            _slot.VehicleGO.transform.SetParent(null);

            if (CORE.ZONE_SETUP.DisableStats)
            {
                // FULL REPAIR
                _slot.VehicleScript._controller.GAME_CurDamage = 0;
                // FULL TANK
                _slot.VehicleScript.FUEL.CurCapacity = _slot.VehicleScript._controller.fuelTankCapacity;
                _slot.VehicleScript._controller.fuelTank = _slot.VehicleScript._controller.fuelTankCapacity;             
            }
            else
            {
                // BROKEN AND NO GAS
                _slot.VehicleScript._controller.GAME_CurDamage = 100;
                _slot.VehicleScript.FUEL.CurCapacity = 0;
                _slot.VehicleScript._controller.fuelTank = 0;
            }            

            // SetCarAsActive always returns true, so this method's result is always true.
            return SetCarAsActive(_slot);
        }
    }
}
