/*
 * Runs one vehicle's gameplay layer on top of the car controller it wraps. Start seeds fuel,
 * damage, heat and the exit triggers from the car item and the zone setup. After that, Update runs
 * a fixed chain each frame: it mirrors controller values into game data, toggles damage effects,
 * 3D prompts, headlights and the compass marker, reads radio input, and removes the car when it
 * falls too low or has been left behind. EnteredVehicle and ExitVehicle move AI cars between AI
 * and player control, show or hide the exit triggers and add or remove the radio in the core's
 * list. Most per-frame decisions compare this object against the core's CurVehicle, so they depend
 * on the core setting that field when the player switches cars.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using Crosstales.Radio;
using MalbersAnimations.Utilities;

namespace A_Game
{

    public class A_VehicleMain : MonoBehaviour
    {
        [Header("Game Setup")]
        public bool _onlyFPSCamera;
        public bool _disableEngineHeat;
        public bool _disableVizualDamage;


        [Header("Base")]
        public RCC_CarControllerV3 _controller;
        public List<_wo_damagePart> DAMAGE_PARTS = new List<_wo_damagePart>();
        public A_GameCore CORE;
        /// <summary>
        /// Recomputed every frame in BaseInput. It is true only while this car is the core's
        /// CurVehicle and the player stats report being in a vehicle.
        /// </summary>
        public bool _playerDriveThisCar;
        /// <summary>
        /// For cars with an AI component this copies the AI's driver flag; for other cars it equals
        /// _playerDriveThisCar.
        /// </summary>
        public bool _anyDriveThisCar;


        public bool _isSleeping;

        public GameObject EnterVehicleInteractGO;

        public GameObject Minnors;

        /// <summary>
        /// The exit triggers are deactivated while the car is empty and activated while the player
        /// is inside. Their hitAny flag is reset on every switch, so a hit recorded in an earlier
        /// session does not carry over.
        /// </summary>
        public List<A_VehicleExitPointTrigger> ExitPoint = new List<A_VehicleExitPointTrigger>();
        public float TraveledInVehicle;

        /// <summary>
        /// A latch for night headlights. Once it is set, AutoLightInput stops forcing the beams on,
        /// so later changes to the beams are left alone until daytime or leaving the car clears it.
        /// </summary>
        public bool AutoLightSet;



        [Header("Game Data")]
        public A_Item CAR_ITEM;
        public A_Item STORAGE_ITEM;
        public A_Item UPGRADE_ITEM;
        /// <summary>
        /// The game-side copy of the controller's fuel tank, refreshed every frame by FuelInput.
        /// </summary>
        public A_Item FUEL;
        /// <summary>
        /// Cleared in Start for AI cars. Otherwise it is shown only for a car that has a garage
        /// slot, whose slot is active, and which is not the current vehicle.
        /// </summary>
        public CompassNavigatorPro.CompassProPOI CarWaypoint;
        public A_GarageSlots GarageSlot;


        public Vector3 CorrectCarGroundPos;


        [Header("Damaged & Engine Heat")]
        public float curDamage;
        public float curEngineHeat;


        [Header("FX")]
        public GameObject CAR3DUI;
        public GameObject CAR3DUI_Drive1;
        public GameObject CAR3DUI_Drive2;
        /// <summary>
        /// These effect objects stack. They switch on at damage of 50, 75 and 90 or more, so a car
        /// at 95 shows all three.
        /// </summary>
        public GameObject FX_Damage_50;
        public GameObject FX_Damage_75;
        public GameObject FX_Damage_90;


        [Header("Audio")]
        public Vector2 SoundsPitch = new Vector2(1,1.5f);

        [Header("Radio")]
        public RadioPlayer _radioPlayer;


        #region AI Special 
        [Header("AI Special")]
        public bool _haveAIscript;
        public A_VehicleAI AI;
        public vp_DamageHandler _damageHandler;
        public Renderer GAME_mainRenderer;
        #endregion


        [Header("Free Car Special")]
        public bool _itsAbanondedCar;
        public bool _playerEnterToThisCar;
        public A_SpawnResourcesTrigger _AC_From;
        /// <summary>
        /// The distance to the player, measured only while the abandoned-car check runs. It is
        /// reset to 0 when the car is released.
        /// </summary>
        public float _ACdistance;

        [Header("Special Upgrade Handle Data")]
        public MaterialChanger CarColorMaterial;

        #region Private Data
        /// <summary>
        /// Both flags are rebuilt from true on every Car3DUIInput call, so no value survives from
        /// one frame to the next.
        /// </summary>
        bool ShowCar3DUI = true;
        bool ShowCar3DUIDrive = true;
        #endregion



        [Header("Special Events")]

        public UnityEvent EventEnterVehicle;
        public UnityEvent EventExitVehicle;

        /// <summary>
        /// Extra material changers that always receive the same color index as CarColorMaterial, at
        /// material slot 0.
        /// </summary>
        public List<MalbersAnimations.Utilities.MaterialChanger> NextCarColorChanger = new List<MalbersAnimations.Utilities.MaterialChanger>();
        [Header("Special Next Colliders")]
        public List<Collider> RuntimeCarNextColliders = new List<Collider>();


        /// <summary>
        /// Set in Start for delivery trucks while no outpost is done, except in a dev zone. While
        /// it is set, AbanondedCar hands the car back to its spawner, or destroys it when there is
        /// no spawner.
        /// </summary>
        bool _dontSpawn;

        void Start()
        {
            // Falls back to the controller on the same GameObject; Start dereferences _controller
            // right after this without another check.
            if (_controller == null)
            {
                _controller = this.GetComponent<RCC_CarControllerV3>();
            }

            if (CORE == null)
            {
                // Falls back to the shared core so that a car placed without a reference still
                // works.
                CORE = RenroRix_tool_vars.GetCore();
            }


            if (CarWaypoint != null)
            {
                // Passes the core to the compass marker before Waypoint starts driving its Hide
                // flag.
                CarWaypoint.CORE = CORE;
            }

            if (AI != null)
            {
                _haveAIscript = true;
            }


            // AI cars get no compass marker. With the field cleared, Waypoint returns at once for
            // them.
            if (_haveAIscript)
            {
                CarWaypoint = null;
            }

            // Called once here so the marker's visibility is right before the first Update.
            Waypoint();

            //damage
            _controller.damageFilter = CORE.GlobalVehicleDamageFilter;


            // Only cars whose item has itsMeCar unset get randomized fuel and damage. Otherwise
            // only the engine heat reset, the exit triggers and the DisableStats repair below
            // apply.
            if (!CAR_ITEM.itsMeCar)
            {
                if (CAR_ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.DeliveryCarTruck)
                {
                    // Delivery trucks are marked not to spawn until any outpost on the world map
                    // is done. Dev zones override this.
                    if (!RenroRix_tool_vars.GetCore().WORLD_MAP._anyOutpostDone)
                    {
                        _dontSpawn = true;
                        if (CORE.ZONE_SETUP.itsDevZone)
                        {
                            _dontSpawn = false;
                        }
                    }

                }


                //fuel
                _controller.fuelTankCapacity = CAR_ITEM.ITEM_DATA.FuelMaxCapacity;


                // The starting fuel is random between empty and a third of the tank. For example,
                // a capacity of 60 gives 0 to 20. Disabled fuel and delivery trucks override this
                // to a full tank.
                FUEL.CurCapacity = Random.Range(0f, (_controller.fuelTankCapacity / 3f));
                if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableFuel)
                {
                    FUEL.CurCapacity = _controller.fuelTankCapacity;
                }
                if (CAR_ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.DeliveryCarTruck)
                {
                    FUEL.CurCapacity = _controller.fuelTankCapacity;

                }


                // Writing both values back keeps the controller's tank and the item's capacity in
                // agreement before FuelInput starts mirroring them each frame.
                FUEL.MaxCapacity = _controller.fuelTankCapacity;
                _controller.fuelTank = FUEL.CurCapacity;


                // The starting damage is random from 5 to 10. It is zeroed when the zone disables
                // fuel, and also for delivery trucks.
                _controller.GAME_CurDamage = Random.Range(5f, 10f);
                if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableFuel)
                {
                    _controller.GAME_CurDamage = 0;
                }

                if (CAR_ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.DeliveryCarTruck)
                {
                    _controller.GAME_CurDamage = 0;

                }
                // Health is the complement of damage on a 100 scale. For example, a damage of 7.5
                // gives a starting health of 92.5.
                _damageHandler.CurrentHealth = 100 - _controller.GAME_CurDamage;



                // AI cars override everything above: no damage, full health, and no fuel
                // consumption until a player takes over in EnteredVehicleFinalize.
                if (AI != null)
                {
                    _controller.GAME_CurDamage = 0;
                    _damageHandler.CurrentHealth = 100;
                    _controller.useFuelConsumption = false;
                }
            }


            //engine heat
            _controller.engineHeat = 0;


            // Nobody is inside at spawn, so the exit triggers start hidden.
            FixExitPoints(true);



            // With stats disabled, damage is switched off and a repair runs at once. The repair
            // flags are set before Repair is called so that the call sees them.
            if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableStats)
            {
                _controller.useDamage = false;
                _controller.repaired = false;
                _controller.repairNow = true;
                _controller.Repair();
            }

            StartCoroutine(AfterStart());

        }

        /// <summary>
        /// After one second the exit event fires once. Its listeners then run with Start's setup
        /// already done, just as they do when a player leaves the car.
        /// </summary>
        IEnumerator AfterStart()
        {
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            EventExitVehicle.Invoke();
        }
        /// <summary>
        /// BaseInput runs first so the drive flags are current for this frame. FixBugPositions and
        /// AbanondedCar come last because either one can destroy the GameObject.
        /// </summary>
        void Update()
        {
            BaseInput();
            FuelInput();
            Waypoint();
            DamageCalculate();
            RadioInput();
            Car3DUIInput();
            AutoLightInput();

            FixBugPositions();


            AbanondedCar();

        }


        /// <summary>
        /// Releases a car the player has walked away from. The car must be flagged as abandoned,
        /// must not be the current vehicle, and its storage item must hold no data. Once the player
        /// is farther away than the configured distance, the spawner deactivates the car and the
        /// fields are reset so the check stops.
        /// </summary>
        public void AbanondedCar()
        {
            if (_itsAbanondedCar)
            {
                // A car that holds stored items, or that is the player's current car, is never
                // released here.
                if (RenroRix_tool_vars.GetCore().CurVehicle != this)
                {
                    if (STORAGE_ITEM.DATA.Count <= 0)
                    {
                        _ACdistance = Vector3.Distance(this.transform.position, RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position);
                        if (_ACdistance > RenroRix_tool_vars.GetCore().GAME_SETUP.CarAI_DistanceToRemove_AloneCar)
                        {
                            _AC_From.DeActiveEnemy(false);



                            _itsAbanondedCar = false;
                            _playerEnterToThisCar = false;
                            _AC_From = null;
                            _ACdistance = 0;
                        }
                    }
                }
            }

            // Suppressed cars go back to their spawner when they have one and are destroyed
            // otherwise. The same fields are reset in both cases.
            if (_dontSpawn)
            {
                if (_AC_From != null)
                {
                    _AC_From.DeActiveEnemy(false);

                }
                else
                {
                    vp_Utility.Destroy(this.gameObject);
                }


                _itsAbanondedCar = false;
                _playerEnterToThisCar = false;
                _AC_From = null;
                _ACdistance = 0;
            }
        }
        /// <summary>
        /// Removes the car from the core's free-car list so that the list does not keep a destroyed
        /// object.
        /// </summary>
        private void OnDestroy()
        {
            if (RenroRix_tool_vars.GetCore().ENV.FREE_CARS.Contains(this.gameObject))
            {
                RenroRix_tool_vars.GetCore().ENV.FREE_CARS.Remove(this.gameObject);
            }
        }
        /// <summary>
        /// A car whose height drops to -10 or lower is destroyed outright, even if the player is
        /// inside.
        /// </summary>
        public void FixBugPositions()
        {
            if (this.gameObject.transform.position.y <= -10)
            {
                vp_Utility.Destroy(this.gameObject);
            }
        }

        void BaseInput()
        {
            _isSleeping = _controller.isSleeping;


            // Both conditions are needed: CurVehicle can still point at this car while the player
            // stats say the player is not in a vehicle.
            _playerDriveThisCar = this == CORE.CurVehicle && CORE.PlayerStats.inVehicle ? true : false;





            if (AI != null)
            {
                _anyDriveThisCar = AI._ai._haveDriver ? true : false;

            }
            else
            {
                _anyDriveThisCar = _playerDriveThisCar;
            }
        }
        /// <summary>
        /// Only the current vehicle gets automatic headlights. Any other car has both beams forced
        /// off and the latch cleared every frame.
        /// </summary>
        void AutoLightInput()
        {
            if (CORE.CurVehicle == this)
            {
                if (RenroRix_tool_vars.GetCore().itsDay)
                {
                    AutoLightSet = false;
                    _controller.lowBeamHeadLightsOn = false;
                    _controller.highBeamHeadLightsOn = false;
                }
                else
                {
                    // At night, both beams are switched on only on the first frame the latch is
                    // clear.
                    if (!AutoLightSet)
                    {
                        AutoLightSet = true;
                        _controller.lowBeamHeadLightsOn = true;
                        _controller.highBeamHeadLightsOn = true;
                    }
                }
            }
            else
            {
                AutoLightSet = false;
                _controller.lowBeamHeadLightsOn = false;
                _controller.highBeamHeadLightsOn = false;
            }
        }

        /// <summary>
        /// Decides which 3D prompts show. The rules run in order and later ones override earlier
        /// ones. Moving faster than 1 hides the main prompt, and so does having the player inside.
        /// For an AI car whose interact object is inactive, the drive prompts hide and the main
        /// prompt is forced back on even while moving, unless the AI has a driver. The HideUI
        /// option overrides everything for the main prompt.
        /// </summary>
        void Car3DUIInput()
        {
            ShowCar3DUI = true;
            ShowCar3DUIDrive = true;

            if (_controller.speed > 1)
            {
                ShowCar3DUI = false;
            }


            if (this == CORE.CurVehicle)
            {
                if (CORE.PlayerStats.inVehicle)
                {
                    ShowCar3DUI = false;
                }
            }


            if (AI != null)
            {
                if (!EnterVehicleInteractGO.activeSelf)
                {
                    ShowCar3DUIDrive = false;
                    ShowCar3DUI = true;
                }

                if (AI._ai._haveDriver)
                {
                    ShowCar3DUI = false;
                }
            }


            if (CORE.A_CORE.OPTIONS.HideUI)
            {
                ShowCar3DUI = false;
            }



            RenroRix_tool_vars.ActiveObject(CAR3DUI, ShowCar3DUI);
            RenroRix_tool_vars.ActiveObject(CAR3DUI_Drive1, ShowCar3DUIDrive);
            RenroRix_tool_vars.ActiveObject(CAR3DUI_Drive2, ShowCar3DUIDrive);
        }

        /// <summary>
        /// Other cars' radios are fully 3D, with spatialBlend 1, so they fade with distance. The
        /// current car's radio is 2D, with spatialBlend 0. Only the current car reads radio input.
        /// </summary>
        void RadioInput()
        {
            if (!_radioPlayer)
                return;

            if (!_radioPlayer.gameObject.activeSelf)
                return;

            if (CORE.CurVehicle != this)
            {
                if (_radioPlayer.Source.spatialBlend != 1)
                    _radioPlayer.Source.spatialBlend = 1;

                return;
            }


            if (_radioPlayer.Source.spatialBlend != 0)
                _radioPlayer.Source.spatialBlend = 0;



            bool _radioOff = vp_Input.GetButtonDown("CarRadioOff");
            bool _radioOn = vp_Input.GetButtonDown("CarRadioOn");
            bool _stationUp = vp_Input.GetButtonDown("CarRadioStationUp");
            bool _stationDown = vp_Input.GetButtonDown("CarRadioStationDown");
            bool _volumeUp = vp_Input.GetButton("CarRadioVolumeUp");
            bool _volumeDown = vp_Input.GetButton("CarRadioVolumeDown");


            // On a non-keyboard controller with the UI hidden, the D-pad axes replace the button
            // values for volume and station. Their button reads are discarded for that frame.
            if (CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD)
            {
                if (!CORE.PlayerController._input._showUI)
                {
                    _volumeUp = Input.GetAxis("Vertical Cross") > 0;
                    _volumeDown = Input.GetAxis("Vertical Cross") < 0;

                    _stationUp = Input.GetAxis("Horizontal Cross") > 0;
                    _stationDown = Input.GetAxis("Horizontal Cross") < 0;
                }
            }



            // The inputs are checked in priority order, and only one action runs per frame: the
            // off button toggles playback; otherwise on or station up move to the next station;
            // otherwise station down moves to the previous one; otherwise volume changes.
            if (_radioOff)
            {
                // A player that is stopped and not mid-restart is started. It either takes a new
                // station from the radio manager or resumes the current one. A player that is
                // playing is stopped.
                if (!_radioPlayer._playing && !_radioPlayer._restarted)
                {
                    if (_radioPlayer.Station.Name == "")
                    {

                        _radioPlayer.CurrentStation = CORE._radioManager.NextStation();
                        _radioPlayer.RestartŔadio();
                    }
                    else
                    {
                        _radioPlayer.Play();
                    }
                }
                else
                {
                    if (_radioPlayer._playing && !_radioPlayer._restarted)
                    {
                        _radioPlayer.Stop();
                    }
                }
            }
            else
            {
                if (_radioOn || _stationUp)
                {
                    if (!_radioPlayer._restarted)
                    {
                        _radioPlayer.CurrentStation = CORE._radioManager.NextStation();
                        _radioPlayer.RestartŔadio();
                    }
                }
                else
                {
                    if (_stationDown)
                    {
                        if (!_radioPlayer._restarted)
                        {
                            _radioPlayer.CurrentStation = CORE._radioManager.PreviousStation();
                            _radioPlayer.RestartŔadio();
                        }
                    }
                    else
                    {
                        if (_volumeUp)
                        {
                            if (_radioPlayer._playing)
                            {
                                // Volume moves by 0.01 per frame while the button is held, so the
                                // rate depends on frame rate. At 60 fps that is about 0.6 per
                                // second.
                                _radioPlayer.Source.volume += 0.01f;
                            }
                        }
                        else
                        {
                            if (_volumeDown)
                            {
                                if (_radioPlayer._playing)
                                {
                                    _radioPlayer.Source.volume -= 0.01f;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the core's radio labels for three states. Stopped and not restarting shows "Radio
        /// Off". Restarting shows "Searching...". Playing shows the station name and, once the
        /// station has played a record, "Title - Artist".
        /// </summary>
        public void UpdateRadioData()
        {
            if (!_radioPlayer._playing)
            {
                if (!_radioPlayer._restarted)
                {
                    CORE._UI_radioStation.text = "Radio Off";
                    CORE._UI_radioInterpret.text = "";
                }
                else
                {
                    CORE._UI_radioStation.text = "Searching...";
                    CORE._UI_radioInterpret.text = "";
                }
            }
            else
            {

                CORE._UI_radioStation.text = _radioPlayer.Station.Name;

                if (_radioPlayer.CurrentStation.PlayedRecords.Count > 0)
                {
                    CORE._UI_radioInterpret.text = _radioPlayer.RecordInfo.Title + " - " + _radioPlayer.RecordInfo.Artist;
                }
                else
                {
                    CORE._UI_radioInterpret.text = "";
                }
            }
            ;
        }

        public void ActiveMinnors()
        {
            RenroRix_tool_vars.ActiveObject(Minnors, true);
        }
        public void DeActiveMinnors()
        {
            RenroRix_tool_vars.ActiveObject(Minnors, false);
        }


        /// <summary>
        /// StopCoroutine with a name only stops coroutines that were started by name. That is why
        /// both calls use the string form. Entering again within half a second restarts the
        /// finalize step instead of running it twice.
        /// </summary>
        public void EnteredVehicle(A_GameCore _core)
        {
            CORE = _core;

            CORE.StopAllRadios(_radioPlayer);

            _playerEnterToThisCar = true;
            StopCoroutine("EnteredVehicleFinalize");
            StartCoroutine("EnteredVehicleFinalize");

            FixExitPoints(false);


            EventEnterVehicle.Invoke();
        }

        /// <summary>
        /// The half-second delay runs before the engine is allowed to start. For AI cars, control
        /// then passes to the player and fuel consumption switches on. The radio is added to the
        /// core's list once, and the light latch is cleared so that night headlights are applied
        /// again.
        /// </summary>
        IEnumerator EnteredVehicleFinalize()
        {
            yield return RenroRix_tool_vars.WAIT_0_5_SEC;

            _controller.GAME_CanStartEngine = true;

            if (AI != null)
            {
                _controller.externalController = false;
                _controller.canControl = true;

                AI._ai._drivePlayer = true;

                _controller.useFuelConsumption = true;
            }



            _controller.StartEngine();

            if (_radioPlayer)
            {
                if (!CORE._radios.Contains(_radioPlayer))
                {
                    CORE._radios.Add(_radioPlayer);
                }
            }


            AutoLightSet = false;
        }

        /// <summary>
        /// Gives AI cars back to their external controller. A radio is removed from the core's list
        /// only if it is not playing, so a playing radio stays in the list after the player leaves.
        /// </summary>
        public void ExitVehicle()
        {
            if (AI != null)
            {
                _controller.externalController = true;
                _controller.canControl = false;

                AI._ai._drivePlayer = false;
            }

            _controller.ExitVehicle();

            FixExitPoints(true);



            if (_radioPlayer)
            {
                if (!_radioPlayer._playing)
                {
                    if (CORE._radios.Contains(_radioPlayer))
                    {
                        CORE._radios.Remove(_radioPlayer);
                    }
                }
            }


            EventExitVehicle.Invoke();
        }

        /// <summary>
        /// When hide is true, every exit trigger is deactivated; when it is false, every trigger is
        /// activated. Each trigger's hitAny flag is reset either way.
        /// </summary>
        public void FixExitPoints(bool hide)
        {
            foreach (A_VehicleExitPointTrigger trig in ExitPoint)
            {
                trig.hitAny = false;
                RenroRix_tool_vars.ActiveObject(trig.gameObject, !hide);
            }
        }
        /// <summary>
        /// With fuel disabled, both the controller tank and the item are refilled to capacity every
        /// frame. Otherwise the item simply copies the controller's tank.
        /// </summary>
        void FuelInput()
        {
            if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableFuel)
            {
                FUEL.CurCapacity = _controller.fuelTank = _controller.fuelTankCapacity;
                return;
            }

            FUEL.CurCapacity = _controller.fuelTank;
        }


        /// <summary>
        /// The marker stays hidden unless a garage slot is assigned, the slot is active, and this
        /// car is not the current vehicle.
        /// </summary>
        void Waypoint()
        {
            if (CarWaypoint == null)
                return;

            if (GarageSlot != null)
            {
                if (CORE.CurVehicle != this)
                {
                    CarWaypoint.Hide = GarageSlot.Active ? false : true;
                }
                else
                {
                    CarWaypoint.Hide = true;
                }
                return;
            }

            CarWaypoint.Hide = true;
        }

        /// <summary>
        /// For example, a damage of 80 skips the reset block, keeps the 50 and 75 effects on, and
        /// switches the 90 effect off. The 50 effect is switched off only by the block for damage
        /// below 50.
        /// </summary>
        void DamageCalculate()
        {

            curDamage = _controller.GAME_CurDamage;
            curEngineHeat = _controller.engineHeat;


            if (curDamage < 50)
            {
                if (FX_Damage_50.activeSelf)
                {
                    RenroRix_tool_vars.ActiveObject(FX_Damage_50, false);
                }
                if (FX_Damage_75.activeSelf)
                {
                    RenroRix_tool_vars.ActiveObject(FX_Damage_75, false);
                }
                if(FX_Damage_90.activeSelf)
                {
                    RenroRix_tool_vars.ActiveObject(FX_Damage_90, false);
                }
            }

            if (curDamage >= 50)
            {
                if (!FX_Damage_50.activeSelf)
                {
                    RenroRix_tool_vars.ActiveObject(FX_Damage_50, true);
                }
            }
            if (curDamage >= 75)
            {
                if( ! FX_Damage_75.activeSelf)
                {
                    RenroRix_tool_vars.ActiveObject(FX_Damage_75, true);
                }
            }
            else if (FX_Damage_75.activeSelf)
            {
                RenroRix_tool_vars.ActiveObject(FX_Damage_75, false);
            }
            if (curDamage >= 90)
            {
                if (  ! FX_Damage_90.activeSelf)
                {
                    RenroRix_tool_vars.ActiveObject(FX_Damage_90, true);
                }
            }
            else if (FX_Damage_90.activeSelf)
            {
                RenroRix_tool_vars.ActiveObject(FX_Damage_90, false);
            }

        }


        /// <summary>
        /// Matches the repair action to the damage band. Full repair covers 90 and up, normal
        /// repair covers 50 to below 90, and small repair covers 1 to below 50. At damage below 1,
        /// every action returns false. For example, 49.9 accepts only RepairCarSmall.
        /// </summary>
        public bool GetPosibleDamageType(_wo_actionSystemName ACTION)
        {
            if (curDamage >= 90 && ACTION == _wo_actionSystemName.RepairCarFull)
            {
                return true;
            }
            if (curDamage >= 50 && curDamage < 90 && ACTION == _wo_actionSystemName.RepairCarNormal)
            {
                return true;
            }
            if (curDamage >= 1 && curDamage < 50 && ACTION == _wo_actionSystemName.RepairCarSmall)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Adds damage straight to the controller, not through the damage handler. If this is the
        /// player's car with the player inside, half the amount is passed to SetDMG as a negative
        /// number. For example, 20 damage sends -10.
        /// </summary>
        public void DamageFromUFPS(float _dmg)
        {

            if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableStats)
            {
                return;
            }


            _controller.GAME_CurDamage += _dmg;

            if (RenroRix_tool_vars.GetCore().CurVehicle != null)
            {
                if (RenroRix_tool_vars.GetCore().CurVehicle._controller == _controller)
                {
                    if (RenroRix_tool_vars.GetCore().PlayerStats.inVehicle)
                    {
                        RenroRix_tool_vars.GetCore().PlayerStats.SetDMG(-(_dmg * 0.5f));
                    }
                }
            }
        }

        /// <summary>
        /// Nothing happens once damage reaches 100 or health reaches 0. Otherwise the amount is
        /// halved and sent to the damage handler. For example, 30 becomes 15.
        /// </summary>
        public void DamageFromRCC(float _dmg, bool _playBulletAudio = false)
        {
            if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableStats)
            {
                return;
            }


            if (_controller.GAME_CurDamage >= 100)
                return;

            if (_damageHandler.CurrentHealth <= 0)
                return;

            _dmg /= 2;
            _damageHandler.Damage(_dmg);


            if (_playBulletAudio)
            {
                // The bullet audio source is created on the first hit that asks for sound and
                // reused for every later hit.
                if (bulletHitSound == null)
                {
                    bulletHitSound = RCC_CreateAudioSource.NewAudioSource(this.gameObject, "BulletHit Sound AudioSource", 5f, 20f, 0.5f, null, false, false, false);
                }
                vp_AudioUtility.PlayRandomSound(bulletHitSound, RenroRix_tool_vars.GetCore().GAME_SETUP.BulletHitCarSound, SoundsPitch);
            }


        }


        #region Upgrades
        /// <summary>
        /// Copies the main changer's current index onto each extra changer at slot 0. Without a
        /// main changer, index 0 is used.
        /// </summary>
        public void UpdateNextMaterialRuntime()
        {
            //Main color mat
            int _mainColorMatIndex = UpgradeGetCarColorMaterialIndex();



            //Also update NextMaterials
            if (NextCarColorChanger.Count > 0)
            {
                foreach (MaterialChanger _changer in NextCarColorChanger)
                {

                    _changer.SetMaterial(0, _mainColorMatIndex);

                }
            }
        }
        public int UpgradeGetCarColorMaterialIndex()
        {
            if (CarColorMaterial == null)
                return 0;

            return CarColorMaterial.CurrentMaterialIndex();
        }
        /// <summary>
        /// Returns true even when no main changer is assigned; in that case the extra changers are
        /// not updated either.
        /// </summary>
        public bool UpgradeSetCarColorMaterialIndex(int _index)
        {
            if (CarColorMaterial == null)
                return true;



            CarColorMaterial.SetMaterial(0, _index);


            //Also update NextMaterials
            if (NextCarColorChanger.Count > 0)
            {
                foreach (MaterialChanger _changer in NextCarColorChanger)
                {

                    _changer.SetMaterial(0, _index);

                }
            }




            return true;
        }
        /// <summary>
        /// Creates a new item from the setup's color-upgrade template and stores the material index
        /// in AID_Units. It then adds the item to the slot vehicle's upgrade list and applies the
        /// color. It works on the slot's VehicleScript, not on this instance.
        /// </summary>
        public bool UpgradeCreateCarColorItem(A_GarageSlots _slot, int _materialIndex)
        {

            A_ItemData _new = RenroRix_tool_vars.GetCore().GAME_SETUP.UPGRADE_CAR_COLOR_ITEM.CreateNewItemDataFromSO(RenroRix_tool_vars.GetCore());
            _new.AID_Units = _materialIndex;



            _slot.VehicleScript.UPGRADE_ITEM.DATA.Add(_new);

            _slot.VehicleScript.UpgradeSetCarColorMaterialIndex(_materialIndex);


            return true;
        }
        /// <summary>
        /// Replays stored upgrades. Color items are applied in list order, so the last color item
        /// in the list sets the final color.
        /// </summary>
        public void UpgradeCompileLoadedUpgradeData(A_GarageSlots _slot)
        {
            foreach (A_ItemData _data in _slot.VehicleScript.UPGRADE_ITEM.DATA)
            {
                if (_data.AID_ITEM_DATA._itemFamily == _item_Family.upgrade_car && _data.AID_ITEM_DATA._itemSubFamily == _item_subFamily.upgrade_color)
                {
                    int _changeTo = _data.AID_Units;


                    _slot.VehicleScript.UpgradeSetCarColorMaterialIndex(_changeTo);
                }
            }
        }
        #endregion
        /// <summary>
        /// Created on first use by DamageFromRCC.
        /// </summary>
        AudioSource bulletHitSound;
    }

}
