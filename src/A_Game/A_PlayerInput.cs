/*
 * Reads player input every frame and turns it into attack state, cursor visibility, and the
 * opening and closing of the master inventory UI. Update works as a priority chain. A running cut
 * scene forces attack and cursor off and closes the UI. An open confirm dialog forces the cursor
 * on. Only when neither applies are attack, cursor toggle, bandage, map, backpack, cancel and
 * gamepad take-all handled. ShowMasterUI and HideMasterUI share the _showUI flag with the UI layer
 * and each start a short coroutine that later clears its own waiting flag, and a hide request is
 * ignored while the show flag is still set.
 */
using UnityEngine;
using System.Collections;

namespace A_Game
{
    public class A_PlayerInput : MonoBehaviour
    {
        /// <summary>
        /// Read with Unity's Input directly rather than vp_Input, so it toggles the cursor on the
        /// frame the key goes down.
        /// </summary>
        private KeyCode _keyShowMouseCursor = KeyCode.LeftAlt;

        /// <summary>
        /// Update dereferences this every frame without a null check, so it has to be assigned
        /// before the component runs.
        /// </summary>
        public A_GameCore CORE;

        public bool _inputAttack;
        public bool _showCursor;
        public bool _showUI;

        /// <summary>
        /// These flags are set by HideMasterUI and ShowMasterUI and cleared by their coroutines
        /// after RenroRix_tool_vars.WAIT_0_2_SEC.
        /// </summary>
        [HideInInspector] public bool _waitingForFinalHideUI;
        [HideInInspector] public bool _waitingForFinalPickUpFromInventory;
        [HideInInspector] public bool _waitingForFinalShowUI;

        /// <summary>
        /// Reset before each take-all branch and set only when something was taken, so an empty
        /// container turns the button press into a close.
        /// </summary>
        private bool _canTakeAll;

        private void Update()
        {
            // The cut scene check comes first, and its return skips every other input, including
            // map, inventory and cancel.
            if (CORE.CUT_SCENE._run)
            {
                _inputAttack = false;
                _showCursor = false;

                if (_showUI == true)
                    HideMasterUI();

                return;
            }

            // Returning here leaves _inputAttack at whatever value it had on the last frame that
            // reached the attack check.
            if (CORE.CONFIRM_NOTIFY._currentType != A_ConfirmNotifyType.None)
            {
                _showCursor = true;
                return;
            }

            // Attack counts as held while the button is down or the right trigger reads above
            // zero.
            if (vp_Input.GetButton("Attack") || vp_Input.GetAxisRaw("RightTrigger") > 0.0f)
                _inputAttack = true;
            else
                _inputAttack = false;

            // Key-down fires once per press, so holding the key flips the cursor only once.
            if (Input.GetKeyDown(_keyShowMouseCursor))
                _showCursor = !_showCursor;

            //USE BANDAGE FROM UI
            if (CORE.UI.UI_USE_BANDAGE_CONTAINER.activeSelf == true)
                if (vp_Input.GetButtonDown("PrimaryAction") == true)
                    if (CORE.GAME_SETUP.UseAnyFirstAid() == true)
                    {
                        // Runs only when UseAnyFirstAid returns true; hiding the prompt afterwards
                        // stops the next PrimaryAction press from using another bandage.
                        CORE.PlayerStats.StartUsingBangaeNow();
                        vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialInteractAS, CORE.A_CORE.MASTER_AUDIO.USE_BANDAGE);
                        CORE.UI.UI_USE_BANDAGE_CONTAINER.SetActive(false);
                    }

            //SHOW WORLD MAP
            if (vp_Input.GetButtonDown("Map"))
            {
                if (_showUI == false)
                {
                    // The map is shown as a sub-view of the backpack, so the main type is BackPack
                    // and both sub-type fields are set to WorldMap.
                    CORE.UI._lastActiveSubType = _inventoryType.WorldMap;
                    CORE.UI._activeType = _inventoryType.BackPack;
                    CORE.UI._activeSubType = _inventoryType.WorldMap;

                    ShowMasterUI();
                }
                else
                    HideMasterUI();
            }

            //SHOW BACK PACK
            if (vp_Input.GetButtonDown("Inventory"))
            {
                if (_showUI == false)
                {
                    CORE.UI._activeType = _inventoryType.BackPack;

                    ShowMasterUI();
                }
                else
                    HideMasterUI();
            }

            //CANCEL MASTER UI
            if (_showUI == true)
            {
                // Cancel and pause button names are resolved from the controller type and
                // handedness, then read with Unity's Input.
                if (Input.GetButtonDown(A_Core_Logic.GetControllerInput(CORE.A_CORE.OPTIONS.CONTROLLER, A_Core_Logic.ControllersInput.CANCEL, CORE.A_CORE.OPTIONS.LEFT_HANDED)))
                    HideMasterUI();

                if (Input.GetButtonDown(A_Core_Logic.GetControllerInput(CORE.A_CORE.OPTIONS.CONTROLLER, A_Core_Logic.ControllersInput.PAUSE, CORE.A_CORE.OPTIONS.LEFT_HANDED)))
                    HideMasterUI();

                //XBOX ONE A BUTTON - GRABBING / TAKING INVNETORY ITEMS
                if (vp_Input.GetButtonDown("PrimaryAction") == true)
                    if (CORE.A_CORE.OPTIONS.CONTROLLER == A_Core_Logic.Controllers.GAMEPAD)
                    {
                        // Mailbox, bank and storage box are checked in that order, and the first
                        // active one handles the press.
                        if (CORE.UI.MailBox._active == true)
                        {
                            _canTakeAll = false;

                            if (CORE.UI.MailBox.DATA.Count > 0) //MAIL
                            {
                                CORE.UI.MailBox.TakeAll();
                                _canTakeAll = true;
                            }

                            if (_canTakeAll == false) //NOTHING
                                HideMasterUI();

                            return;
                        }

                        if (CORE.UI.Bank._active == true)
                        {
                            _canTakeAll = false;

                            if (CORE.UI.Bank.DATA.Count > 0) //BANK
                            {
                                CORE.UI.Bank.TakeAll();
                                _canTakeAll = true;
                            }


                            if (_canTakeAll == false) //NOTHING
                                HideMasterUI();

                            return;
                        }

                        if (CORE.UI.ActiveStorageBox != null)
                        {
                            _canTakeAll = false;

                            // A storage box takes items only when it is active, typed StorageBox
                            // and non-empty; otherwise the press closes the UI.
                            if (CORE.UI.ActiveStorageBox._active == true)
                                if (CORE.UI.ActiveStorageBox.TYPE == _inventoryType.StorageBox)
                                    if (CORE.UI.ActiveStorageBox.DATA.Count > 0) //STORAGE BOX
                                    {
                                        CORE.UI.ActiveStorageBox.TakeAll();
                                        _canTakeAll = true;
                                    }

                            if (_canTakeAll == false) //NOTHING
                                HideMasterUI();
                        }
                    }
            }
        }

        [ContextMenu("Show Master UI")]
        public bool ShowMasterUI()
        {
            // Set before anything else, so a HideMasterUI call inside the wait window returns
            // early instead of closing again.
            _waitingForFinalShowUI = true;

            if (CORE.UI._activeType == _inventoryType.BackPack)
                CORE.A_CORE.MASTER_AUDIO._inventoryOpen.Play();

            _showUI = true;

            // A new coroutine starts on every call, and no earlier one is stopped.
            StartCoroutine(WaitFinalShowUI());

            return true;
        }

        [ContextMenu("Hide Master UI")]
        public bool HideMasterUI()
        {
            // Returns true even though nothing was hidden.
            if (_waitingForFinalShowUI == true)
                return true;

            if (CORE.UI._activeType == _inventoryType.BackPack)
                CORE.A_CORE.MASTER_AUDIO._inventoryClose.Play();

            _waitingForFinalHideUI = true;

            if (CORE.UI._activeType == _inventoryType.TravelMap)
                if (CORE.TRAVEL.CONTAINER.activeSelf == true)
                    CORE.TRAVEL.HideMap(true);

            // For container types, _showUI and _activeType are not reset here; closing goes
            // through CloseBox on ActiveStorageBoxInteractGO.
            if (CORE.UI._activeType == _inventoryType.StorageBox)
                CORE.UI.ActiveStorageBoxInteractGO.CloseBox();
            else if (CORE.UI._activeType == _inventoryType.Bank)
                CORE.UI.ActiveStorageBoxInteractGO.CloseBox();
            else if (CORE.UI._activeType == _inventoryType.MailBox)
                CORE.UI.ActiveStorageBoxInteractGO.CloseBox();
            else if (CORE.UI._activeType == _inventoryType.Trader)
                CORE.UI.ActiveStorageBoxInteractGO.CloseBox();
            else
            {
                // Non-container views are reset directly.
                CORE.UI._activeType = _inventoryType.NotSet;
                _showUI = false;
            }

            CORE.UI.HideAllBottomButtons();

            StartCoroutine(WaitFinalCloseUI());

            return true;
        }

        IEnumerator WaitFinalCloseUI()
        {
            // Clears the hide flag once the wait has elapsed.
            yield return RenroRix_tool_vars.WAIT_0_2_SEC;

            _waitingForFinalHideUI = false;
        }

        IEnumerator WaitFinalShowUI()
        {
            // Until this clears, every HideMasterUI call is ignored.
            yield return RenroRix_tool_vars.WAIT_0_2_SEC;

            _waitingForFinalShowUI = false;
        }
    }
}
