/*
 * Runs the player's interaction with world objects: it builds the on-screen prompts, reads the
 * action buttons and carries out the chosen action. ShowUI builds the look-at prompt from an
 * interactable's item data, HideUI builds the held-object prompt, and ShowUIforRequiredGO builds
 * the prompt for using a held object on a second target. It stores that target and its actions in
 * shared fields, which CompileActions and the Refill coroutine read later. CompileActions turns
 * Primary, Secondary and attack presses into one handler per press. Hold actions go through
 * DoAction, which starts HoldProgressAction to fill a bar and is called again with _finish set
 * once the bar is full; craft-like actions check materials in Craft and consume them in
 * CraftFinalize. Update only handles the player while in a vehicle: mirrors, radio and the exit
 * key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace A_Game
{
    /// <summary>
    /// Holds the interaction state for the player. Nearly all of its work reaches other game
    /// systems through CORE, so that reference must be assigned before Update or any prompt method
    /// runs. Several fields are shared between normal methods and coroutines, notably the
    /// special-action fields, _refillRoutine, holdActionFinished and WaitAfterHoldAction.
    /// </summary>
    public class A_PlayerInteract : MonoBehaviour
    {
        /// <summary>
        /// Hub reference for every subsystem touched here: UI panels, player stats and controller,
        /// raft, garage, camera, quests and audio. Every method dereferences it without a null
        /// check.
        /// </summary>
        public A_GameCore CORE;

        //ACTION
        [Header("Runtime")]
        public bool _itsSpecialAction = false;
        /// <summary>
        /// Target of a held-object action, set by ShowUIforRequiredGO and cleared by ShowUI and
        /// HideUI. While _itsSpecialAction is true and something is grabbed, CompileActions sends
        /// held-object input to the required-item branch, which pours into or draws from this
        /// object.
        /// </summary>
        public vp_Interactable _specialInteractObject = null;
        /// <summary>
        /// The two hold-object actions remembered for the current special target. When the
        /// secondary button starts a Refill, _specialPrimaryAction is passed as its primary
        /// argument, so the prompt rebuilt during the pour still shows both actions.
        /// </summary>
        public _wo_hold_object_action _specialPrimaryAction = null;
        public _wo_hold_object_action _specialSecondaryAction = null;

        /// <summary>
        /// Scratch strings for the look-at prompt. ShowUI and ShowUIforRequiredGO reset them at the
        /// start of each call and copy them into the labels at the end, so no value carries over
        /// from one call to the next.
        /// </summary>
        private string _item_name = "";
        private string _item_specialInfo = "";
        private string _action_primary_name = "";
        private string _action_secondary_name = "";
        /// <summary>
        /// Handle strings describe the held object. HideUI fills the name and the three bottom-slot
        /// action names, and ShowUIforRequiredGO fills the two name handles for the object being
        /// used.
        /// </summary>
        private string _item_name_Handle = "";
        private string _Special_item_name_Handle = "";
        private string _action_primary_name_Handle = "";
        private string _action_secondary_name_Handle = "";
        private string _action_attack_name_Handle = "";

        /// <summary>
        /// Multiplier on the impulse that Push applies. Each push raises it by 1 up to a cap of 5,
        /// and EnterVehicleFinish sets it back to 1. For example, three pushes in a row apply 1x,
        /// 2x and then 3x the base CarPushForce.
        /// </summary>
        public float CarPushForceRate = 1f;

        /// <summary>
        /// Debounce flag for changing bed sleep hours. It is set when scroll or weapon-switch input
        /// changes the hours and cleared by WaitChangeSleepHours after WAIT_0_05_SEC, so one scroll
        /// spread over several frames changes the value only once.
        /// </summary>
        private bool _sleepWait = false;
        /// <summary>
        /// Handle to the Refill chain that is running now. Every start stops the previous chain
        /// first, so only one pour updates the capacities at a time. Refill also writes the handle
        /// each time it restarts itself, which keeps StopCoroutine aimed at the newest step.
        /// </summary>
        private Coroutine _refillRoutine;
        /// <summary>
        /// Last interactable passed to HideUI; this includes null.
        /// </summary>
        public vp_Interactable _intHandle;

        /// <summary>
        /// Does work only while the player is in a vehicle; otherwise it returns at once. The exit
        /// button is read before the vehicle check, so the press is sampled once per frame no
        /// matter which branch runs.
        /// </summary>
        private void Update()
        {
            // While driving, the secondary action button also serves as the key to leave the
            // vehicle.
            bool _exitVehiclePrimary = vp_Input.GetButtonDown("SecondaryAction");
            //ON VEHICLE
            if (CORE.CurVehicle != null)
            {
                // Stores the camera mode used in a free-camera vehicle so that EnterVehicle can
                // restore it next time. Vehicles that allow only the FPS camera leave the stored
                // mode untouched.
                if (CORE.CurVehicle._onlyFPSCamera == false) CORE._latsVehicleCameraMode = CORE.RCC_Camera.cameraMode;

                //MINNORS
                if (CORE.RCC_Camera.cameraMode == RCC_Camera.CameraMode.FPS) CORE.CurVehicle.ActiveMinnors();
                // Both checks run every frame, so switching the camera mode while driving toggles
                // the mirrors on the next frame. Any other camera mode leaves the mirrors as they
                // were.
                if (CORE.RCC_Camera.cameraMode == RCC_Camera.CameraMode.TPS) CORE.CurVehicle.DeActiveMinnors();

                CORE.CurVehicle.UpdateRadioData();

                //FOR EXIT VEHICLE
                if (_exitVehiclePrimary)
                    if (CORE.PlayerController.canAction)
                    {
                        // While the input layer is waiting to finish hiding its UI, the exit press
                        // is dropped rather than kept for later.
                        if (CORE.PlayerController._input._waitingForFinalHideUI) return;

                        // Passing true makes ExitVehicle look for an unblocked exit point. If none
                        // is free it shows a warning and the player stays in the car.
                        ExitVehicle(true);
                        return;
                    }
            }

            return;

        }
        /// <summary>
        /// Calls ShowUI with no interactable, which resets the prompt state and hides the main
        /// interact panel. A positive delay defers the call through a coroutine; zero or a negative
        /// delay runs it at once.
        /// </summary>
        public void RebuildUI(float delayTime)
        {
            if (delayTime > 0)
            {
                StartCoroutine(_WaitToShowUI(delayTime));
                return;
            }
            else
            {
                ShowUI();
            }
        }
        /// <summary>
        /// Waits the given seconds of scaled game time with WaitForSeconds, then calls ShowUI with
        /// no argument. The guard lets a delay of zero or less skip the wait.
        /// </summary>
        public IEnumerator _WaitToShowUI(float delayTime)
        {
            if (delayTime > 0) yield return new WaitForSeconds(delayTime);
            ShowUI();

        }

        /// <summary>
        /// Rebuilds the look-at prompt for an interactable. It resets all prompt state and hides
        /// the sub-panels first. It then leaves with the main panel hidden during cutscenes, in
        /// building mode, for null input, for done or blocked objects, or after showing a tutorial.
        /// Otherwise it walks the item's interact actions, lets the item family and current state
        /// choose which action labels the primary and secondary slots, then writes the labels and
        /// shows the main panel. It also reads scroll input for beds, so it is meant to run
        /// repeatedly while the player looks at an object.
        /// </summary>
        public void ShowUI(vp_Interactable _interact = null)
        {
            // Clearing the special-action state here means that looking at any ordinary object
            // cancels a pour prepared by ShowUIforRequiredGO.
            _itsSpecialAction = false;
            _specialInteractObject = null;
            _specialPrimaryAction = null;
            _specialSecondaryAction = null;
            _item_name = "";
            _item_specialInfo = "";
            _action_primary_name = "";
            _action_secondary_name = "";

            // Throughout this class, index 0 of InteractActions is the primary slot and index 1 is
            // the secondary slot. Both hold bars start hidden and are shown again below only for
            // hold actions.
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0]._holdProgress.gameObject, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1]._holdProgress.gameObject, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractSpecialActions[0].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBuildPanel, false);

            //CUT SCENE
            if (CORE.CUT_SCENE._run)
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
                return;
            }

            //BUILD SYSTEM
            if (CORE.BUILDING_SYSTEM._run)
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
                return;
            }

            if (_interact == null)
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
                return;
            }

            //NO SHOW ALREDY 
            if (_interact._done)
            {
                // Once an object is marked done, only items whose sub-family is storageBox and
                // whose special family is random go on to the prompt. Every other done object,
                // including one without item data, hides the main panel.
                if (_interact.ITEM != null)
                {
                    if (_interact.ITEM.ITEM_DATA._itemSubFamily != _item_subFamily.storageBox || _interact.ITEM.ITEM_DATA._itemSpecialFamily != _item_subFamily.random)
                    {
                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
                        return;
                    }
                }
                else
                {
                    RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
                    return;
                }
            }

            // An object can refuse interaction for a while. In that case the prompt is hidden
            // instead of showing actions that would not run.
            if (_interact.interactNotPosibleNow)
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
                return;
            }

            //TUTORIAL
            if (_interact.ITEM != null)
                if (RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.TUTORIAL.TryShowTutorial(_interact.ITEM.ITEM_DATA)) return;

            // If TryShowTutorial returned true, the method has already left and the main panel
            // keeps the visibility it had before this call. Reaching this line means the full
            // prompt is built.
            if (_interact.ITEM != null)
            {
                //NAME OBJECT
                _item_name = A_Item.NameCompile(CORE, null, _interact.ITEM, _interact.ITEM.ITEM_DATA);
                // The same name compiler, with its last flag set to true, produces the extra info
                // line shown under the name.
                _item_specialInfo = A_Item.NameCompile(CORE, null, _interact.ITEM, _interact.ITEM.ITEM_DATA, false, true);

                // Each action in the item's list is tested against the family branches below. A
                // break stops the scan at the first action that fills a slot, so the order of the
                // list decides which action wins when several match. Branches without a break let
                // later actions overwrite earlier labels.
                foreach (_wo_interact_action _action in _interact.ITEM.ITEM_DATA.InteractObject_Action)
                {
                    //IF OPEN-ClOSE
                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.openClose)
                        if (_action._key == _input_key.primary)
                            if (_interact._on && _action._sysName == _wo_actionSystemName.Close)
                            {
                                // Open-close items offer Close while on and Open while off. The
                                // enum name is stored as text and formatted for the label after
                                // the loop.
                                _action_primary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                break;
                            }
                            else if (!_interact._on && _action._sysName == _wo_actionSystemName.Open)
                            {
                                _action_primary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                break;
                            }


                    // TVs and radios offer TurnOn or TurnOff on primary depending on power state,
                    // and Retune on secondary only while on. Each match breaks the loop, so the
                    // slot that is filled depends on which matching action comes first in the
                    // list.
                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.TV || _interact.ITEM.ITEM_DATA._itemFamily == _item_Family.Radio)
                    {
                        if (_action._key == _input_key.primary)
                        {
                            if (!_interact._on && _action._sysName == _wo_actionSystemName.TurnOn)
                            {
                                _action_primary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                break;
                            }

                            if (_interact._on && _action._sysName == _wo_actionSystemName.TurnOff)
                            {
                                _action_primary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                break;
                            }
                        }

                        if (_action._key == _input_key.secondary)
                        {
                            if (_interact._on && _action._sysName == _wo_actionSystemName.Retune)
                            {
                                _action_secondary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                break;
                            }
                        }
                    }


                    // Build, repair, craft and fireplace items show a required-materials panel
                    // through CompileUIForCraft. The NoteItems action is left out because it only
                    // opens notes and has nothing to build.
                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.build || _interact.ITEM.ITEM_DATA._itemFamily == _item_Family.repair || _interact.ITEM.ITEM_DATA._itemFamily == _item_Family.craft || _interact.ITEM.ITEM_DATA._itemFamily == _item_Family.FirePlace)
                    {
                        if (_action._sysName != _wo_actionSystemName.NoteItems)
                        {
                            // For a car repair item, each repair tier compiles its material panel
                            // when the vehicle reports that damage type as possible for this
                            // action. Each tier's test is repeated once for every entry in
                            // DAMAGE_PARTS.
                            if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.repair && _interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.car)
                            {
                                //MinorOrMejor
                                foreach (_wo_damagePart d in _interact.ITEM._vehicle.DAMAGE_PARTS)
                                    if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                        if (_action._sysName == _wo_actionSystemName.RepairCarSmall)
                                        {
                                            CompileUIForCraft(_action, 1);
                                        }

                                foreach (_wo_damagePart d in _interact.ITEM._vehicle.DAMAGE_PARTS)
                                    if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                        if (_action._sysName == _wo_actionSystemName.RepairCarNormal)
                                        {
                                            CompileUIForCraft(_action, 1);
                                        }

                                //Full Repair
                                foreach (_wo_damagePart d in _interact.ITEM._vehicle.DAMAGE_PARTS)
                                    if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                        if (_action._sysName == _wo_actionSystemName.RepairCarFull)
                                        {
                                            CompileUIForCraft(_action, 1);
                                        }



                            }
                            else
                            {
                                //ITS OVERRIDE (Vehicle GasTank )
                                if (_interact.OverideBuildItem != null) _action._requiredItems[0]._item = _interact.OverideBuildItem;

                                // A units value of 1 shows the base required counts. When the
                                // interactable has an override build item, the first required item
                                // of the action is replaced before compiling. That action object
                                // comes from the item data, so the replacement stays in it for
                                // later calls, and the list must have at least one entry.
                                CompileUIForCraft(_action, 1);
                            }
                        }
                    }

                    //RAFT (engine)
                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.playerRaft)
                    {
                        // At the raft helm, Drive is offered on primary while the player is not
                        // aboard, and Stop on secondary once they are.
                        if (_action._key == _input_key.primary)
                            if (!CORE.PlayerStats.inRaft && _action._sysName == _wo_actionSystemName.Drive)
                            {
                                _action_primary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                break;
                            }
                        if (_action._key == _input_key.secondary)
                            if (CORE.PlayerStats.inRaft && _action._sysName == _wo_actionSystemName.Stop)
                            {
                                _action_secondary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                break;
                            }
                    }
                    else if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.engineRaft)
                    {
                        // The engine buttons follow CORE.Raft.EngineRun: Start while the engine is
                        // off, Stop while it runs.
                        if (_action._key == _input_key.primary)
                            if (!CORE.Raft.EngineRun && _action._sysName == _wo_actionSystemName.Start)
                            {
                                _action_primary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                break;
                            }
                        if (_action._key == _input_key.secondary)
                            if (CORE.Raft.EngineRun && _action._sysName == _wo_actionSystemName.Stop)
                            {
                                _action_secondary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                break;
                            }
                    }
                    else if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.Sail)
                    {
                        // The sail offers Up while it is inactive and Down while it is active.
                        if (_action._key == _input_key.primary)
                            if (!CORE.Raft.SailActive && _action._sysName == _wo_actionSystemName.Up)
                            {
                                _action_primary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                break;
                            }
                        if (_action._key == _input_key.secondary)
                            if (CORE.Raft.SailActive && _action._sysName == _wo_actionSystemName.Down)
                            {
                                _action_secondary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                break;
                            }
                    }

                    //VEHICLE CAR
                    else if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.playerCar)
                    {
                        // Player-car actions appear only in zones that allow driving. Underground
                        // the primary action is Drive, which leaves the garage in the car;
                        // elsewhere it is EnterVehicle.
                        if (CORE.ZONE_SETUP.canDriveHere)
                        {
                            if (_action._key == _input_key.primary)
                            {

                                if (CORE._PlayerInUndeground)
                                {
                                    if (_action._sysName == _wo_actionSystemName.Drive)
                                    {
                                        _action_primary_name = _action._sysName.ToString();
                                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                        break;
                                    }
                                }
                                else
                                {
                                    if (_action._sysName == _wo_actionSystemName.EnterVehicle)
                                    {
                                        _action_primary_name = _action._sysName.ToString();
                                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                        break;
                                    }
                                }
                            }

                            if (_action._key == _input_key.secondary)
                            {
                                // A car flagged itsMeCar may offer GoToLongTrip, but only in the
                                // main world, when no trip is running and damage is below 100. Any
                                // other player car offers storing it in the garage instead.
                                if (_interact.ITEM.itsMeCar)
                                {
                                    if (CanShowGoToLongTrip())
                                    {
                                        //CAR ONLY!!!
                                        if (!CORE.ZONE_SETUP.itsLongTrip && _action._sysName == _wo_actionSystemName.GoToLongTrip && _interact.ITEM._vehicle.curDamage < 100)
                                        {
                                            _action_secondary_name = _action._sysName.ToString();
                                            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (_action._sysName == _wo_actionSystemName.StoreTheCarToMyGarage)
                                    {
                                        _action_secondary_name = _action._sysName.ToString();
                                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                        break;
                                    }
                                }


                                // During a long trip, LeaveLongTrip can fill the secondary slot.
                                // It is reached only when the secondary checks above did not
                                // already break.
                                if (CORE.ZONE_SETUP.itsLongTrip)
                                {
                                    if (_action._sysName == _wo_actionSystemName.LeaveLongTrip)
                                    {
                                        _action_secondary_name = _action._sysName.ToString();
                                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                        break;
                                    }

                                }

                            }
                        }

                    }
                    //VEHICLE CAR BUY
                    else if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.carbuy)
                    {
                        // A car for sale offers BuyAndDrive only where driving is allowed.
                        // BuyAndMoveToGarage is offered everywhere.
                        if (_action._key == _input_key.primary)
                            if (_action._sysName == _wo_actionSystemName.BuyAndDrive)
                                if (CORE.ZONE_SETUP.canDriveHere)
                                {
                                    _action_primary_name = _action._sysName.ToString();
                                    RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                    break;
                                }

                        if (_action._key == _input_key.secondary)
                            if (_action._sysName == _wo_actionSystemName.BuyAndMoveToGarage)
                            {
                                _action_secondary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                break;
                            }
                    }

                    //CAR REPAIR!!!
                    else if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.repair && _interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.car)
                    {
                        // In this branch the repair tiers set the primary label without breaking,
                        // so when several tiers are possible the last matching one in the action
                        // list gives the label. The secondary slot appears once the car has at
                        // least 1 damage.
                        if (_action._key == _input_key.primary)
                        {
                            //MINOR
                            foreach (_wo_damagePart d in _interact.ITEM._vehicle.DAMAGE_PARTS)
                                if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                    if (_action._sysName == _wo_actionSystemName.RepairCarSmall)
                                    {
                                        _action_primary_name = _action._sysName.ToString();
                                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                    }
                            //NORMAL
                            foreach (_wo_damagePart d in _interact.ITEM._vehicle.DAMAGE_PARTS)
                                if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                    if (_action._sysName == _wo_actionSystemName.RepairCarNormal)
                                    {
                                        _action_primary_name = _action._sysName.ToString();
                                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                    }
                            //FULL
                            foreach (_wo_damagePart d in _interact.ITEM._vehicle.DAMAGE_PARTS)
                                if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                    if (_action._sysName == _wo_actionSystemName.RepairCarFull)
                                    {
                                        _action_primary_name = _action._sysName.ToString();
                                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                    }
                        }

                        if (_action._key == _input_key.secondary)
                            if (_interact.ITEM._vehicle.curDamage >= 1)
                            {
                                _action_secondary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                                break;
                            }
                    }
                    else if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.BuildedCar)
                    {
                        // A car built by the player offers only storing it in the garage.
                        if (_action._key == _input_key.primary)
                            if (_action._sysName == _wo_actionSystemName.StoreTheCarToMyGarage)
                            {
                                _action_primary_name = _action._sysName.ToString();
                                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                break;
                            }
                    }

                    else if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.canWatering)
                    {
                        // A plant grown with the watering can offers Harvest once its Durability
                        // has dropped to 0 or below.
                        if (_action._key == _input_key.primary)
                            if (_interact.ITEM.Durability <= 0)
                                if (_action._sysName == _wo_actionSystemName.Harvest)
                                {
                                    _action_primary_name = _action._sysName.ToString();
                                    RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                    break;
                                }
                    }
                    else if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.PushStaticObject)
                    {
                        // A static push object stops offering Push once its mover reports
                        // _moveFinish. Its _root must carry a RenroRix_MoveObject component,
                        // because the result of GetComponent is used directly.
                        if (_action._key == _input_key.primary)
                        {
                            if (_action._sysName == _wo_actionSystemName.Push)
                            {
                                if (!_interact._root.GetComponent<RenroRix_MoveObject>()._moveFinish)
                                {
                                    _action_primary_name = _action._sysName.ToString();
                                    RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                    break;
                                }
                            }
                        }

                    }
                    else if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.storageBox && _interact.ITEM.ITEM_DATA._itemSpecialFamilySub == _item_subFamily.loot)
                    {
                        // A loot box shows Loot until it is first opened, and after that only
                        // while it still holds items. The break runs in both cases, so no later
                        // action is checked.
                        if (_action._key == _input_key.primary)
                            if (_action._sysName == _wo_actionSystemName.Loot)
                            {
                                if (!_interact.ITEM._randomStorageDataOpened)
                                {
                                    _action_primary_name = _action._sysName.ToString();
                                    RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                }
                                else if (_interact.ITEM.DATA.Count > 0)
                                {
                                    _action_primary_name = _action._sysName.ToString();
                                    RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                                }
                                break;
                            }
                    }
                    else
                    {
                        // Fallback for every other family: this branch never breaks, so the last
                        // primary and last secondary action in the list set the slot names.
                        if (_action._key == _input_key.primary)
                        {
                            _action_primary_name = _action._sysName.ToString();
                            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                        }

                        if (_action._key == _input_key.secondary)
                        {
                            _action_secondary_name = _action._sysName.ToString();
                            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, true);
                        }
                    }

                    // Beds are adjusted in place. Scrolling down or previous-weapon lowers the
                    // sleep hours, scrolling up or next-weapon raises them, and the value is
                    // clamped to 1..12. For example, 12 plus one scroll stays 12 and 1 minus one
                    // stays 1. Because this code sits inside the action loop, it runs once for
                    // each action the bed has.
                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.Bed)
                    {
                        if (!_sleepWait)
                        {
                            if (vp_Input.GetButtonDown("SetPrevWeapon") || vp_Input.GetAxisRaw("Mouse ScrollWheel") < 0)
                            {
                                _sleepWait = true;
                                CORE.PlayerStats._curSleepHours--;
                                CORE.PlayerStats._curSleepHours = Mathf.Max(1, CORE.PlayerStats._curSleepHours);
                                StartCoroutine(WaitChangeSleepHours());
                            }
                            if (vp_Input.GetButtonDown("SetNextWeapon") || vp_Input.GetAxisRaw("Mouse ScrollWheel") > 0)
                            {
                                _sleepWait = true;
                                CORE.PlayerStats._curSleepHours++;
                                CORE.PlayerStats._curSleepHours = Mathf.Min(12, CORE.PlayerStats._curSleepHours);
                                StartCoroutine(WaitChangeSleepHours());
                            }
                        }
                        // The special-action panel shows the chosen hours as text, for example "8
                        // hours", and leaves the second label empty.
                        CORE.UI_INTERACT.InteractSpecialActions[0]._Label.text = CORE.PlayerStats._curSleepHours.ToString() + " hours" ;
                        CORE.UI_INTERACT.InteractSpecialActions[0]._LabelNext.text = "";
                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractSpecialActions[0].Panel, true);
                    }


                    // Hold actions get a visible progress bar in their slot. HoldProgressAction
                    // fills this same image while the button stays down.
                    if (_action._key == _input_key.primary)
                        if (_action._holdAction)
                            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0]._holdProgress.gameObject, true);
                    if (_action._key == _input_key.secondary)
                        if (_action._holdAction)
                            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1]._holdProgress.gameObject, true);
                }

                // The labels are written after the loop even for slots whose panel was not
                // switched on above. Those slots receive text but stay hidden.
                CORE.UI_INTERACT._Name.text = _item_name;
                CORE.UI_INTERACT._SpecialNameLabel.text = _item_specialInfo;
                CORE.UI_INTERACT.InteractActions[0]._Label.text = RenroRix_tool_vars.SplitEnum(_action_primary_name).ToUpper();
                CORE.UI_INTERACT.InteractActions[1]._Label.text = RenroRix_tool_vars.SplitEnum(_action_secondary_name).ToUpper();

                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, true);
            }
            else
            {
                // An interactable without item data gets no prompt.
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
            }

            // The bottom (held-object) panel is hidden on every path that reaches this line.
            // HideUI is the method that shows it.
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBottomPanel, false);
        }

        /// <summary>
        /// Clears the bed debounce flag after WAIT_0_05_SEC so the next scroll can change the hours
        /// again.
        /// </summary>
        private IEnumerator WaitChangeSleepHours()
        {
            yield return RenroRix_tool_vars.WAIT_0_05_SEC;
            _sleepWait = false;
        }

        /// <summary>
        /// Sets up the prompt for using a held object (_from) on a target (_to), for example
        /// pouring liquid. It stores the target and both actions in the special-action fields, so
        /// CompileActions sends the next press to Refill or Plant. It then compiles names for both
        /// objects. The primary panel appears only when LiquidCanProcess allows a transfer from the
        /// held item to the target. If there is a secondary action, it is shown in bottom slot 2
        /// and the other bottom slots are hidden. _actionPrimary is read without a check whenever
        /// both items exist.
        /// </summary>
        public void ShowUIforRequiredGO(vp_Interactable _from, vp_Interactable _to,
            _wo_hold_object_action _actionPrimary, _wo_hold_object_action _actionSecondary, bool _debug = false)
        {
            // These fields are set before the null checks, so even a setup that fails leaves
            // special mode on until ShowUI or HideUI clears it.
            _itsSpecialAction = true;
            _specialInteractObject = _to;
            _specialPrimaryAction = _actionPrimary;
            _specialSecondaryAction = _actionSecondary;
            _item_name = "";
            _item_specialInfo = "";
            _item_name_Handle = "";
            _Special_item_name_Handle = "";
            _action_primary_name = "";
            _action_secondary_name = "";
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractSpecialActions[0].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[1].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBuildPanel, false);

            // Refill calls this with its current objects, so a held or target object that has gone
            // away makes the prompt collapse here.
            if (_from == null || _to == null)
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
                return;
            }

            if (_from.ITEM != null && _to.ITEM != null)
            {
                //NAME OBJECT
                _item_name = A_Item.NameCompile(CORE, null, _to.ITEM, _to.ITEM.ITEM_DATA);
                _item_specialInfo = A_Item.NameCompile(CORE, null, _to.ITEM, _to.ITEM.ITEM_DATA, false, true);

                _item_name_Handle = A_Item.NameCompile(CORE, null, _from.ITEM, _from.ITEM.ITEM_DATA);
                _Special_item_name_Handle = A_Item.NameCompile(CORE, null, _from.ITEM, _from.ITEM.ITEM_DATA, false, true);

                // Direction matters: the check runs from the held item to the target.
                bool _CanProcess = _A_GameLogic.LiquidCanProcess(_from.ITEM, _to.ITEM);

                _action_primary_name = _actionPrimary._sysName.ToString();
                if (_actionSecondary != null) _action_secondary_name = _actionSecondary._sysName.ToString();

                CORE.UI_INTERACT._Name.text = _item_name;
                CORE.UI_INTERACT._SpecialNameLabel.text = _item_specialInfo;
                CORE.UI_INTERACT._NameHandleObject.text = _item_name_Handle;
                CORE.UI_INTERACT._SpecialNameHandleObject.text = _Special_item_name_Handle;

                // When no transfer is possible, the names are still shown but no action panel is.
                // The main panel is shown in both cases.
                if (_CanProcess)
                {
                    RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractActions[0].Panel, true);
                    CORE.UI_INTERACT.InteractActions[0]._Label.text = _action_primary_name.ToUpper();

                    if (_actionSecondary != null)
                    {
                        // Bottom slot 2 is the secondary position, the same slot HideUI uses for
                        // secondary hold actions.
                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[2].Panel, true);
                        CORE.UI_INTERACT.BottomActions[2]._Label.text = _action_secondary_name.ToUpper();
                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[0].Panel, false);
                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[1].Panel, false);
                    }
                    else
                    {
                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[0].Panel, false);
                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[1].Panel, false);
                        RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[2].Panel, false);
                    }
                }



                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, true);
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
            }
        }

        /// <summary>
        /// Builds the held-object prompt instead of the look-at prompt. It clears the
        /// special-action state, hides the main, build and special panels, and fills the bottom
        /// panel from the hold-object actions when the held interactable has item data. Called with
        /// null, as EnterVehicle and ExitVehicle do, it also hides the bottom panel.
        /// </summary>
        public void HideUI(vp_Interactable _interact = null)
        {
            // Remembers the interactable passed in, or null.
            _intHandle = _interact;
            _itsSpecialAction = false;
            _specialInteractObject = null;
            _specialPrimaryAction = null;
            _specialSecondaryAction = null;

            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractMainPanel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBuildPanel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractSpecialActions[0].Panel, false);

            if (_interact == null)
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBottomPanel, false);
                return;
            }

            if (_interact.ITEM != null)
            {
                // The handle strings are reset so that a previous held item's labels do not remain
                // when this item has no action for some key.
                _item_name_Handle = "";
                _Special_item_name_Handle = "";
                _action_primary_name_Handle = "";
                _action_secondary_name_Handle = "";
                _action_attack_name_Handle = "";

                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[0].Panel, false);
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[1].Panel, false);
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[2].Panel, false);

                // The names are recomputed on every pass with the same input. With an empty action
                // list they stay empty, and all three bottom slots stay hidden.
                foreach (_wo_hold_object_action _action in _interact.ITEM.ITEM_DATA.HoldObject_Action)
                {
                    _item_name_Handle = A_Item.NameCompile(CORE, null, _interact.ITEM, _interact.ITEM.ITEM_DATA);
                    _Special_item_name_Handle = A_Item.NameCompile(CORE, null, _interact.ITEM, _interact.ITEM.ITEM_DATA, false, true);

                    //ONLY NOT REQUIRED ACTIONS!!!!!!!!!!!!!!
                    if (!_action._requiredAny)
                    {
                        // Actions that need a second object (_requiredAny) are left to
                        // ShowUIforRequiredGO. Only standalone actions fill the bottom slots: 0
                        // for primary, 1 for attack, 2 for secondary. A later action with the same
                        // key overwrites an earlier one.
                        if (_action._key == _input_key.primary)
                        {
                            _action_primary_name_Handle = _action._sysName.ToString();
                            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[0].Panel, true);
                        }

                        if (_action._key == _input_key.attack)
                        {
                            _action_attack_name_Handle = _action._sysName.ToString();
                            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[1].Panel, true);
                        }

                        if (_action._key == _input_key.secondary)
                        {
                            _action_secondary_name_Handle = _action._sysName.ToString();
                            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BottomActions[2].Panel, true);
                        }
                    }

                }


                CORE.UI_INTERACT._NameHandleObject.text = _item_name_Handle;
                CORE.UI_INTERACT._SpecialNameHandleObject.text = _Special_item_name_Handle;
                CORE.UI_INTERACT.BottomActions[0]._Label.text = _action_primary_name_Handle.ToUpper();
                CORE.UI_INTERACT.BottomActions[1]._Label.text = _action_attack_name_Handle.ToUpper();
                CORE.UI_INTERACT.BottomActions[2]._Label.text = _action_secondary_name_Handle.ToUpper();
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBottomPanel, true);
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBottomPanel, false);
            }
        }

        /// <summary>
        /// Handles input for the current interactable and tells the caller whether to go on. It
        /// returns false only while the pause or settings menus are open. Building mode, cutscenes
        /// and the cooldown after an action return true without doing anything. On a press, with
        /// the player allowed to act, it takes one of three paths: nothing grabbed runs the look-at
        /// action list; something grabbed with no special target runs the held-object list;
        /// otherwise it runs the required-item list against the special target. _interact and its
        /// ITEM are used without a check on the first path.
        /// </summary>
        public bool CompileActions(vp_PlayerEventHandler _event, vp_Interactable _interact, A_InteractGrab _interactGrab = null)
        {
            if (CORE.BUILDING_SYSTEM._run) return true;

            if (CORE.CUT_SCENE._run) return true;

            if (CORE.A_CORE.OPTIONS.PauseShow || CORE.A_CORE.OPTIONS.SettingsShow) return false;

            // Blocks input for the cooldown after a finished action (see WaitAfterHoldActionRun)
            // and reports success so callers continue as normal.
            if (WaitAfterHoldAction) return true;

            // The buttons are read as down events, so one press leads to at most one dispatch.
            // Holding the button is handled separately by the hold and refill coroutines.
            bool _primary = vp_Input.GetButtonDown("PrimaryAction");
            bool _secondary = vp_Input.GetButtonDown("SecondaryAction");

            if (CORE.UI._debugUI) Debug.Log("CompileActions() - Primary:" + _primary + " Secondary:" + _secondary + "Attack:" + CORE.PlayerController._input._inputAttack + " Can Action:" + CORE.PlayerController.canAction);

            if (!CORE.PlayerController._input._showCursor)
                if ((CORE.PlayerController._input._inputAttack || _primary || _secondary) && CORE.PlayerController.canAction)
                {
                    // A grabbed object switches the dispatch from world-object actions to
                    // held-object actions.
                    bool _anyHandleGo = false;
                    if (_interactGrab != null) _anyHandleGo = _interactGrab.m_IsGrabbed;

                    if (CORE.UI._debugUI) Debug.Log("CompileActions() - AnyHandleGo " + _anyHandleGo);


                    if (_anyHandleGo == false)
                    {
                        // Every matching branch ends with break, so the first action in the list
                        // whose key and conditions match is the only one that runs.
                        foreach (_wo_interact_action _action in _interact.ITEM.ITEM_DATA.InteractObject_Action)
                        {
                            //PRIMARY
                            if (_primary && _action._key == _input_key.primary)
                            {
                                //----------------
                                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.playerCar && CORE.ZONE_SETUP.canDriveHere)
                                {
                                    // Uses the same zone and underground rules that ShowUI uses
                                    // for the prompt.
                                    if (CORE._PlayerInUndeground)
                                    {
                                        if (_action._sysName == _wo_actionSystemName.Drive)
                                        {
                                            Drive(_interact);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (_action._sysName == _wo_actionSystemName.EnterVehicle)
                                        {
                                            // The vehicle component is read from the
                                            // interactable's MyModel object; it is used without a
                                            // null check.
                                            EnterVehicle(_interact.MyModel.GetComponent<A_VehicleMain>());
                                            break;
                                        }
                                    }
                                }

                                //CAR REPAIR!!!
                                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.repair && _interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.car)
                                {
                                    //FULL
                                    if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                        if (_action._sysName == _wo_actionSystemName.RepairCarFull)
                                        {
                                            // Full, normal and small repair are tried in that
                                            // order, each allowed by GetPosibleDamageType. All of
                                            // them pass true, so DoAction treats them as craft
                                            // actions that need materials.
                                            DoAction(true, _action, _interact);
                                            break;
                                        }

                                    if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                        if (_action._sysName == _wo_actionSystemName.RepairCarNormal)
                                        {
                                            DoAction(true, _action, _interact);
                                            break;
                                        }

                                    if (_interact.ITEM._vehicle.GetPosibleDamageType(_action._sysName))
                                        if (_action._sysName == _wo_actionSystemName.RepairCarSmall)
                                        {
                                            DoAction(true, _action, _interact);
                                            break;
                                        }
                                }

                                //RAFT (engine)
                                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.playerRaft)
                                    if (!CORE.PlayerStats.inRaft && _action._sysName == _wo_actionSystemName.Drive)
                                    {
                                        // Drive goes through DoAction, so a hold action fills its
                                        // bar first. When it finishes, DoAction starts raft
                                        // driving.
                                        DoAction(false, _action, _interact);
                                        break;
                                    }

                                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.engineRaft)
                                    if (!CORE.Raft.EngineRun && _action._sysName == _wo_actionSystemName.Start)
                                    {
                                        // Starting the engine calls the raft directly and never
                                        // uses a hold bar; stopping it on the secondary key works
                                        // the same way.
                                        CORE.Raft.StartEngine();
                                        break;
                                    }

                                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.Sail)
                                    if (!CORE.Raft.SailActive && _action._sysName == _wo_actionSystemName.Up)
                                    {
                                        DoAction(false, _action, _interact);
                                        break;
                                    }

                                //TAKE
                                if (_action._sysName == _wo_actionSystemName.Take)
                                {
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.DontAddToInventory)
                                    {
                                        // DontAddToInventory items are taken with no action data
                                        // and addIntoInventory set to false, so there is no skill
                                        // gain and no backpack space check.
                                        Take(null, _event, _interact, _action._timeToFinishAction, true, false);
                                        break;
                                    }
                                    else
                                    {
                                        Take(_action, _event, _interact, _action._timeToFinishAction, true);
                                        break;

                                    }
                                }

                                //PICKUP
                                if (_action._sysName == _wo_actionSystemName.Pickup)
                                {
                                    // Pickup relies on the caller having passed a grab component;
                                    // it starts physically holding the object.
                                    _interactGrab.StartPickUp();
                                    break;
                                }

                                //EAT
                                if (_action._sysName == _wo_actionSystemName.Eat)
                                {
                                    // Eating applies the item's stat bonus first, then removes the
                                    // object through Take without adding it to the inventory.
                                    Eat(_interact);
                                    Take(_action, _event, _interact, _action._timeToFinishAction, true, false);
                                    break;
                                }

                                //DRINK
                                if (_action._sysName == _wo_actionSystemName.Drink)
                                {
                                    // Ocean water goes through DoAction, which allows a hold bar.
                                    // Any other drink is consumed at once.
                                    if (_interact.ITEM.ITEM_DATA._itemSpecialFamilySub == _item_subFamily.Ocean)
                                    {
                                        DoAction(false, _action, _interact);
                                        break;
                                    }
                                    else
                                    {
                                        Drink(_interact);
                                        break;
                                    }
                                }

                                if (_action._sysName == _wo_actionSystemName.Sleep)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }

                                //BUILD
                                if (_action._sysName == _wo_actionSystemName.Build)
                                {
                                    // Build, heal, examine, ignite, unlock and repair are craft
                                    // actions: DoAction checks materials before starting and
                                    // consumes them when the action finishes.
                                    DoAction(true, _action, _interact);
                                    break;
                                }

                                //HEAL
                                if (_action._sysName == _wo_actionSystemName.Heal)
                                {
                                    DoAction(true, _action, _interact);
                                    break;
                                }

                                //EXAMINE
                                if (_action._sysName == _wo_actionSystemName.Examine)
                                {
                                    DoAction(true, _action, _interact);
                                    break;
                                }

                                //IGNITE
                                if (_action._sysName == _wo_actionSystemName.Ignite)
                                {
                                    DoAction(true, _action, _interact);
                                    break;
                                }

                                //UNLOCK
                                if (_action._sysName == _wo_actionSystemName.Unlock)
                                {
                                    DoAction(true, _action, _interact);
                                    break;
                                }

                                //ACTIVATE
                                if (_action._sysName == _wo_actionSystemName.Activate)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }

                                //CRAFT
                                if (_action._sysName == _wo_actionSystemName.Craft)
                                {
                                    // Crafting opens the master UI in craft mode with this item as
                                    // the workbench. The item's sub-family chooses which workbench
                                    // is active.
                                    CORE.UI._activeType = _inventoryType.Craft;
                                    CORE.UI.Craft._fromWorkbench = _interact.ITEM;
                                    CORE.UI.Craft.ActiveWorkbench = _interact.ITEM.ITEM_DATA._itemSubFamily;
                                    CORE.PlayerController._input.ShowMasterUI();
                                    break;
                                }

                                //TALK
                                if (_action._sysName == _wo_actionSystemName.Talk)
                                {
                                    // Talk works only for the two NPC crafting families. The
                                    // reward flag is true for NpcRewardCraft and false for
                                    // NpcSpecialCraft, and the UI opens only when a blueprint list
                                    // was actually built.
                                    if (_interact.ITEM.ITEM_DATA._itemFamily != _item_Family.NpcRewardCraft && _interact.ITEM.ITEM_DATA._itemFamily != _item_Family.NpcSpecialCraft) break;

                                    CORE.UI._activeType = _inventoryType.Craft;
                                    CORE.UI.Craft._fromWorkbench = _interact.ITEM;
                                    CORE.UI.Craft.ActiveWorkbench = _interact.ITEM.ITEM_DATA._itemSubFamily;
                                    var _choseReward = true;
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.NpcRewardCraft) _choseReward = true;
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.NpcSpecialCraft) _choseReward = false;
                                    if (CORE.UI.Craft.CreateBlueprintsDATAListSpecial(_interact.ITEM.CRD_BlueprintList, _choseReward))
                                    {
                                        CORE.PlayerController._input.ShowMasterUI();
                                        break;
                                    }
                                    break;
                                }

                                //REPAIR
                                if (_action._sysName == _wo_actionSystemName.Repair)
                                {
                                    DoAction(true, _action, _interact);
                                    break;
                                }

                                //CAR BUY!!!
                                if (_action._sysName == _wo_actionSystemName.BuyAndDrive && CORE.ZONE_SETUP.canDriveHere)
                                {
                                    // The extra true travels through DoAction as _valueA into
                                    // BuyCar's _drive, so this purchase drives the new car away at
                                    // once.
                                    DoAction(false, _action, _interact, true);
                                    break;
                                }

                                //PUSH OBJECT
                                if (_action._sysName == _wo_actionSystemName.Push)
                                {
                                    // Static objects are moved by their mover component through
                                    // DoAction. Other objects get a physics impulse from Push.
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.PushStaticObject)
                                    {
                                        DoAction(false, _action, _interact);
                                        break;
                                    }
                                    else
                                    {
                                        Push(_interact);
                                        break;
                                    }
                                }

                                //HARVEST
                                if (_action._sysName == _wo_actionSystemName.Harvest)
                                {
                                    // Harvest runs only once the plant's durability is 0 or below.
                                    // Otherwise the press is used up with no effect.
                                    if (_interact.ITEM.Durability <= 0)
                                    {
                                        Harvest(_interact);
                                        break;
                                    }
                                    break;
                                }

                                //SCRAP CAR!!!
                                if (_action._sysName == _wo_actionSystemName.Scrap)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }

                                if (_action._sysName == _wo_actionSystemName.Travel)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }

                                //QUEST ACEPT!!
                                if (_action._sysName == _wo_actionSystemName.GetQuest)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }
                                if (_action._sysName == _wo_actionSystemName.GetDailyQuest)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }

                                //AS INTERACT!
                                if (_action._sysName == _wo_actionSystemName.Interact)
                                {
                                    // Plain Interact reacts only for FutureFeature items, by
                                    // showing a warning.
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.FutureFeature)
                                    {
                                        CORE.UI.Warning_FutureFeature();
                                        break;
                                    }
                                    break;
                                }
                                //---------------------
                                //STORE CAR TO GARAGE
                                if (_action._sysName == _wo_actionSystemName.StoreTheCarToMyGarage)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }

                            }

                            //SECONDARY
                            if (_secondary && _action._key == _input_key.secondary)
                            {
                                //GO TO LONG TRIP!!
                                if (_interact.ITEM.itsMeCar && CORE.ZONE_SETUP.canDriveHere)
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.playerCar)
                                    {
                                        //GO TO LONG TRIP!!
                                        if (!CORE.ZONE_SETUP.itsLongTrip && _action._sysName == _wo_actionSystemName.GoToLongTrip && _interact.ITEM._vehicle.curDamage < 100)
                                        {
                                            // The prompt used CanShowGoToLongTrip; running the
                                            // action checks it again here, and GoToLongTrip then
                                            // applies CanGoToLongTrip as well.
                                            if (!CanShowGoToLongTrip()) break;

                                            DoAction(false, _action, _interact);
                                            break;
                                        }

                                        if (CORE.ZONE_SETUP.itsLongTrip && _action._sysName == _wo_actionSystemName.LeaveLongTrip)
                                        {
                                            DoAction(false, _action, _interact);
                                            break;
                                        }
                                    }


                                // A player car not flagged itsMeCar can be stored in the garage
                                // from the secondary key where driving is allowed.
                                if (!_interact.ITEM.itsMeCar && CORE.ZONE_SETUP.canDriveHere)
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.playerCar)
                                    {
                                        if (_action._sysName == _wo_actionSystemName.StoreTheCarToMyGarage)
                                        {
                                            DoAction(false, _action, _interact);
                                            break;
                                        }
                                    }



                                //RAFT (engine)
                                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.playerRaft)
                                    if (CORE.PlayerStats.inRaft && _action._sysName == _wo_actionSystemName.Stop)
                                    {
                                        // Leaving the helm needs no hold. It unfreezes the player
                                        // directly.
                                        StopDriveRaft();
                                        break;
                                    }

                                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.engineRaft)
                                    if (CORE.Raft.EngineRun && _action._sysName == _wo_actionSystemName.Stop)
                                    {
                                        CORE.Raft.KillEngine(true);
                                        break;
                                    }

                                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.Sail)
                                    if (CORE.Raft.SailActive && _action._sysName == _wo_actionSystemName.Down)
                                    {
                                        DoAction(false, _action, _interact);
                                        break;
                                    }

                                // Take, Pickup, Eat and Drink on the secondary key mirror the
                                // primary handlers, so item data can bind these actions to either
                                // key.
                                if (_action._sysName == _wo_actionSystemName.Take)
                                {
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.DontAddToInventory)
                                    {
                                        Take(null, _event, _interact, _action._timeToFinishAction, true, false);
                                        break;
                                    }
                                    else
                                    {
                                        Take(_action, _event, _interact, _action._timeToFinishAction, true);
                                        break;

                                    }
                                }

                                //PICKUP
                                if (_action._sysName == _wo_actionSystemName.Pickup)
                                {
                                    _interactGrab.StartPickUp();
                                    break;
                                }

                                //EAT
                                if (_action._sysName == _wo_actionSystemName.Eat)
                                {
                                    Eat(_interact);
                                    Take(_action, _event, _interact, _action._timeToFinishAction, true, false);
                                    break;
                                }

                                //DRINK
                                if (_action._sysName == _wo_actionSystemName.Drink)
                                {
                                    if (_interact.ITEM.ITEM_DATA._itemSpecialFamilySub == _item_subFamily.Ocean)
                                    {
                                        DoAction(false, _action, _interact);
                                        break;
                                    }
                                    else
                                    {
                                        Drink(_interact);
                                        break;
                                    }
                                }


                                //NOTE
                                if (_action._sysName == _wo_actionSystemName.NoteItems)
                                {
                                    //CAR REPAIR!!!
                                    if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.repair && _interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.car)
                                    {
                                        // Notes for a car repair station open only when the car
                                        // has at least 1 damage, which matches the prompt ShowUI
                                        // shows. The press is used up either way.
                                        if (_interact.ITEM._vehicle.curDamage >= 1)
                                        {
                                            CORE.UI.UI_NOTES.CreateNotes(_interact.ITEM);
                                            break;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        CORE.UI.UI_NOTES.CreateNotes(_interact.ITEM);
                                        break;
                                    }

                                }

                                //CAR BUY!!!
                                if (_action._sysName == _wo_actionSystemName.BuyAndMoveToGarage)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }


                                //SCRAP CAR!!!
                                if (_action._sysName == _wo_actionSystemName.Scrap)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }

                                //SLEEP!!!
                                if (_action._sysName == _wo_actionSystemName.Sleep)
                                {
                                    DoAction(false, _action, _interact);
                                    break;
                                }

                                // AddFuel is a craft action. When it finishes, CraftFinalize adds
                                // 60 to the fireplace's timer and returns any listed items.
                                if (_action._sysName == _wo_actionSystemName.AddFuel)
                                {
                                    DoAction(true, _action, _interact);
                                    break;
                                }


                            }//IF INPUTS
                        }//FOREACH
                    }
                    else if (!_itsSpecialAction)
                    {
                        // Held-object path: only actions without _requiredAny are considered. The
                        // attack key comes from the controller's input flag, not from a
                        // button-down read here.
                        foreach (_wo_hold_object_action _action in _interact.ITEM.ITEM_DATA.HoldObject_Action)
                        {
                            //ONLY NOT REQUIRED ACTIONS!!!!!!!!!!!!!!
                            if (!_action._requiredAny)
                            {
                                if (CORE.PlayerController._input._inputAttack)
                                    if (_action._key == _input_key.attack)
                                    {
                                        //THROW 
                                        if (_action._sysName == _wo_actionSystemName.Throw)
                                        {
                                            // Throw and PutDown both release the object with true.
                                            // Take, Eat and Drink release it with false after
                                            // consuming it.
                                            _interactGrab.StopPickUp(true);
                                            break;
                                        }
                                    }

                                //IF INPUTS
                                if (_primary && _action._key == _input_key.primary)
                                {
                                    //PUT DOWN
                                    if (_action._sysName == _wo_actionSystemName.PutDown)
                                    {
                                        _interactGrab.StopPickUp(true);
                                        break;
                                    }
                                }

                                if (_secondary && _action._key == _input_key.secondary)
                                {
                                    //TAKE 
                                    if (_action._sysName == _wo_actionSystemName.Take)
                                    {
                                        // Taking from the hand uses a zero wait with waiting off,
                                        // and the item goes into the inventory.
                                        Take(null, _event, _interact, 0f, false, true);
                                        _interactGrab.StopPickUp(false);
                                        break;
                                    }
                                    //EAT
                                    if (_action._sysName == _wo_actionSystemName.Eat)
                                    {
                                        Eat(_interact);
                                        Take(null, _event, _interact, _action._timeToFinishAction, true, false);
                                        _interactGrab.StopPickUp(false);
                                        break;
                                    }
                                    //DRINK
                                    if (_action._sysName == _wo_actionSystemName.Drink)
                                    {
                                        Drink(_interact);
                                        _interactGrab.StopPickUp(false);
                                        break;
                                    }
                                }//IF INPUTS  
                            }
                        }
                    }
                    else
                    {
                        // Special path: the held object is used on _specialInteractObject, which
                        // ShowUIforRequiredGO set. An action applies when the target's data equals
                        // its required item or the target's family equals its required family.
                        foreach (_wo_hold_object_action _action in _interact.ITEM.ITEM_DATA.HoldObject_Action)
                        {
                            if (_action._requiredAny)
                            {
                                if (_specialInteractObject.ITEM.ITEM_DATA == _action._requiredItem ||
                                    _specialInteractObject.ITEM.ITEM_DATA._itemFamily == _action._requiredFamily)
                                {
                                    if (_primary && _action._key == _input_key.primary)
                                    {
                                        //REFILL
                                        if (_action._sysName == _wo_actionSystemName.ReFill)
                                        {
                                            // Any pour that is running is stopped before a new one
                                            // starts, so two Refill chains never change the same
                                            // capacities together.
                                            if (_refillRoutine != null) StopCoroutine(_refillRoutine);
                                            _refillRoutine = StartCoroutine(Refill(_action._sysName, "PrimaryAction", _action, _specialSecondaryAction, _interact));
                                            break;
                                        }

                                        //FILL UP
                                        if (_action._sysName == _wo_actionSystemName.FillUp)
                                        {
                                            if (_refillRoutine != null) StopCoroutine(_refillRoutine);
                                            _refillRoutine = StartCoroutine(Refill(_action._sysName, "PrimaryAction", _action, _specialSecondaryAction, _interact));
                                            break;
                                        }

                                        //WATERING
                                        if (_action._sysName == _wo_actionSystemName.Watering)
                                        {
                                            if (_refillRoutine != null) StopCoroutine(_refillRoutine);
                                            _refillRoutine = StartCoroutine(Refill(_action._sysName, "PrimaryAction", _action, _specialSecondaryAction, _interact));
                                            break;
                                        }

                                        //PLANT
                                        if (_action._sysName == _wo_actionSystemName.Plant)
                                        {
                                            // Planting happens at once and uses up the seed, so it
                                            // does not go through Refill.
                                            Plant(_action, _interact, _interactGrab, _event);
                                            break;
                                        }

                                        //FUEL CAN
                                        if (_action._sysName == _wo_actionSystemName.GetGas)
                                        {
                                            if (_refillRoutine != null) StopCoroutine(_refillRoutine);
                                            _refillRoutine = StartCoroutine(Refill(_action._sysName, "PrimaryAction", _action, _specialSecondaryAction, _interact));
                                            break;
                                        }
                                    }

                                    if (_secondary && _action._key == _input_key.secondary)
                                    {
                                        if (_action._sysName == _wo_actionSystemName.GetGas)
                                        {
                                            if (_refillRoutine != null) StopCoroutine(_refillRoutine);
                                            // On the secondary key the stored primary action is
                                            // passed as the primary argument, so the prompt
                                            // rebuilt by Refill still shows both actions.
                                            _refillRoutine = StartCoroutine((Refill(_action._sysName, "SecondaryAction", _specialPrimaryAction, _action, _interact)));
                                            break;
                                        }

                                        if (_action._sysName == _wo_actionSystemName.FillUp)
                                        {
                                            if (_refillRoutine != null) StopCoroutine(_refillRoutine);
                                            _refillRoutine = StartCoroutine((Refill(_action._sysName, "SecondaryAction", _specialPrimaryAction, _action, _interact)));
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {
                    // The else belongs to the inner if, so this runs when the cursor is hidden but
                    // either no button was pressed or actions are blocked. Any grabbed object is
                    // then released with true.
                    if (_interactGrab != null) _interactGrab.StopPickUp(true);
                }

            // Every path that reaches this line reports success, even when no action matched.
            return true;

        }

        /// <summary>
        /// Runs an action in two phases. On the first call (_finish false), a hold action checks
        /// materials (craft actions only, and only while the bar is empty), starts
        /// HoldProgressAction and returns. HoldProgressAction calls back with _finish true once the
        /// bar is full. A non-hold action goes straight to the finish phase. There both bars are
        /// reset, holdActionFinished keeps the effect from running twice, and the action name and
        /// item family choose the effect. _valueA is used only as BuyCar's drive flag.
        /// </summary>
        private void DoAction(bool _itsCraftSction, _wo_interact_action ACTION, vp_Interactable _interact, bool _valueA = false, bool _finish = false)
        {
            if (WaitAfterHoldAction) return;

            if (!_finish)
            {
                // Cleared on each new attempt so that the finish phase can run once for it.
                holdActionFinished = false;

                if (ACTION._holdAction)
                {
                    //ITS CRAFT ACTION!!!
                    if (_itsCraftSction)
                    {
                        //PREVENT BUILD!!!
                        if (ACTION._key == _input_key.primary)
                            if (CORE.UI_INTERACT.InteractActions[0]._holdProgress.fillAmount <= 0)
                                {
                                    // The material check runs only when a hold starts with an
                                    // empty bar. If something is missing, Craft shows a warning
                                    // and the action stops before the bar starts.
                                    if (!Craft(1, false, _interact, ACTION))
                                    {
                                        return;
                                    }
                                }
                        if (ACTION._key == _input_key.secondary)
                            if (CORE.UI_INTERACT.InteractActions[1]._holdProgress.fillAmount <= 0)
                                 {
                                    if (!Craft(1, false, _interact, ACTION))
                                    {
                                        return;
                                    }
                                }

                        // The button name passed here is the one HoldProgressAction polls to
                        // decide whether the hold goes on.
                        if (ACTION._key == _input_key.primary) StartCoroutine(HoldProgressAction(_itsCraftSction, "PrimaryAction", ACTION, _interact, _valueA));
                        if (ACTION._key == _input_key.secondary) StartCoroutine(HoldProgressAction(_itsCraftSction, "SecondaryAction", ACTION, _interact, _valueA));

                    }
                    else
                    {
                        if (ACTION._key == _input_key.primary) StartCoroutine(HoldProgressAction(_itsCraftSction, "PrimaryAction", ACTION, _interact, _valueA));
                        if (ACTION._key == _input_key.secondary) StartCoroutine(HoldProgressAction(_itsCraftSction, "SecondaryAction", ACTION, _interact, _valueA));
                    }


                    return;
                }

            }

            // Resetting both bars here means a finished action leaves no partial fill for the next
            // prompt.
            CORE.UI_INTERACT.InteractActions[0]._holdProgress.fillAmount = 0; CORE.UI_INTERACT.InteractActions[1]._holdProgress.fillAmount = 0;
            // Set on the first finish and cleared only when a new hold starts, so later finish
            // calls for the same start only reset the bars.
            if (holdActionFinished) return; else { holdActionFinished = true; }

            //----------------
            //RAFT
            if (ACTION._sysName == _wo_actionSystemName.Drive && _interact.ITEM.ITEM_DATA._itemFamily == _item_Family.playerRaft)
            {
                // The raft and sail effects check both the action name and the family, because the
                // names Drive, Up and Down are also used by other objects.
                StartDriveRaft(_interact.GetComponent<A_RaftDriveProp>()); return;
            }

            if (ACTION._sysName == _wo_actionSystemName.Up && _interact.ITEM.ITEM_DATA._itemFamily == _item_Family.Sail)
            {
                CORE.Raft.SailsUpDown(_interact.GetComponent<A_RaftSail>(), true);
                return;
            }

            if (ACTION._sysName == _wo_actionSystemName.Down && _interact.ITEM.ITEM_DATA._itemFamily == _item_Family.Sail)
            {
                CORE.Raft.SailsUpDown(_interact.GetComponent<A_RaftSail>(), false);
                return;
            }

            //----------------
            if (ACTION._sysName == _wo_actionSystemName.Drink)
            {
                Drink(_interact);
                return;
            }
            if (ACTION._sysName == _wo_actionSystemName.Sleep)
            {
                Sleep(_interact);
                return;
            }
            //SCRAP CAR!!!
            if (ACTION._sysName == _wo_actionSystemName.Scrap)
            {
                Scrap(_interact);
                return;
            }
            if (ACTION._sysName == _wo_actionSystemName.StoreTheCarToMyGarage)
            {
                StoreCar(_interact);
                return;
            }

            //CAR BUY!!!
            if (ACTION._sysName == _wo_actionSystemName.BuyAndMoveToGarage)
            {
                BuyCar(_interact, _valueA);
                return;
            }
            // The zone rule is checked again when the action finishes, so the purchase goes
            // through only if driving is allowed at that moment.
            if (ACTION._sysName == _wo_actionSystemName.BuyAndDrive && CORE.ZONE_SETUP.canDriveHere)
            {
                BuyCar(_interact, _valueA);
                return;
            }


            //PUSH
            if (ACTION._sysName == _wo_actionSystemName.Push)
                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.PushStaticObject)
                {
                    // Finishing a push on a static object hands the movement to its mover
                    // component.
                    _interact._root.GetComponent<RenroRix_MoveObject>().Move();
                    return;
                }

            //BUILD - REPAIR - CRAFT
            if (_itsCraftSction)
            {
                // Craft with _finish true checks the materials again and, when they suffice, calls
                // CraftFinalize to consume them and apply the effect. Ignite also triggers an
                // achievement.
                Craft(1, true, _interact, ACTION);
                if (ACTION._sysName == _wo_actionSystemName.Ignite) CORE.A_CORE.STEAM.STATandACHI.SteamStaticAchiActive(SteamAchi.ACHI_FIRST_IGNITE);
                return;
            }


            //DRIVE
            if (ACTION._sysName == _wo_actionSystemName.GoToLongTrip)
            {
                GoToLongTrip(_interact);
                return;
            }

            if (ACTION._sysName == _wo_actionSystemName.LeaveLongTrip)
            {
                LeaveLongTrip(_interact);
                return;
            }

            if (ACTION._sysName == _wo_actionSystemName.Activate)
            {

                // A zone activator switches on the matching area, then hides itself for the
                // cooldown through WaitAfterHoldActionRun. Other families and sub-families do
                // nothing.
                if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.activateZone)
                {

                    if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.zoneForest)
                    {
                        CORE.SCENE_ZONE_TRIGGER.ActiveForest();
                        StartCoroutine(WaitAfterHoldActionRun(_interact));
                        return;
                    }
                    else if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.zoneWinter)
                    {
                        CORE.SCENE_ZONE_TRIGGER.ActiveWinter();
                        StartCoroutine(WaitAfterHoldActionRun(_interact));
                        return;
                    }
                    else if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.zoneDesert)
                    {
                        CORE.SCENE_ZONE_TRIGGER.ActiveDesert();
                        StartCoroutine(WaitAfterHoldActionRun(_interact));
                        return;
                    }

                }
                return;
            }

            //TRIP
            if (ACTION._sysName == _wo_actionSystemName.Travel)
            {
                // The helipad is the _root of the interactable's A_Interact component. It is
                // stored before the travel map opens.
                CORE.TRAVEL.fromHelipad = _interact.GetComponent<A_Interact>()._root;
                CORE.UI._activeType = _inventoryType.TravelMap;
                CORE.PlayerController._input.ShowMasterUI();
                return;
            }

            //QUEST ACEPT!!
            if (ACTION._sysName == _wo_actionSystemName.GetQuest)
            {
                // Taking a quest uses the first entry in the item's quest list. The board entry
                // stays hidden for good only when both the activation and the removal from the
                // board succeed. The writing sound plays either way.
                if (CORE.QUESTS.ActiveNewQuestFromWo(_interact.ITEM.ITEM_DATA.QUESTs[0].Q_ID))
                    if (_interact.MyQuestTabule.RemoveQuest(_interact.ITEM.ITEM_DATA.QUESTs[0]))
                        StartCoroutine(WaitAfterHoldActionRun(_interact, true));

                CORE.A_CORE.MASTER_AUDIO._writeNotes.Play();
                return;
            }
            if (ACTION._sysName == _wo_actionSystemName.GetDailyQuest)
            {
                if (CORE.QUESTS.ActiveNewQuestFromWo(_interact.ITEM.ITEM_DATA.QUESTs[0].Q_ID))
                    if (_interact.MyQuestTabule.RemoveQuest(_interact.ITEM.ITEM_DATA.QUESTs[0]))
                        StartCoroutine(WaitAfterHoldActionRun(_interact, true));

                CORE.A_CORE.MASTER_AUDIO._writeNotes.Play();
                return;
            }

        }

        /// <summary>
        /// Cooldown after a finished action. It sets WaitAfterHoldAction, which makes
        /// CompileActions and DoAction ignore input, and hides the object for WAIT_1_SEC. It then
        /// lifts the block and shows the object again, unless the object is meant to stay hidden.
        /// </summary>
        private IEnumerator WaitAfterHoldActionRun(vp_Interactable _interact, bool _letInteractGoHidden = false)
        {
            WaitAfterHoldAction = true;
            RenroRix_tool_vars.ActiveObject(_interact.gameObject, false);
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            WaitAfterHoldAction = false;
            if (!_letInteractGoHidden) RenroRix_tool_vars.ActiveObject(_interact.gameObject, true);
        }

        /// <summary>
        /// Set when a finish runs and cleared when a new hold starts; DoAction checks it to run
        /// each effect once.
        /// </summary>
        private bool holdActionFinished = false;
        private bool WaitAfterHoldAction = false;
        /// <summary>
        /// Fills the hold bar by calling itself. Each step waits WAIT_0_05_SEC and then checks the
        /// slot's bar; a full bar finishes the action through DoAction. While the button stays
        /// down, the bar grows by 6 times the frame's deltaTime, and the coroutine starts a copy of
        /// itself and waits for that copy. Releasing the button resets both bars, which cancels the
        /// action.
        /// </summary>
        private IEnumerator HoldProgressAction(bool _itsCraftSction, string _button, _wo_interact_action ACTION, vp_Interactable _interact, bool _valueA = false)
        {
            if (CORE.UI._debugUI) Debug.Log("HOLD ACTION (" + ACTION._sysName + ") START ");

            if (CORE.UI._debugUI) Debug.Log("Fill progress (primary) " + CORE.UI_INTERACT.InteractActions[0]._holdProgress.fillAmount);

            yield return RenroRix_tool_vars.WAIT_0_05_SEC;

            if (ACTION._key == _input_key.primary)
                if (CORE.UI_INTERACT.InteractActions[0]._holdProgress.fillAmount >= 1)
                {
                    DoAction(_itsCraftSction, ACTION, _interact, _valueA, true);
                    // yield return true does not end the coroutine. It goes on to the button
                    // check, so a button still held starts a new fill, and the holdActionFinished
                    // guard in DoAction stops the effect from running again.
                    yield return true;
                }

            if (ACTION._key == _input_key.secondary)
                if (CORE.UI_INTERACT.InteractActions[1]._holdProgress.fillAmount >= 1)
                {
                    DoAction(_itsCraftSction, ACTION, _interact, _valueA, true);
                    yield return true;
                }

            if (vp_Input.GetButton(_button))
            {
                // At 60 fps each step adds about 6 × 0.0167 ≈ 0.1, so about ten held steps bring
                // the bar to 1.
                if (ACTION._key == _input_key.primary) CORE.UI_INTERACT.InteractActions[0]._holdProgress.fillAmount += 6f * Time.deltaTime;
                if (ACTION._key == _input_key.secondary) CORE.UI_INTERACT.InteractActions[1]._holdProgress.fillAmount += 6f * Time.deltaTime;

                yield return StartCoroutine(HoldProgressAction(_itsCraftSction, _button, ACTION, _interact, _valueA));
                yield break;
            }
            else
            {
                // Releasing early clears both bars, and DoAction is never called to finish.
                CORE.UI_INTERACT.InteractActions[0]._holdProgress.fillAmount = 0; CORE.UI_INTERACT.InteractActions[1]._holdProgress.fillAmount = 0;
                //NO ACTION AFTER CANCELED
                yield return false;
            }
        }


        /// <summary>
        /// Refused with a warning while a quest state blocks scrapping. Otherwise each listed scrap
        /// item is added to global resources with its unit count, and one scrap collectible is
        /// counted. Without scrap data it only logs. The object's root is destroyed in both of the
        /// non-blocked cases.
        /// </summary>
        public void Scrap(vp_Interactable _interact)
        {
            if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.BlockScrap)) { CORE.UI.Warning_ActionNotAllowed(); return; }

            if (_interact.ITEM.ITEM_DATA._scrapData != null)
            {
                foreach (_wo_interact_required_item _item in _interact.ITEM.ITEM_DATA._scrapData._scrapItems)
                {
                    CORE.UI.GlobalResources.AddToInventory(true, _item._item.CreateNewItemDataFromSO(CORE), 0f, _item._units);
                }
                CORE.GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.ScrapItems, 1);
            }
            else
            {
                Debug.Log("THIS ITEM NOT HAVE SCRAP DATA!!!");
            }

            Destroy(_interact._root);
        }

        /// <summary>
        /// Plants the held seed into the target's field box, plays its sound, removes the held
        /// object without adding it to the inventory, shows a notice and drops the grab. Any null
        /// argument stops the method before anything changes.
        /// </summary>
        private void Plant(_wo_hold_object_action ACTION, vp_Interactable _interact, A_InteractGrab _interactGrab, vp_PlayerEventHandler _event)
        {
            if (_interact == null) return;
            if (_specialInteractObject == null) return;

            if (_interactGrab == null) return;

            //---------------------------------
            var cacheSeed = _interact.ITEM.ITEM_DATA;

            // The field receives the seed's global resource data, not the seed data itself.
            _specialInteractObject.ITEM._FieldBox.PlantNew(_specialInteractObject, _interact.ITEM.ITEM_DATA._globalResources);
            PlayAudio(_interact.ITEM.ITEM_DATA._soundFamily);
            // _playAudio is false because PlayAudio has already run above.
            Take(null, _event, _interact, ACTION._timeToFinishAction, true, false, false);
            CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Item, _interact.ITEM.ITEM_DATA, null, _interact.ITEM, 1f);
            _interactGrab.StopPickUp(false);

            //---------------------------------
            //BACK SEED!!!
            StartCoroutine(TryGetSameSeedAfterPlant(cacheSeed));
        }

        /// <summary>
        /// After WAIT_0_5_SEC, calls PickupItem for one unit of the first backpack entry whose data
        /// matches the planted seed. The data was cached before Take, so changes to the
        /// interactable do not affect the match.
        /// </summary>
        private IEnumerator TryGetSameSeedAfterPlant(SO_Item_Data cacheSeed)
        {
            yield return RenroRix_tool_vars.WAIT_0_5_SEC;

            foreach (A_ItemData _item in CORE.UI.PlayerBackpack.DATA)
            {
                if (_item.AID_ITEM_DATA == cacheSeed)
                {
                    CORE.UI.PlayerBackpack.PickupItem(_item, 0, 1);
                    break;
                }
            }

            yield return true;
        }

        /// <summary>
        /// Gives 6 units of the plant's global resource to the backpack when there is room, then
        /// removes the plant from its field. Without room only a warning appears and the plant
        /// stays.
        /// </summary>
        private void Harvest(vp_Interactable _interact)
        {
            if (_interact == null) return;

            int _units = 6;

            var _item = _interact.ITEM.ITEM_DATA._globalResources.CreateNewItemDataFromSO(CORE);

            //PRELOAD!!!
            if (CORE.UI.PlayerBackpack.itsFreeSpace(_item, _units))
            {
                PlayAudio(_interact.ITEM.ITEM_DATA._soundFamily);
                CORE.UI.PlayerBackpack.AddToInventory(true, _item, 0, _units, true);

                _interact.ITEM._FieldBox.RemovePlant(_interact);
                return;
            }

            CORE.UI.Warning_ThereIsNoSpaceInInventory(_inventoryType.BackPack);
        }

        /// <summary>
        /// Moves liquid between the held object (_interact) and the special target in repeated
        /// steps. ReFill and Watering pour from the held object into the target; GetGas and FillUp
        /// draw from the target into the held object. Each step moves up to _speed × _c, limited by
        /// what the source holds and what the target can take. It then rebuilds the prompt, plays a
        /// sound if anything moved, waits WAIT_0_2_SEC, and starts itself again with _c raised by
        /// 1.5 while the button stays down. A missing object or a failed LiquidCanProcess check
        /// ends the chain after rebuilding the prompt.
        /// </summary>
        private IEnumerator Refill(_wo_actionSystemName ACTION, string _button, _wo_hold_object_action ACTION_primary, _wo_hold_object_action ACTION_secondary, vp_Interactable _interact = null, float _c = 1f, A_InteractGrab _ig = null)
        {
            if (_interact == null)
            {
                ShowUIforRequiredGO(_interact, _specialInteractObject, ACTION_primary, ACTION_secondary, true);
                yield return false;
                yield break;
            }

            if (_specialInteractObject == null)
            {
                ShowUIforRequiredGO(_interact, _specialInteractObject, ACTION_primary, ACTION_secondary, true);
                yield return false;
                yield break;
            }

            if (_interact != null && _specialInteractObject != null)
                if (ACTION == _wo_actionSystemName.ReFill || ACTION == _wo_actionSystemName.Watering)
                {
                    //UNIVERSAL FOR TARGET
                    if (!_A_GameLogic.LiquidCanProcess(_interact.ITEM, _specialInteractObject.ITEM)) { ShowUIforRequiredGO(_interact, _specialInteractObject, ACTION_primary, ACTION_secondary, true); yield return false; yield break; }
                }

            if (_interact != null && _specialInteractObject != null)
                if (ACTION == _wo_actionSystemName.GetGas || ACTION == _wo_actionSystemName.FillUp)
                {
                    if (!_A_GameLogic.LiquidCanProcess(_specialInteractObject.ITEM, _interact.ITEM)) { ShowUIforRequiredGO(_interact, _specialInteractObject, ACTION_primary, ACTION_secondary, true); yield return false; yield break; }
                }

            // The base step is 0.5 units, or 0.1 for watering, scaled by _c, which starts at 1 and
            // grows by 1.5 on each repeat. So a ReFill speeds up: 0.5, 1.25, 2.0, 2.75 units per
            // step.
            float _speed = 0.5f;

            if (ACTION == _wo_actionSystemName.Watering)
            {
                _speed = 0.1f;
            }

            _speed = _speed * _c;

            float _cache = _speed;

            //----------------------------
            //UNIVERSAL FOR SOURCE!
            if (ACTION == _wo_actionSystemName.ReFill || ACTION == _wo_actionSystemName.Watering)
            {
                if (ACTION == _wo_actionSystemName.Watering)
                {
                    // Watering pauses the field box while pouring. It is unpaused when a step
                    // moves nothing or when the button is released.
                    _specialInteractObject.ITEM._FieldBox._paused = true;
                }

                ///UNIVERSAL SOURCE TO TARGET
                _A_GameLogic.LiquidToTarget(_interact.ITEM, _specialInteractObject.ITEM);

                //source clear
                if ((_interact.ITEM.CurCapacity - _speed) <= 0)
                {
                    // Source limit, for example: a source holding 0.3 with a step of 0.5 gives 0.3
                    // − 0.5 ≤ 0, so the step shrinks to 0.3 and empties the source exactly.
                    _cache = _interact.ITEM.CurCapacity;
                }
                //target clear
                if ((_specialInteractObject.ITEM.CurCapacity + _speed) > _specialInteractObject.ITEM.MaxCapacity)
                {
                    // Target limit, for example: a target at 9.8 of 10 with a step of 0.5 would
                    // overflow, so the step becomes min(step, 0.2).
                    _cache = Mathf.Min(_cache, _specialInteractObject.ITEM.MaxCapacity - _specialInteractObject.ITEM.CurCapacity);
                }

                //update
                _interact.ITEM.CurCapacity -= _cache;


                // EmptyLiquit is called on the source after its capacity has dropped.
                _A_GameLogic.EmptyLiquit(_interact.ITEM);


                // The target receives the same amount through RefillCarTank that was taken from
                // the source.
                _specialInteractObject.ITEM.RefillCarTank(_cache);

                if (ACTION_primary != null)
                    if (ACTION_primary._skillUpData != null)
                    {
                        // Skill gain comes from the primary action's data and is applied on every
                        // step of a pour.
                        CORE.PlayerStats.UpdateSkill(_interact.ITEM.ITEM_DATA, ACTION_primary._skillUpData._skill, ACTION_primary._skillUpData._skillUp, 1, true);
                    }
            }

            if (ACTION == _wo_actionSystemName.GetGas || ACTION == _wo_actionSystemName.FillUp)
            {
                _A_GameLogic.LiquidToTarget(_specialInteractObject.ITEM, _interact.ITEM);

                //source clear
                if ((_specialInteractObject.ITEM.CurCapacity - _speed) <= 0)
                {
                    _cache = _specialInteractObject.ITEM.CurCapacity;
                }
                //target clear
                if ((_interact.ITEM.CurCapacity + _speed) > _interact.ITEM.MaxCapacity)
                {
                    _cache = Mathf.Min(_cache, _interact.ITEM.MaxCapacity - _interact.ITEM.CurCapacity);
                }

                _interact.ITEM.CurCapacity += _cache;
                // The held container is also clamped to MaxCapacity after the amount is added.
                if (_interact.ITEM.CurCapacity > _interact.ITEM.MaxCapacity) _interact.ITEM.CurCapacity = _interact.ITEM.MaxCapacity;

                _A_GameLogic.EmptyLiquit(_specialInteractObject.ITEM);

                // A negative amount passed to RefillCarTank takes the drawn liquid out of the
                // target.
                _specialInteractObject.ITEM.RefillCarTank(-_cache);
            }


            //AFTER ANY ACTION - NEED SHOW UI FOR REFRESH
            ShowUIforRequiredGO(_interact, _specialInteractObject, ACTION_primary, ACTION_secondary);

            //----------------------------
            if (_cache > 0)
            {
                //SOUNDS
                if (_ig == null) _ig = _interact.GetComponent<A_InteractGrab>();
                // The grab component is looked up once and passed on to later steps. The refill
                // sound starts only when the audio source is idle, so repeated steps do not stack
                // it.
                if (_ig != null)
                    if (!_ig.m_Audio.isPlaying)
                        vp_AudioUtility.PlayRandomSound(_ig.m_Audio, _ig.ReFillSounds, _ig.SoundsPitch);
            }
            else
            {
                // Nothing moved because the source is empty or the target is full: the field is
                // unpaused and the prompt refreshed. yield return false does not end the
                // coroutine, so it still waits and repeats while the button is held.
                if (ACTION == _wo_actionSystemName.Watering)
                    if (_specialInteractObject != null)
                    {
                        _specialInteractObject.ITEM._FieldBox._paused = false;
                    }

                ShowUIforRequiredGO(_interact, _specialInteractObject, ACTION_primary, ACTION_secondary);
                yield return false;
            }

            yield return RenroRix_tool_vars.WAIT_0_2_SEC;

            // Button still held: start the next step and keep its handle so CompileActions can
            // stop it.
            if (vp_Input.GetButton(_button))
            {
                _c += 1.5f;
                _refillRoutine = StartCoroutine(Refill(ACTION, _button, ACTION_primary, ACTION_secondary, _interact, _c, _ig));
                yield break;
            }
            else
            {
                // Button released: unpause the field and refresh the prompt.
                if (ACTION == _wo_actionSystemName.Watering)
                    if (_specialInteractObject != null)
                    {
                        _specialInteractObject.ITEM._FieldBox._paused = false;
                    }

                ShowUIforRequiredGO(_interact, _specialInteractObject, ACTION_primary, ACTION_secondary);
                yield return false; yield break;
            }


        }

        /// <summary>
        /// Moves a world object into the player's possessions. Credits, blueprints and
        /// inventory-slot items change player state directly and then finish the object through
        /// Wait without adding it to the inventory. Global resources first replace their data with
        /// the resource they stand for. Other items need backpack space when addIntoInventory is
        /// true, otherwise a warning ends the call. After that come the sound, Wait with the
        /// computed delay, optional skill gain and quest progress.
        /// </summary>
        private void Take(_wo_interact_action ACTION, vp_PlayerEventHandler _event, vp_Interactable _interact,
            float _timeToFinishAction, bool waiting, bool addIntoInventory = true, bool _playAudio = true)
        {
            //GLOBAL RESOURSE MONEY
            if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.credits)
            {
                // The credit amount is the item's CurCapacity cast to int, so 12.9 gives 12.
                CORE.PlayerStats.UpdateCredits((int)_interact.ITEM.CurCapacity);
                CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Credits, _interact.ITEM.ITEM_DATA, null, _interact.ITEM, _interact.ITEM.CurCapacity);
                PlayAudio(_interact.ITEM.ITEM_DATA._soundFamily);
                _interact.Wait(_timeToFinishAction, true, false);
                return;
            }
            //GLOBAL RESOURSE BLUEPRINT
            if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.learn_blueprint)
            {
                // Blueprints are recorded by the name of their global resource. One that is
                // already known only shows a warning.
                if (!CORE.PlayerStats.SKILLS.learnedBP.Contains(_interact.ITEM.ITEM_DATA._globalResources.name))
                {
                    CORE.PlayerStats.SKILLS.learnedBP.Add(_interact.ITEM.ITEM_DATA._globalResources.name);
                    CORE.UI.Warning_LearnedBP();
                }
                else
                {
                    CORE.UI.Warning_AlredyKnowBP();
                }

                PlayAudio(_interact.ITEM.ITEM_DATA._soundFamily);
                _interact.Wait(_timeToFinishAction, true, false);
                return;
            }

            //GLOBAL RESOURSE INVENTORY UPDATE (BAG,WEAPON,ARMOR)
            if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.expand_inventory)
            {
                if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.backpack_slot)
                {
                    // Each slot item adds one slot, up to the maximum. At the maximum, the warning
                    // is shown with its true flag and nothing changes.
                    if (CORE.UI.PlayerBackpack._curAvailableSlots < CORE.UI.PlayerBackpack._maxAvailableSlots)
                    {
                        CORE.UI.PlayerBackpack._curAvailableSlots++;
                        CORE.UI.Warning_ExpandingInventorySlot(_inventoryType.BackPack);
                    }
                    else
                    {
                        CORE.UI.Warning_ExpandingInventorySlot(_inventoryType.BackPack, true);
                    }
                }

                if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.weapon_slot)
                {
                    if (CORE.UI.WeaponList._curAvailableSlots < CORE.UI.WeaponList._maxAvailableSlots)
                    {
                        CORE.UI.WeaponList._curAvailableSlots++;
                        CORE.UI.Warning_ExpandingInventorySlot(_inventoryType.WeaponsList);
                    }
                    else
                    {
                        CORE.UI.Warning_ExpandingInventorySlot(_inventoryType.WeaponsList, true);
                    }
                }

                if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.armor_slot)
                {
                    if (CORE.UI.ArmorList._curAvailableSlots < CORE.UI.ArmorList._maxAvailableSlots)
                    {
                        CORE.UI.ArmorList._curAvailableSlots++;
                        CORE.UI.Warning_ExpandingInventorySlot(_inventoryType.ArmorsList);
                    }
                    else
                    {
                        CORE.UI.Warning_ExpandingInventorySlot(_inventoryType.ArmorsList, true);
                    }
                }


                PlayAudio(_interact.ITEM.ITEM_DATA._soundFamily);
                _interact.Wait(_timeToFinishAction, true, false);
                return;
            }


            //GLOBAL RESOURCE OBJECT TAKE / DONT USE INVENTORY
            if (_interact.ITEM.ITEM_DATA._itemFamily == _item_Family.globalResource || _interact.ITEM.ITEM_DATA._itemFamily == _item_Family.InsertGlobalItem)
            {
                if (_interact.ITEM.ITEM_DATA._globalResources != null)
                {
                    // Replaces the item's data with the resource data it refers to, so every later
                    // check and the quest progress in this call use that resource.
                    _interact.ITEM.ITEM_DATA = _interact.ITEM.ITEM_DATA._globalResources;
                }
            }

            // Global resources skip the backpack space check.
            if (_interact.ITEM.ITEM_DATA._itemFamily != _item_Family.globalResource) if (addIntoInventory == true)
                    if (CORE.UI.PlayerBackpack.itsFreeSpace(_interact.ITEM.CreateNewItemData(CORE), _interact.ITEM.Units) == false)
                    {
                        CORE.UI.Warning_ThereIsNoSpaceInInventory(_inventoryType.BackPack);
                        return;
                    }

            // The delay is 0.5 s by default, the action's own time when that is not zero, and 0
            // when waiting is false. For example, _timeToFinishAction 2 with waiting true gives 2.
            float _timeWait = 0.5f;
            if (_timeToFinishAction != 0)
            {
                _timeWait = _timeToFinishAction;
            }
            if (waiting == false) _timeWait = 0f;

            if (_playAudio) PlayAudio(_interact.ITEM.ITEM_DATA._soundFamily);
            _interact.Wait(_timeWait, true, addIntoInventory);

            if (ACTION != null)
                if (ACTION._skillUpData != null)
                {
                    CORE.PlayerStats.UpdateSkill(_interact.ITEM.ITEM_DATA, ACTION._skillUpData._skill, ACTION._skillUpData._skillUp, 1, true);
                }

            // Quest progress counts the item's Units, using the data as it stands after any
            // global-resource swap above.
            CORE.QUESTS.CheckPosibleQuestProgres(_questType.Take, _interact.ITEM.ITEM_DATA, _interact.ITEM.Units);
        }

        /// <summary>
        /// Applies an impulse along the player's facing of size CarPushForce × CarPushForceRate,
        /// then raises the rate by 1 up to 5. Pushes therefore get stronger until entering a
        /// vehicle resets the rate. An object whose _root has no Rigidbody is only logged.
        /// </summary>
        private void Push(vp_Interactable _interact)
        {
            if (_interact._root.GetComponent<Rigidbody>() == null)
            {
                Debug.Log("OBJECT NOT HAVE RB! name:" + _interact._root.name);
                return;
            }

            _interact._root.GetComponent<Rigidbody>().AddForce(CORE.PLAYER.transform.forward * CORE.GAME_SETUP.CarPushForce * CarPushForceRate, ForceMode.Impulse);

            CarPushForceRate++;
            if (CarPushForceRate > 5f)
            {
                CarPushForceRate = 5f;
            }
        }

        /// <summary>
        /// Applies the item's MAT_Bonus to the base stats. Removing the object is left to the
        /// caller's Take.
        /// </summary>
        private void Eat(vp_Interactable _interact)
        {
            CORE.PlayerStats.UpdateBaseStats(_interact.ITEM.ITEM_DATA.MAT_Bonus);
        }

        /// <summary>
        /// Items with the notInfinity sub-family go through the game logic's drink routine with
        /// this item. All others only apply MAT_Bonus and stay where they are.
        /// </summary>
        private void Drink(vp_Interactable _interact)
        {
            //from target to source
            if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.notInfinity)
            {
                _A_GameLogic.Drink(CORE, null, _interact.ITEM);
                return;
            }
            else
            {
                CORE.PlayerStats.UpdateBaseStats(_interact.ITEM.ITEM_DATA.MAT_Bonus);
            }
        }

        private void Heal(vp_Interactable _interact)
        {
            CORE.PlayerStats.UpdateBaseStats(_interact.ITEM.ITEM_DATA.MAT_Bonus);
        }

        private void Sleep(vp_Interactable _interact)
        {
            CORE.PlayerStats.CallSleep(_interact, null);
        }

        private void Buy(vp_Interactable _interact)
        {
            if (CORE.PlayerStats.GetCredits() < _interact.ITEM.ITEM_DATA.PriceBuy)
            {
                CORE.UI.Warning_NotHaveCredits();
                return;
            }
            CORE.PlayerStats.UpdateCredits(-_interact.ITEM.ITEM_DATA.PriceBuy);
            CORE.A_CORE.MASTER_AUDIO._buy.Play();
            Debug.Log("Normal buy not have done scripts... OR why call this!?");
        }

        /// <summary>
        /// Needs a free garage slot, otherwise it warns and stops. A built car re-enables its build
        /// placeholder through ReactiveBuild; any other car has its root destroyed. The car's
        /// global resource data and its vehicle are then stored in the garage and a notice is
        /// shown.
        /// </summary>
        private void StoreCar(vp_Interactable _interact)
        {
            if (!CORE.GARAGE.ItsAnyFreeGarageSlot())
            {
                CORE.UI.Warning_ThereIsNoSpaceInInventory(_inventoryType.Garage);
                return;
            }

            CORE.A_CORE.MASTER_AUDIO._buy.Play();

            if (_interact.ITEM._interactBuild != null)
            {
                _interact.ITEM._interactBuild.ReactiveBuild();
            }
            else
            {
                Destroy(_interact._root);
            }

            CORE.GARAGE.StoreNewCarToGarage(_interact.ITEM.ITEM_DATA._globalResources, false, _interact.ITEM._vehicle);
            CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Item, _interact.ITEM.ITEM_DATA._globalResources, null, _interact.ITEM, 1f, true);

        }

        /// <summary>
        /// Checks garage space before credits, so a full garage blocks the purchase without
        /// charging. Credits are deducted and a notice shown, the sale object's root is
        /// deactivated, and a new car is stored with the object's MaterialChanger component. With
        /// _drive true, the result of StoreNewCarToGarage goes to DriveBuyedCar at the sale
        /// object's transform.
        /// </summary>
        private void BuyCar(vp_Interactable _interact, bool _drive)
        {
            if (!CORE.GARAGE.ItsAnyFreeGarageSlot())
            {
                CORE.UI.Warning_ThereIsNoSpaceInInventory(_inventoryType.Garage);
                return;
            }

            if (CORE.PlayerStats.GetCredits() < _interact.ITEM.ITEM_DATA.PriceBuy)
            {
                CORE.UI.Warning_NotHaveCredits();
                return;
            }

            CORE.PlayerStats.UpdateCredits(-_interact.ITEM.ITEM_DATA.PriceBuy);

            CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Credits, CORE.PlayerStats.CreditsSO, null, null, _interact.ITEM.ITEM_DATA.PriceBuy);

            CORE.A_CORE.MASTER_AUDIO._buy.Play();

            if (!_drive)
            {
                RenroRix_tool_vars.ActiveObject(_interact._root, false);
                CORE.GARAGE.StoreNewCarToGarage(_interact.ITEM.ITEM_DATA._globalResources, false, null, _interact.GetComponent<MalbersAnimations.Utilities.MaterialChanger>());
                CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Item, _interact.ITEM.ITEM_DATA._globalResources, null, _interact.ITEM, 1f, true);
            }

            if (_drive)
            {
                RenroRix_tool_vars.ActiveObject(_interact._root, false);
                CORE.GARAGE.DriveBuyedCar(CORE.GARAGE.StoreNewCarToGarage(_interact.ITEM.ITEM_DATA._globalResources, true, null, _interact.GetComponent<MalbersAnimations.Utilities.MaterialChanger>()), _interact._root.transform);
            }
        }

        /// <summary>
        /// Drives the car out of the underground garage. The false second argument marks this as a
        /// normal exit, unlike the long-trip exit in GoToLongTrip.
        /// </summary>
        private void Drive(vp_Interactable _interact)
        {
            CORE.GARAGE.ExitGarageInCar(_interact, false);
        }

        /// <summary>
        /// Underground, the long trip starts by driving out of the garage with the trip flag set.
        /// Above ground it starts at once through CORE.LongTrip(true).
        /// </summary>
        private void GoToLongTrip(vp_Interactable _interact)
        {
            if (!CanGoToLongTrip()) return;

            if (CORE._PlayerInUndeground)
            {
                CORE.GARAGE.ExitGarageInCar(_interact, true);
                return;
            }
            CORE.LongTrip(true);

        }

        private void LeaveLongTrip(vp_Interactable _interact)
        {
            CORE.LongTrip(false);

        }

        /// <summary>
        /// Checks whether the player has everything an action needs, scaled by _units. When _finish
        /// is true and the check passes, it consumes those items through CraftFinalize. The
        /// requirements are copied into a new object from a world action or an inventory action;
        /// the inventory action overrides every field except _sysName. Credits, reputation levels,
        /// skill values and around-player flags are compared directly. Other items add up matching
        /// units from the backpack, or from the global resource list for global resources. Any
        /// shortfall shows a warning and returns false.
        /// </summary>
        public bool Craft(int _units, bool _finish, vp_Interactable _interact, _wo_interact_action ACTION_wo, A_Craft _CraftUI = null, _inventory_object_action ACTION_inv = null)
        {
            //SECURITY!!!!
            bool _canBuild = true;

            _wo_interact_action ACTION = new _wo_interact_action();

            if (ACTION_wo != null)
            {
                ACTION = new _wo_interact_action();
                ACTION._sysName = ACTION_wo._sysName;
                ACTION._holdAction = ACTION_wo._holdAction;
                ACTION._anyRequire = ACTION_wo._anyRequire;
                ACTION._requiredItems = ACTION_wo._requiredItems;
                ACTION._skillUpData = ACTION_wo._skillUpData;
                ACTION._returnItems = ACTION_wo._returnItems;
            }

            if (ACTION_inv != null)
            {
                ACTION._holdAction = ACTION_inv._holdAction;
                ACTION._anyRequire = ACTION_inv._anyRequire;
                ACTION._requiredItems = ACTION_inv._requiredItems;
                ACTION._skillUpData = ACTION_inv._skillUpData;
                ACTION._returnItems = ACTION_inv._returnItems;
            }

            // Actions without _anyRequire are rejected at once, so every action handled here must
            // list its requirements.
            if (!ACTION._anyRequire)
            {
                Debug.Log("Action is BUILD - but not have set any required items!!!!");
                return false;
            }

            // Two parallel arrays with the same indices as _requiredItems: the required count and
            // the available count.
            int[] _reqItems = new int[ACTION._requiredItems.Count];
            int[] _availableItems = new int[ACTION._requiredItems.Count];

            int _inti = 0;

            // If both the backpack and the global resource list are empty, the check fails before
            // any requirement is looked at.
            if (CORE.UI.PlayerBackpack.DATA.Count > 0 || CORE.UI.GlobalResources.DATA.Count > 0)
            {
                foreach (_wo_interact_required_item _reqItem in ACTION._requiredItems)
                {
                    // Skill, around-player and reputation thresholds are not multiplied by _units.
                    // For example, with _units 3, a wood requirement of 2 needs 6, while skill
                    // level 2 still needs 2.
                    if (_reqItem._item._itemFamily == _item_Family.skill || _reqItem._item._itemFamily == _item_Family.AroundPlayer || _reqItem._item._itemFamily == _item_Family.Reputation)
                    {
                        _reqItems[_inti] = _reqItem._units;
                    }
                    else
                    {
                        _reqItems[_inti] = _reqItem._units * _units;
                    }
                    if (CORE.UI._debugUI) Debug.Log(_reqItem._item._systemName + " units:" + (_reqItem._units * _units));

                    List<A_ItemData> SEARCH_DATA = CORE.UI.PlayerBackpack.DATA;
                    if (_reqItem._item._itemFamily == _item_Family.globalResource) SEARCH_DATA = CORE.UI.GlobalResources.DATA;

                    bool _faind = true;
                    if (_reqItem._item._itemFamily == _item_Family.credits)
                    {
                        _faind = false;
                        _availableItems[_inti] += CORE.PlayerStats.GetCredits();
                    }
                    if (_reqItem._item._itemFamily == _item_Family.Reputation)
                    {
                        _faind = false;
                        _availableItems[_inti] += CORE.PlayerStats.GetReputationLv(_reqItem._item.FACTION.FACTION);
                    }
                    if (_reqItem._item._itemFamily == _item_Family.skill)
                    {
                        _faind = false;
                        _availableItems[_inti] += CORE.PlayerStats.GetSkillValue(_reqItem._item._itemSubFamily);
                    }
                    if (_reqItem._item._itemFamily == _item_Family.AroundPlayer)
                    {
                        _faind = false;
                        // An around-player requirement counts as 1 when its condition holds and 0
                        // when it does not.
                        _availableItems[_inti] += CORE.PlayerStats.GetAroundPlayerValue(_reqItem._item._itemSubFamily) == true ? 1 : 0;
                    }
                    if (_faind)
                        foreach (A_ItemData _item in SEARCH_DATA)
                        {
                            // All matching stacks are added together, so stacks of 3 and 4 units
                            // meet a requirement of 7.
                            if (A_Item.CompareItemForCraft(_item, _reqItem))
                            {
                                if (CORE.UI._debugUI) Debug.Log("- Find (" + A_Item.NameCompile(CORE, _item, null, _item.AID_ITEM_DATA) + ") units: " + _item.AID_Units);
                                _availableItems[_inti] += _item.AID_Units;
                            }
                        }
                    _inti++;
                }

                for (int i = 0; i < ACTION._requiredItems.Count; i++)
                {
                    if (CORE.UI._debugUI) Debug.Log("Compare: " + i + " - " + _reqItems[i] + " vs " + _availableItems[i]);
                    // Every requirement is checked, and a single shortfall is enough to fail.
                    if (_reqItems[i] > _availableItems[i])
                    {
                        _canBuild = false;
                    }
                }
            }
            else
            {
                _canBuild = false;
            }

            if (CORE.UI._debugUI) Debug.Log("RESUL = " + _canBuild);
            if (CORE.UI._debugUI) Debug.Log("------------------");

            if (_canBuild == false)
            {
                CORE.UI.Warning_NotHaveRequiredItems();
            }
            else
            {
                if (_finish)
                {
                    // _reqItems carries the scaled counts into CraftFinalize. If finalizing fails,
                    // that failure replaces the success value.
                    if (!CraftFinalize(_units, _interact, ACTION, _reqItems, _availableItems, _CraftUI))
                    {
                        return false;
                    }
                }
            }

            return _canBuild;
        }

        /// <summary>
        /// Consumes the required items and applies the action's effect. It first plans the removals
        /// stack by stack, taking from each matching stack only what is still needed. It then
        /// removes them from their owning containers, deducts credits and grants skill. Finally it
        /// picks the effect: AddFuel feeds a fireplace, an NPC craft UI stops here, a car starts
        /// repairing, and anything else is built.
        /// </summary>
        public bool CraftFinalize(int _units, vp_Interactable _interact, _wo_interact_action ACTION, int[] _reqItems, int[] _availableItems, A_Craft _CraftUI = null)
        {
            // The availability passed in is thrown away. From here this array counts how much has
            // been planned for removal for each requirement.
            _availableItems = new int[ACTION._requiredItems.Count];

            List<A_ItemData> DATA_forRemove = new List<A_ItemData>();
            List<int> DATA_forRemove_units = new List<int>();
            int[] _reqItem_units = new int[ACTION._requiredItems.Count];

            int _inti = 0;
            foreach (_wo_interact_required_item _reqItem in ACTION._requiredItems)
            {
                List<A_ItemData> SEARCH_DATA = CORE.UI.PlayerBackpack.DATA;
                if (_reqItem._item._itemFamily == _item_Family.globalResource) SEARCH_DATA = CORE.UI.GlobalResources.DATA;

                bool _faind = true;
                if (_reqItem._item._itemFamily == _item_Family.credits)
                {
                    _faind = false;
                    CORE.PlayerStats.UpdateCredits(-_reqItems[_inti]);
                }
                // Skill requirements are checked in Craft but never consumed.
                if (_reqItem._item._itemFamily == _item_Family.skill)
                {
                    _faind = false;
                }

                if (_faind)
                    foreach (A_ItemData _item in SEARCH_DATA)
                    {
                        if (A_Item.CompareItemForCraft(_item, _reqItem))
                            if (_availableItems[_inti] < _reqItems[_inti]) //NOT OVERRIDE AFTER FAIND
                            {
                                DATA_forRemove.Add(_item);
                                // Each stack gives the smaller of its units times _units and what
                                // is still missing. For example, a need of 7 with stacks of 4 and
                                // 5 and _units 1 plans 4 and then 3. Stacks after that are skipped
                                // once the need is met.
                                _reqItem_units[_inti] = Mathf.Min(_item.AID_Units * _units, _reqItems[_inti] - _availableItems[_inti]);
                                _availableItems[_inti] += _reqItem_units[_inti];
                                DATA_forRemove_units.Add(_reqItem_units[_inti]);
                                if (CORE.UI._debugUI) Debug.Log("- Add to Remove List (" + A_Item.NameCompile(CORE, _item, null, _item.AID_ITEM_DATA) + ") units: " + _reqItem_units[_inti]);
                            }
                    }
                _inti++;
            }

            _inti = 0;
            foreach (A_ItemData _d in DATA_forRemove)
            {
                if (CORE.UI._debugUI) Debug.Log("Remove (" + A_Item.NameCompile(CORE, _d, null, _d.AID_ITEM_DATA) + ") units: " + DATA_forRemove_units[_inti]);
                // Removal happens only after planning, because taking items out of SEARCH_DATA
                // while the loop above walks it would break that enumeration.
                _d.AID_ImIn.RemoveItem(true, _d, 0, DATA_forRemove_units[_inti]);
                _inti++;
            }
            DATA_forRemove.Clear();

            if (ACTION != null)
                if (ACTION._skillUpData != null)
                {
                    // The skill gain grows with _units.
                    CORE.PlayerStats.UpdateSkill(null, ACTION._skillUpData._skill, ACTION._skillUpData._skillUp, _units, true);

                }

            if (CORE.UI._debugUI) Debug.Log("ACTION._sysName: " + ACTION._sysName);


            //FUEL CAN
            if (ACTION._sysName == _wo_actionSystemName.AddFuel)
            {
                if (CORE.UI._debugUI) Debug.Log("ADD FUEL to FIREPLACE");
                // Adds 60 to the respawn timer of the root item's build, plays a finish sound when
                // an audio source exists, and returns any listed items to global resources.
                _interact.ITEM.ROOT_ITEM._interactBuild._respawnTicTac += 60f;
                //SOUND
                if (_interact.ITEM.ROOT_ITEM._interactBuild.m_Audio != null)
                    vp_AudioUtility.PlayRandomSound(_interact.ITEM.ROOT_ITEM._interactBuild.m_Audio, _interact.ITEM.ROOT_ITEM._interactBuild.FinishSounds);

                if (ACTION._returnItems.Count > 0)
                {
                    foreach (_wo_interact_required_item _item in ACTION._returnItems)
                    {
                        CORE.UI.GlobalResources.AddToInventory(true, _item._item.CreateNewItemDataFromSO(CORE), 0f, _item._units);
                    }
                }

                // Hides the fireplace interactable for the cooldown, which also blocks further
                // input for that time.
                StartCoroutine(WaitAfterHoldActionRun(_interact));

                return true;
            }

            //NPC CRAFT - NO NEED UPDATE UI
            if (_CraftUI != null)
                if (ACTION._sysName != _wo_actionSystemName.AddFuel)
                {
                    // An NPC craft UI handles its own result, so no world effect is applied here.
                    return true;
                }

            if (ACTION._sysName == _wo_actionSystemName.Heal)
                Heal(_interact);

            // If the notes panel was opened for this same item, finishing the craft closes it.
            if (CORE.UI.UI_NOTES._fromITEM != null)
                if (_interact.ITEM == CORE.UI.UI_NOTES._fromITEM)
                    CORE.UI.UI_NOTES.FinishNotes();

            //REPAIR
            if (_interact.ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.car)
            {
                if (CORE.UI._debugUI) Debug.Log("CALL REPAIR CRAFT");
                // The repair itself is left to the vehicle controller: repaired is reset and
                // repairNow is set.
                _interact.ITEM._vehicle._controller.repaired = false;
                _interact.ITEM._vehicle._controller.repairNow = true;
                vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialInteractAS, CORE.A_CORE.MASTER_AUDIO._repairMetalSounds,
                    CORE.A_CORE.MASTER_AUDIO.SoundsPitch);

                CORE.GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.RepairCar, 1);

                return true;
            }

            // Any other action builds the object in place through the interactable.
            _interact.Build(true);
            return true;

        }

        /// <summary>
        /// Fills the build panel with up to four requirement slots, each showing an icon, a name
        /// and a red or green "available / required" text. Availability is counted as in Craft,
        /// except that items match only when their data is exactly equal. One or two requirements
        /// start at slot 1, so two requirements use slots 1 and 2, while three or four start at
        /// slot 0. With no requirements the panel stays hidden.
        /// </summary>
        public void CompileUIForCraft(_wo_interact_action ACTION, int _units)
        {
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BuildSlots[0].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BuildSlots[1].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BuildSlots[2].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BuildSlots[3].Panel, false);
            RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBuildPanel, false);

            int[] _reqItems = new int[ACTION._requiredItems.Count];
            int[] _availableItems = new int[ACTION._requiredItems.Count];

            int _inti = 0;

            int _offsetID = 0;
            if (ACTION._requiredItems.Count == 1) _offsetID = 1;
            if (ACTION._requiredItems.Count == 2) _offsetID = 1;

            if (ACTION._requiredItems.Count > 0)
            {
                foreach (_wo_interact_required_item _reqItem in ACTION._requiredItems)
                {
                    CORE.UI_INTERACT.BuildSlots[_inti + _offsetID]._Ico.sprite = _reqItem._item._ico;
                    CORE.UI_INTERACT.BuildSlots[_inti + _offsetID]._Label.text = A_Item.NameCompile(CORE, null, null, _reqItem._item, true, false, _reqItem._Liquid);

                    if (_reqItem._item._itemFamily == _item_Family.skill || _reqItem._item._itemFamily == _item_Family.AroundPlayer || _reqItem._item._itemFamily == _item_Family.Reputation)
                    {
                        _reqItems[_inti] = _reqItem._units;
                    }
                    else
                    {
                        _reqItems[_inti] = _reqItem._units * _units;
                    }

                    List<A_ItemData> SEARCH_DATA = CORE.UI.PlayerBackpack.DATA;
                    if (_reqItem._item._itemFamily == _item_Family.globalResource) SEARCH_DATA = CORE.UI.GlobalResources.DATA;

                    bool _faind = true;
                    if (_reqItem._item._itemFamily == _item_Family.credits)
                    {
                        _faind = false;
                        _availableItems[_inti] += CORE.PlayerStats.GetCredits();
                    }
                    if (_reqItem._item._itemFamily == _item_Family.Reputation)
                    {
                        _faind = false;
                        _availableItems[_inti] += CORE.PlayerStats.GetReputationLv(_reqItem._item.FACTION.FACTION);
                    }
                    if (_reqItem._item._itemFamily == _item_Family.skill)
                    {
                        _faind = false;
                        _availableItems[_inti] += CORE.PlayerStats.GetSkillValue(_reqItem._item._itemSubFamily);
                    }
                    if (_reqItem._item._itemFamily == _item_Family.AroundPlayer)
                    {
                        _faind = false;
                        _availableItems[_inti] += CORE.PlayerStats.GetAroundPlayerValue(_reqItem._item._itemSubFamily) == true ? 1 : 0;
                    }
                    if (_faind)
                        foreach (A_ItemData _item in SEARCH_DATA)
                        {
                            if (_item.AID_ITEM_DATA == _reqItem._item)
                                _availableItems[_inti] += _item.AID_Units;
                        }

                    _inti++;
                }

                for (int i = 0; i < ACTION._requiredItems.Count; i++)
                {
                    // The text starts red and turns green when availability meets the requirement;
                    // 3 of 5 stays red, 5 of 5 turns green.
                    string _resultMsg = "<color=#" + RenroRix_tool_vars.StringColorRED + ">" + _availableItems[i] + "</color> / " + _reqItems[i];
                    if (_availableItems[i] >= _reqItems[i])
                    {
                        _resultMsg = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _availableItems[i] + "</color> / " + _reqItems[i];
                    }

                    // Reputation shows the faction state names for the current and required levels
                    // instead of numbers.
                    if (ACTION._requiredItems[i]._item._itemFamily == _item_Family.Reputation)
                    {
                        _resultMsg = "<color=#" + RenroRix_tool_vars.StringColorRED + ">" + ACTION._requiredItems[i]._item.FACTION.GetFactionStateViaLv(_availableItems[i]) + "</color> / " + ACTION._requiredItems[i]._item.FACTION.GetFactionStateViaLv(_reqItems[i]);
                        if (_availableItems[i] >= _reqItems[i])
                        {
                            _resultMsg = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + ACTION._requiredItems[i]._item.FACTION.GetFactionStateViaLv(_availableItems[i]) + "</color> / " + ACTION._requiredItems[i]._item.FACTION.GetFactionStateViaLv(_reqItems[i]);
                        }
                    }
                    CORE.UI_INTERACT.BuildSlots[i + _offsetID]._LabelNext.text = _resultMsg;

                    RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.BuildSlots[i + _offsetID].Panel, true);
                }

                RenroRix_tool_vars.ActiveObject(CORE.UI_INTERACT.InteractBuildPanel, true);
            }


        }

        /// <summary>
        /// Does nothing while the player is swimming. Otherwise it places the player at the raft's
        /// drive position, lifted 0.1, freezes them, sets inRaft, stores the current weapon index
        /// and switches to weapon 0, and blocks actions. EnterVehicleFinish allows actions again
        /// after WAIT_0_5_SEC.
        /// </summary>
        public void StartDriveRaft(A_RaftDriveProp _raftDriveProp)
        {
            if (CORE.PlayerStats._swimming) return;

            //INIT
            CORE.PlayerStats.canCalculateTraveled = false;
            CORE.PlayerController.canAction = false;

            //Driving
            CORE.Raft.DRIVE_pos = _raftDriveProp.DRIVE_pos;
            CORE.Raft.SteeringWheel = _raftDriveProp.SteeringWheel;
            CORE.PlayerStats.inRaft = true;
            CORE.PlayerStats.FreezePlayer(true);

            //POS FIX
            var _pos = CORE.Raft.DRIVE_pos.position;
            _pos.y += 0.1f;
            CORE.PLAYER.transform.position = _pos;

            CORE.AMMO.m_LastWeaponEquipped = CORE.PlayerController.vpPlayer.CurrentWeaponIndex.Get();
            CORE.PlayerController.vpPlayer.SetWeapon.TryStart(0);

            StartCoroutine(EnterVehicleFinish());

        }

        /// <summary>
        /// Reverses StartDriveRaft: unfreezes the player, restores the stored weapon and stops the
        /// raft. Distance tracking resumes through the player stats coroutine.
        /// </summary>
        public void StopDriveRaft()
        {
            CORE.PlayerStats.canCalculateTraveled = false;
            CORE.PlayerStats.inRaft = false;
            CORE.PlayerStats.FreezePlayer(false);
            CORE.PlayerController.vpPlayer.SetWeapon.TryStart(CORE.AMMO.m_LastWeaponEquipped);
            CORE.Raft.StopMovement();

            CORE.PlayerStats.StartCoroutine(CORE.PlayerStats.canCalculateTraveledWait(false));
        }



        /// <summary>
        /// Swaps the player on foot for vehicle control. It does nothing while swimming. Otherwise
        /// it stores the weapon, clears the engine-start flag, blocks actions, deactivates the
        /// player object and turns on the vehicle camera, using FPS for FPS-only vehicles and the
        /// last remembered mode for the rest. It then sets CORE.CurVehicle, enables control and the
        /// player tags, hides the enter trigger, registers the player vehicle, sets the mirrors and
        /// hides the prompt. EnterVehicleFinish allows actions again shortly after.
        /// </summary>
        public void EnterVehicle(A_VehicleMain _vehicle)
        {
            if (CORE.PlayerStats._swimming) return;

            //INIT
            CORE.AMMO.m_LastWeaponEquipped = CORE.PlayerController.vpPlayer.CurrentWeaponIndex.Get();
            CORE.PlayerStats.canCalculateTraveled = false;
            _vehicle._controller.GAME_CanStartEngine = false;
            // With canAction false, the exit check in Update does nothing until EnterVehicleFinish
            // sets it back to true.
            CORE.PlayerController.canAction = false;


            CORE.PLAYER.SetActive(false);

            //Set camera VIEW
            if (_vehicle._onlyFPSCamera)
            {
                CORE.RCC_Camera.ChangeCamera(RCC_Camera.CameraMode.FPS);
            }
            else
            {
                CORE.RCC_Camera.ChangeCamera(CORE._latsVehicleCameraMode);
            }


            // CurVehicle must be set before the controller lines below, which go through it.
            CORE.CurVehicle = _vehicle;

            CORE.PlayerController._input._showCursor = false;

            CORE.RCC_Camera.gameObject.SetActive(true);
            CORE.RCC_Camera.SetTarget(_vehicle.gameObject);
            CORE.CurVehicle._controller.damageFilter = CORE.GlobalVehicleDamageFilter;
            CORE.CurVehicle._controller.canControl = true;


            // Both the vehicle and its damage handler get the player-vehicle tag; ExitVehicle sets
            // both back to the normal tag.
            _vehicle.gameObject.tag = _vehicle._damageHandler.gameObject.tag = RenroRix_tool_vars.TAG_VehiclePlayer;

            CORE.PlayerStats.inVehicle = true;
            _vehicle.EnterVehicleInteractGO.SetActive(false);

            RCC.RegisterPlayerVehicle(_vehicle._controller);

            //Minnors
            if (CORE.RCC_Camera.cameraMode == RCC_Camera.CameraMode.FPS) _vehicle.ActiveMinnors();
            if (CORE.RCC_Camera.cameraMode == RCC_Camera.CameraMode.TPS) _vehicle.DeActiveMinnors();

            CORE.CurVehicle.EnteredVehicle(CORE);
            HideUI();

            StartCoroutine(EnterVehicleFinish());
        }

        /// <summary>
        /// Used by both raft and vehicle entry. After WAIT_0_5_SEC it allows actions again,
        /// restarts distance tracking, clears the current vehicle's exit-point hit flags and sets
        /// the push multiplier back to 1.
        /// </summary>
        private IEnumerator EnterVehicleFinish()
        {
            yield return RenroRix_tool_vars.WAIT_0_5_SEC;
            CORE.PlayerController.canAction = true;
            CORE.PlayerStats.StartCoroutine(CORE.PlayerStats.canCalculateTraveledWait(false));

            if (CORE.CurVehicle != null)
                foreach (A_VehicleExitPointTrigger _exitP in CORE.CurVehicle.ExitPoint)
                {
                    _exitP.hitAny = false;
                }

            CarPushForceRate = 1f;
        }

        /// <summary>
        /// Puts the player back on foot beside CurVehicle, which must be set and have at least one
        /// exit point. Without checking, the first exit point is used. With checking, the first
        /// point not flagged hitAny is used; if none is free, the fallback is 2 units above the
        /// vehicle when _mustFindAnyExitPoint is set, otherwise a warning and the player stays in.
        /// A pending junkyard exit point overrides all of these. After that the camera, tags,
        /// control and registration are undone and CurVehicle is cleared.
        /// </summary>
        public void ExitVehicle(bool _controllCorectExitPos = false, bool _mustFindAnyExitPoint = false)
        {
            if (CORE.CUT_SCENE._run) return;

            Vector3 _exitPosA = CORE.CurVehicle.ExitPoint[0].transform.position;
            if (_controllCorectExitPos)
            {
                var _find = false;
                foreach (A_VehicleExitPointTrigger _exitP in CORE.CurVehicle.ExitPoint)
                {
                    if (_exitP.hitAny == false)
                    {
                        _exitPosA = _exitP.transform.position;
                        _find = true;
                        break;
                    }
                }

                if (_find == false)
                {
                    if (_mustFindAnyExitPoint)
                    {
                        _exitPosA = CORE.CurVehicle.transform.position;
                        _exitPosA.y += 2f;
                    }
                    else
                    {
                        CORE.UI.Warning_ExitVehicleNotPosible();
                        return;
                    }
                }
            }

            //JUNKYARD FIX!!!-------
            if (CORE.GARAGE._exitJunkyardPoint != null)
            {
                _exitPosA = CORE.GARAGE._exitJunkyardPoint.position;

                // Used once and cleared, so later exits use the vehicle's own points.
                CORE.GARAGE._exitJunkyardPoint = null;

            }
            //----------------------


            CORE.AMMO._pause = true;
            CORE.PlayerStats.canCalculateTraveled = false;
            CORE.PLAYER.transform.position = _exitPosA;
            //reset cam pos

            CORE.RCC_Camera.gameObject.SetActive(false);
            CORE.RCC_Camera.RemoveTarget();
            // The camera is left in FPS mode. The mode for the next entry comes from
            // _latsVehicleCameraMode.
            CORE.RCC_Camera.cameraMode = RCC_Camera.CameraMode.FPS;

            CORE.PLAYER.SetActive(true);

            CORE.CurVehicle._controller.canControl = false;

            CORE.CurVehicle.gameObject.tag = CORE.CurVehicle._damageHandler.gameObject.tag = RenroRix_tool_vars.TAG_VehicleNormal;

            CORE.CurVehicle.EnterVehicleInteractGO.SetActive(true);

            CORE.CurVehicle.DeActiveMinnors();
            RCC.DeRegisterPlayerVehicle();
            CORE.CurVehicle.ExitVehicle();
            CORE.CurVehicle = null;
            CORE.PlayerStats.inVehicle = false;
            CORE.PlayerController._input._showCursor = false;
            HideUI();

            // Any open confirmation notice is hidden when leaving the vehicle.
            if (CORE.CONFIRM_NOTIFY.Notify_Container.activeSelf) CORE.CONFIRM_NOTIFY.HideNotify();

            CORE.PlayerStats.StartCoroutine(CORE.PlayerStats.canCalculateTraveledWait(true));
        }

        /// <summary>
        /// Allowed only when GetAdmin is true and the zone is the main world. Other players get the
        /// future-feature warning; admins outside the main world get false with no warning.
        /// </summary>
        private bool CanGoToLongTrip()
        {
            if (CORE.GetAdmin())
            {
                if (CORE.ZONE_SETUP.WORLD_ID == RenroRix_tool_vars.WORLD_ID_MAIN)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }


            CORE.UI.Warning_FutureFeature();
            return false;
        }

        /// <summary>
        /// Used only for the prompt: true exactly in the main world, with no admin check.
        /// </summary>
        bool CanShowGoToLongTrip()
        {
            if (CORE.ZONE_SETUP.WORLD_ID == RenroRix_tool_vars.WORLD_ID_MAIN)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a sound family to an interaction clip and plays it through PlaySpecialInteract.
        /// Families without a mapping use the default pickup clip.
        /// </summary>
        public void PlayAudio(_sound_family _family)
        {
            //DEFAULT 
            var _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._defaultPickUp;
            if (_family == _sound_family.openGarage) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._garageOpen;
            if (_family == _sound_family.closeGarage) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._garageClose;
            if (_family == _sound_family.turnOn) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._turnOn;
            if (_family == _sound_family.turnOff) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._turnOff;
            if (_family == _sound_family.emptyBootle) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._potionUse;
            if (_family == _sound_family.fruit) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._fruitPickUp;
            if (_family == _sound_family.metal) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._metalPickUp;
            if (_family == _sound_family.stone) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._stonePickUp;
            if (_family == _sound_family.wood) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._woodPickUp;
            if (_family == _sound_family.cloth) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._clothPickUp;
            if (_family == _sound_family.leather) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._leatherPickUp;
            if (_family == _sound_family.plastic) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._plasticPickUp;
            if (_family == _sound_family.plant) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._plant;
            if (_family == _sound_family.harvest) _clip = CORE.A_CORE.MASTER_AUDIO.INTERACT._harvest;

            CORE.A_CORE.MASTER_AUDIO.PlaySpecialInteract(_clip);

        }

    }
}
