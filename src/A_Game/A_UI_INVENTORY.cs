/*
 * Drives a grid of item slot widgets for one inventory and turns clicks on them into inventory
 * actions. FillInventorySlots first resets every slot through ActiveAllAvailableSlots. It then
 * lays the inventory's DATA items into the unlocked slots in order and restores a selection.
 * FinalClick is the entry point for a slot click: it applies quest blocks, sends craft clicks to
 * the craft UI, and otherwise dispatches by the active UI type to the backpack, storage-like or
 * trader handler. The _finalClickInProgress flag blocks a new click until the WaitFinalClick
 * coroutine clears it after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace A_Game
{

    public class A_UI_Inventory : MonoBehaviour
    {
        [Header("Core")]
        public A_Inventory _myInventory;

        [Header("Item Slots")]
        public List<A_UI_ItemSlot> _slots = new List<A_UI_ItemSlot>();
        /// <summary>
        /// Sprite put into the info panel icon when CleanItemPanel resets it.
        /// </summary>
        public Sprite _cleanIco;

        [Header("Item Info Panel")]
        public A_UI_ItemInfoPanel _myPanel;

        /// <summary>
        /// Set while a click is being handled, and cleared by WaitFinalClick after 0.2 s, or 1 s
        /// with shift. FinalClick ignores further clicks while it is set, except take-all calls.
        /// </summary>
        bool _finalClickInProgress;

        /// <summary>
        /// _lastSlot is the slot index to select afterwards; backpack and craft views always select
        /// it. _reSelect only matters for other inventory types.
        /// </summary>
        public void FillInventorySlots(int _lastSlot = 0, bool _reSelect = false)
        {
            CleanItemPanel();

            if (ActiveAllAvailableSlots() == true)
            {
                // Items go into slots in DATA order, each into the first active slot that is still
                // empty. For example, with 3 items and 5 available slots, slots 0 to 2 are filled
                // and 3 and 4 stay empty. Items left over once every active slot is filled find no
                // slot and are not shown.
                foreach (A_ItemData _newItem in _myInventory.DATA)
                {
                    foreach (A_UI_ItemSlot _slot in _slots)
                    {
                        if (_slot._active == true && _slot.ITEM == null)
                        {
                            // UpdateData runs right after ITEM is assigned so the widget shows the
                            // new item. The system name is then refreshed and copied into the
                            // weapon slot data, if the item has any, so both names match.
                            _slot.ITEM = _newItem;
                            _slot.UpdateData();
                            _slot.ITEM.UpdateSysName();

                            if (_slot.ITEM.AID_weaponSlotData != null)
                            {
                                _slot.ITEM.AID_weaponSlotData._name = _slot.ITEM.AID_sysName;
                            }

                            // Stops at the first free slot so each item takes exactly one slot.
                            break;
                        }
                    }
                }

                // Perk info is compiled only for the perk inventory, in a second pass after every
                // item has been placed.
                if (_myInventory.TYPE == _inventoryType.PlayerPerks)
                {
                    foreach (A_UI_ItemSlot _slot in _slots)
                    {
                        if (_slot.ITEM != null)
                        {
                            _slot.CompilePerkInfo();
                        }
                    }
                }
            }

            // The hint counts items beyond the total slot count. For example, 14 mails with 10
            // slots gives "Another 4 waiting...", and 10 or fewer gives an empty string.
            if (_myInventory.TYPE == _inventoryType.MailBox)
            {
                string _moreMailText = "";
                if (_myInventory.DATA.Count - _slots.Count > 0f)
                {
                    _moreMailText = "Another " + (_myInventory.DATA.Count - _slots.Count) + " waiting...";
                }
                _myInventory.CORE.UI.UI_MailBox_NextItemsInfo.text = _moreMailText;
            }

            // Tests the UI's active type rather than this inventory's type. Any inventory filled
            // while the backpack or craft view is open therefore selects _lastSlot and returns,
            // whatever _reSelect says; with the default 0 that is the first slot.
            if (_myInventory.CORE.UI._activeType == _inventoryType.BackPack || _myInventory.CORE.UI._activeType == _inventoryType.Craft) //No SELECT for MORE types of INV
            {
                _slots[_lastSlot]._button.Select();
                // The button Select moves the UI event selection, and the slot's own Select marks
                // the slot as selected.
                _slots[_lastSlot].Select(); //Direct mouse select Force selected = true (for ACTIVITES please !)
                return;
            }

            // For other inventory types the selection is only restored when the caller asks for
            // it.
            if (_reSelect == true)
            {
                if (_lastSlot != 0)
                {
                    if (_slots[_lastSlot].ITEM != null)
                    {
                        // A slot whose item now has 0 units hands the selection to the previous
                        // slot. For example, _lastSlot 4 with 0 units selects slot 3.
                        if (_slots[_lastSlot].ITEM.AID_Units <= 0)
                        {
                            if (_myInventory.CORE.UI._debugUI) Debug.Log("Set correct slot (last slot have 0 units) - select previous slot.");
                            _slots[_lastSlot - 1]._button.Select();
                            _slots[_lastSlot - 1].Select(); //Direct mouse select Force selected = true (for ACTIVITES please !)
                        }
                        else
                        {
                            _slots[_lastSlot]._button.Select();
                            _slots[_lastSlot].Select();
                        }
                    }
                    else
                    {
                        _slots[_lastSlot]._button.Select();
                        _slots[_lastSlot].Select();
                    }
                }
                else
                {
                    // Slot 0 is handled on its own, so the previous-slot step never reaches index
                    // -1.
                    _slots[_lastSlot]._button.Select(); //Direct mouse select Force selected = true (for ACTIVITES please !)
                    _slots[_lastSlot].Select();
                }
            }
        }

        /// <summary>
        /// Resets every slot to an empty, unlocked, visible state and gives it its index and owning
        /// inventory. It then locks slots past _curAvailableSlots and hides slots past
        /// _maxAvailableSlots. For NPC reward workbenches it also hides every other slot. It
        /// returns true once all slots are processed.
        /// </summary>
        bool ActiveAllAvailableSlots()
        {
            int _slotId = 0;
            foreach (A_UI_ItemSlot _slot in _slots)
            {
                if (_slot._debug) Debug.Log("ActiveAllAvailableSlots() call" + Time.realtimeSinceStartup);
                _slot.gameObject.SetActive(true);
                // IDs are zero-based in list order. The counter is incremented further down, so
                // after that step _slotId is the one-based position of this slot.
                _slot._slotID = _slotId;
                // ITEM is cleared here so the fill loop in FillInventorySlots sees every slot as
                // empty.
                _slot.ITEM = null;
                _slot._inventory = _myInventory;
                _slot._active = true;
                _slot._selected = false;

                _slot.ClearData();

                _slot._lock.gameObject.SetActive(false);
                _slot._lem.SetActive(false);
                _slot._tradeBox.SetActive(false);
                _slot._equiped.SetActive(false);
                _slot._durability.gameObject.SetActive(false);
                _slot.gameObject.SetActive(true);

                _slot._button.interactable = true;

                _slot._specialCraftReward = false;

                _slotId += 1;

                // With _curAvailableSlots = 5, positions 1 to 5 (IDs 0 to 4) stay usable. Position
                // 6 and beyond are locked and not clickable.
                if (_slotId > _myInventory._curAvailableSlots)
                {
                    _slot._active = false;
                    _slot._lock.gameObject.SetActive(true);
                    _slot._button.interactable = false;

                    // Only the first locked slot, position _curAvailableSlots + 1, gets the unlock
                    // hint text.
                    if (_slotId == _myInventory._curAvailableSlots + 1)
                    {
                        // When the level system is disabled, the hint names the backpack to find
                        // for this inventory type; otherwise it points to perks.
                        if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableLevelSystem == true)
                        {
                            if (_myInventory.TYPE == _inventoryType.BackPack)
                            {
                                _slot._craftLv.text = "Find\nthe backpack";
                            }
                            if (_myInventory.TYPE == _inventoryType.WeaponsList)
                            {
                                _slot._craftLv.text = "Find\nthe backpack\nfor weapons";
                            }
                            if (_myInventory.TYPE == _inventoryType.ArmorsList)
                            {
                                _slot._craftLv.text = "Find\nthe backpack\nfor armors";
                            }
                        }
                        else
                        {
                            _slot._craftLv.text = "Unlock\nvia Perks";
                        }
                    }
                }

                // The check applies only to craft inventories opened from a workbench, and only to
                // slots within the maximum.
                if (_myInventory.TYPE == _inventoryType.Craft)
                {
                    if (_myInventory.CORE.UI.Craft._fromWorkbench != null && _slotId <= _myInventory._maxAvailableSlots)
                    {
                        // For NPC reward crafting, only every second slot is used.
                        if (_myInventory.CORE.UI.Craft._fromWorkbench.ITEM_DATA._itemFamily == _item_Family.NpcRewardCraft)
                        {
                            // _slotId - 1 is the zero-based index. Index 0 gives 0/2 % 2 = 0 and
                            // index 2 gives 1; both are kept and marked as reward slots. Index 1
                            // gives 0.5 and index 3 gives 1.5, so those slots are disabled and
                            // hidden.
                            if ((_slotId - 1) / 2f % 2f == 0 || (_slotId - 1) / 2f % 2f == 1)
                            {
                                _slot._specialCraftReward = true;
                            }
                            else
                            {
                                _slot._active = false;
                                _slot._button.interactable = false;
                                _slot.gameObject.SetActive(false);
                            }
                        }
                    }

                }

                // Slots past the maximum are hidden, even locked ones. For example, with a maximum
                // of 8, the ninth slot and all later ones disappear.
                if (_slotId > _myInventory._maxAvailableSlots)
                {
                    _slot.gameObject.SetActive(false);
                }

            }

            return true;
        }

        /// <summary>
        /// Empties and hides the item info panel. The stack info text is kept when the panel is in
        /// craft mode.
        /// </summary>
        void CleanItemPanel()
        {
            _myPanel._itemPanel_Ico.sprite = _cleanIco;
            _myPanel._itemPanel_itemName.text = "";
            if (_myPanel._itsCraft == false)
            {
                _myPanel._itemPanel_stackInfo.text = "";
            }
            _myPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows every slot as locked, non-interactive and empty with ID 0. It then clears the
        /// inventory's DATA list itself, so the items are removed from the inventory, not only from
        /// the view. Returns true.
        /// </summary>
        public bool DisableInventory()
        {
            foreach (A_UI_ItemSlot _slot in _slots)
            {
                if (_slot._debug) Debug.Log("DisableInventory() call" + Time.realtimeSinceStartup);
                _slot._slotID = 0;
                _slot.ITEM = null;
                _slot._inventory = _myInventory;
                _slot._active = false;
                _slot._selected = false;

                _slot.ClearData();

                _slot._lock.gameObject.SetActive(true);
                _slot._lem.SetActive(false);
                _slot._tradeBox.SetActive(false);
                _slot.gameObject.SetActive(true);

                _slot._button.interactable = false;
                _slot._specialCraftReward = false;
            }

            _myInventory.DATA.Clear();
            return true;
        }


        /// <summary>
        /// _from is the clicked slot and _key the input used. _itsTakeAll marks calls from a
        /// take-all batch, which skip the click throttle. _shiftKey lengthens the throttle delay to
        /// one second.
        /// </summary>
        public void FinalClick(A_UI_ItemSlot _from, _input_key _key, bool _itsTakeAll = false, bool _shiftKey = false)
        {
            // The BlockBackpack quest state stops clicks only when both the active type and the
            // active sub-type are BackPack.
            if (_myInventory.CORE.UI._activeType == _inventoryType.BackPack && _myInventory.CORE.UI._activeSubType == _inventoryType.BackPack) //MISON FOR REAL ACTIVE OPEND BACKPACK (CAN BY STORAGEXBOX;
            {
                if (_myInventory.CORE.QUESTS.Q_STATES.Contains(_questSystemStates.BlockBackpack))
                {
                    _myInventory.CORE.UI.Warning_ActionNotAllowed();
                    return;
                }
            }

            // Craft inventories hand the click to the craft UI before the throttle flag is checked
            // or set, so craft clicks are never throttled here.
            if (_myInventory.TYPE == _inventoryType.Craft)
            {
                _myInventory.CORE.UI.Craft.CraftClick(_from, _key);
                return;
            }

            // A take-all call clears the flag, so every call in the batch gets through the check
            // below.
            if (_itsTakeAll == true)
            {
                _finalClickInProgress = false;
            }

            if (_finalClickInProgress == true) return;


            // In the backpack view the info panel is left as it is on a click.
            bool _debugPanel = true;
            if (_myInventory.CORE.UI._activeType == _inventoryType.BackPack)
            {
                //BUG If weapon/armor list - CANT SEE ITEM INFO - LETS GOOOOOO
                _debugPanel = false;
            }

            if (_debugPanel == true)
            {
                // Elsewhere the info panel is closed on any key except secondary2. The storage and
                // trader handlers toggle the panel on secondary2, so it is left alone for that
                // key.
                if (_myPanel.gameObject.activeSelf == true && _key != _input_key.secondary2) _myPanel.gameObject.SetActive(false);
            }

            if (_itsTakeAll == false)
            {
                // Set before the handlers run, and it stays set even if a handler returns early,
                // until WaitFinalClick clears it.
                _finalClickInProgress = true;
            }


            if (_myInventory.CORE.UI._debugUI) Debug.Log(_myInventory.TYPE + " --- " + _key + " Click on: " + A_Item.NameCompile(_myInventory.CORE, _from.ITEM, null, _from.ITEM.AID_ITEM_DATA));

            //Compile effects from item action*
            if (_myInventory.CORE.UI._activeType == _inventoryType.BackPack)
            {
                CompileBackpackActions(_from, _key);
            }
            if (_myInventory.CORE.UI._activeType == _inventoryType.StorageBox || _myInventory.CORE.UI._activeType == _inventoryType.Bank || _myInventory.CORE.UI._activeType == _inventoryType.MailBox)
            {
                CompileStorageBoxActions(_from, _key);
            }
            if (_myInventory.CORE.UI._activeType == _inventoryType.Trader)
            {
                CompileTraderActions(_from, _key);
            }

            //Base effects of item action*
            if (_itsTakeAll == true) return;
            _from._clickSound.Play();
            StartCoroutine(WaitFinalClick(_shiftKey, _from, _key));
        }

        /// <summary>
        /// Waits 1 s after a shift-click and 0.2 s otherwise, then clears the click flag.
        /// </summary>
        IEnumerator WaitFinalClick(bool _shiftKey, A_UI_ItemSlot _from, _input_key _key)
        {
            if (_shiftKey == true)
            {
                yield return RenroRix_tool_vars.WAIT_1_SEC;
            }
            else
            {
                yield return RenroRix_tool_vars.WAIT_0_2_SEC;
            }

            _finalClickInProgress = false;
            //SPECIAL CORRECT WHEN BUY AND SOLD LAST ITEM FROM TRADER (SHIF KEY!);
            if (_myInventory.CORE.UI._activeType == _inventoryType.Trader)
            {
                if (_from != null && _key != _input_key.secondary2)
                {
                    if (_from._debug) Debug.Log("WaitFinalClick() CALL SLOT ReSelect()" + Time.realtimeSinceStartup);
                    _from.Select();
                }
            }

        }

        /// <summary>
        /// Walks the item's action list and considers only the actions bound to the pressed key.
        /// Each action runs only if CanCompileInventoryAction allows it. The first one that runs
        /// sets _itsMatch and ends the loop, so when several actions share a key, the earliest
        /// allowed one in the list wins.
        /// </summary>
        void CompileBackpackActions(A_UI_ItemSlot _from, _input_key _key)
        {
            foreach (_inventory_object_action _action in _from.ITEM.AID_ITEM_DATA.Inventory_Action)
            {
                if (_key == _action._key)
                {
                    bool _itsMatch = false;
                    if (_action._sysName == _inv_actionSystemName.Scrap)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            _myInventory.ScrapItem(_from, _action._key, _from.ITEM, _from._slotID);
                            _itsMatch = true;
                        }
                    }

                    if (_action._sysName == _inv_actionSystemName.Eat)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            // Eat and Use take the same path: apply the item's MAT_Bonus to the
                            // player stats, then remove one unit.
                            _myInventory.CORE.PlayerStats.UpdateBaseStats(_from.ITEM.AID_ITEM_DATA.MAT_Bonus);
                            _myInventory.RemoveItem(true, _from.ITEM, _from._slotID, 1);
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Use)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            _myInventory.CORE.PlayerStats.UpdateBaseStats(_from.ITEM.AID_ITEM_DATA.MAT_Bonus);
                            _myInventory.RemoveItem(true, _from.ITEM, _from._slotID, 1);
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Sleep)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            // Sleep hands the item to the stats system and does not remove a unit
                            // here.
                            _myInventory.CORE.PlayerStats.CallSleep(null, _from.ITEM);
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Drink)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            //Item bonus
                            if (_from.ITEM.AID_ITEM_DATA.MAT_Bonus != null)
                            {
                                _myInventory.CORE.PlayerStats.UpdateBaseStats(_A_GameLogic.GetCorrectBonusMat(_from.ITEM));
                            }
                            else //Liquid bonus
                            {
                                if (_A_GameLogic.Drink(_myInventory.CORE, _from.ITEM, null) == true)
                                {
                                    _from.UpdateData();
                                }
                            }

                            // Fluid containers stay in the inventory after drinking; any other
                            // family loses one unit.
                            if (_from.ITEM.AID_ITEM_DATA._itemFamily != _item_Family.fluidContainer)
                            {
                                _myInventory.RemoveItem(true, _from.ITEM, _from._slotID, 1);
                            }
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Empty)
                    {
                        //QUEST SPECIAL BLOCK
                        if (_myInventory.CORE.QUESTS.Q_STATES.Contains(_questSystemStates.BlockScrap))
                        {
                            _myInventory.CORE.UI.Warning_ActionNotAllowed();
                            return;
                        }

                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            // Emptying sets capacity to 0 and the liquid type to None, refreshes
                            // the slot, then plays the empty-bottle sound.
                            _from.ITEM.AID_CurCapacity = 0;
                            _from.ITEM.AID_liquidType = _liquidType.None;
                            _from.UpdateData();
                            _myInventory.CORE.PLAYER_INTERACT.PlayAudio(_sound_family.emptyBootle);
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Drop)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            _myInventory.DropItem(_from.ITEM, _from._slotID);
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Pickup)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            _myInventory.PickupItem(_from.ITEM, _from._slotID);
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Equip)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            // Equip branches on family. An item that is neither weapon nor armor
                            // still counts as a match, so no later action runs.
                            if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
                            {
                                _myInventory.EquipWeapon(_from.ITEM, _from._slotID);
                            }
                            if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                            {
                                _myInventory.EquipArmor(_from.ITEM);
                            }
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.UnEquip)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                            {
                                _myInventory.UnEquipArmor(_from.ITEM);
                            }
                            if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
                            {
                                _myInventory.UnEquipWeapon(_from.ITEM);
                            }
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.PikcUpAmmunition)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            _myInventory.GetAmmoFromWeapon(_from.ITEM, _from._slotID);
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Repair)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            _myInventory.RepairWeaponArmor(_from.ITEM, _from, _action);
                            _itsMatch = true;
                        }
                    }
                    if (_action._sysName == _inv_actionSystemName.Acquire)
                    {
                        if (_myInventory.CanCompileInventoryAction(_action, _from.ITEM) == true)
                        {
                            // If the perk is not acquired, the method returns at once without
                            // selecting the slot.
                            bool _aquire = RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.AquireThisPerk(_from.ITEM);
                            if (_aquire == false)
                            {
                                return;
                            }
                            _from.Select();
                            _itsMatch = true;

                            // A perk with a child has the slot right after it (_slotID + 1)
                            // recompiled. That slot is expected to hold the child perk.
                            if (_from.ITEM.PLAYER_PERK_DATA.PERKS_OBJECT.Child != null) //Update child "selected slot"
                            {
                                _from._inventory._myUI._slots[_from._slotID + 1].CompilePerkInfo();
                            }
                        }
                    }

                    // Stops after the first action that ran, so one click performs at most one
                    // action.
                    if (_itsMatch == true) break;
                }

            }
        }


        /// <summary>
        /// Handles clicks while a storage box, bank or mailbox is open. Primary moves one unit and
        /// secondary moves the whole stack, in either direction. Secondary2 toggles the info panel,
        /// and secondary3 eats, drinks or scraps the item.
        /// </summary>
        void CompileStorageBoxActions(A_UI_ItemSlot _from, _input_key _key)
        {
            if (_key == _input_key.primary || _key == _input_key.secondary)
            {
                //DEBUG
                if (_myInventory.CORE.UI._debugUI)
                {
                    if (_key == _input_key.primary) Debug.Log("Move Item From " + _from._inventory.TYPE);
                    if (_key == _input_key.secondary) Debug.Log("Move Stack From " + _from._inventory.TYPE);
                }
                //INTERACT - ITEM COMPILE CODE
                int _units = 1;
                // Primary moves and removes 1 unit. Secondary moves AID_Units and passes 0 as the
                // removal count.
                int _removeUnits = 1;
                if (_key == _input_key.primary)
                {
                    _units = 1; _removeUnits = 1;
                }
                if (_key == _input_key.secondary)
                {
                    _units = _from.ITEM.AID_Units; _removeUnits = 0;
                }
                //FIND ONLY WEAPONS AND AMMOS!!!
                A_Inventory _toInventory = _myInventory.CORE.UI.PlayerBackpack;
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon || _from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
                {
                    _toInventory = _myInventory.CORE.UI.WeaponList;
                }
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                {
                    _toInventory = _myInventory.CORE.UI.ArmorList;
                }
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.globalResource)
                {
                    _toInventory = _myInventory.CORE.UI.GlobalResources;
                }

                // Items coming from the player's backpack, weapon list or armor list go to
                // whichever container is open instead.
                if (_from._inventory.TYPE == _inventoryType.BackPack || _from._inventory.TYPE == _inventoryType.WeaponsList || _from._inventory.TYPE == _inventoryType.ArmorsList)
                {
                    if (_myInventory.CORE.UI._activeType == _inventoryType.StorageBox)
                    {
                        _toInventory = _myInventory.CORE.UI.ActiveStorageBox;
                    }
                    if (_myInventory.CORE.UI._activeType == _inventoryType.Bank)
                    {
                        _toInventory = _myInventory.CORE.UI.Bank;
                    }
                    if (_myInventory.CORE.UI._activeType == _inventoryType.MailBox)
                    {
                        _toInventory = _myInventory.CORE.UI.MailBox;
                    }
                }
                //FIND ONLY WEAPONS AND AMMOS!!!

                bool _roomFree = _toInventory.itsFreeSpace(_from.ITEM, _units);
                // Space is checked before anything changes, so nothing moves when the destination
                // is full.
                if (_roomFree == false)
                {
                    _myInventory.CORE.UI.Warning_ThereIsNoSpaceInInventory(_toInventory.TYPE);
                    return;
                }

                // A weapon going into the weapon list is added through AMMO.AddWeapon with its
                // durability. Every other case adds a copy of the item data with the unit count,
                // after showing the destination's player list.
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon && _toInventory.TYPE == _inventoryType.WeaponsList)
                {
                    _myInventory.CORE.UI.ClickWeaponListShow();
                    _myInventory.CORE.AMMO.AddWeapon(_from.ITEM.AID_ITEM_DATA, false, true, _from.ITEM.AID_Durability);
                }
                else
                {
                    if (_toInventory.TYPE == _inventoryType.WeaponsList)
                    {
                        _myInventory.CORE.UI.ClickWeaponListShow();
                    }
                    if (_toInventory.TYPE == _inventoryType.ArmorsList)
                    {
                        _myInventory.CORE.UI.ClickArmorListShow();
                    }
                    if (_toInventory.TYPE == _inventoryType.BackPack)
                    {
                        _myInventory.CORE.UI.ClickBackpackShow();
                    }
                    _toInventory.AddToInventory(false, _from.ITEM.CopyItemData(_myInventory.CORE), 0, _units);
                }

                // The source slot loses its units only after the destination has received the
                // item.
                _myInventory.RemoveItem(false, _from.ITEM, _from._slotID, _removeUnits, true);
                return;
            }

            // Secondary2 only toggles the item info panel.
            if (_key == _input_key.secondary2)
            {
                if (_myInventory.CORE.UI._debugUI) Debug.Log("Show Item Info From " + _from._inventory.TYPE);
                _myPanel.gameObject.SetActive(!_myPanel.gameObject.activeSelf);
                return;
            }

            // Secondary3 eats or drinks Eatable and Drinkable items. Anything else is scrapped.
            if (_key == _input_key.secondary3)
            {
                //INTERACT - ITEM COMPILE CODE
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.Eatable)
                {
                    _myInventory.CORE.PlayerStats.UpdateBaseStats(_from.ITEM.AID_ITEM_DATA.MAT_Bonus);
                    _myInventory.RemoveItem(true, _from.ITEM, _from._slotID, 1);
                    return;
                }

                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.Drinkable)
                {
                    if (_from.ITEM.AID_ITEM_DATA.MAT_Bonus != null)
                    {
                        _myInventory.CORE.PlayerStats.UpdateBaseStats(_A_GameLogic.GetCorrectBonusMat(_from.ITEM));
                    }
                    else //Liquid bonus
                    {
                        if (_A_GameLogic.Drink(_myInventory.CORE, _from.ITEM, null) == true)
                        {
                            _from.UpdateData();
                        }
                    }

                    if (_from.ITEM.AID_ITEM_DATA._itemFamily != _item_Family.fluidContainer)
                    {
                        _myInventory.RemoveItem(true, _from.ITEM, _from._slotID, 1);
                    }
                    return;
                }

                //Just When Active Storage Box Inventory*
                if (_myInventory.CORE.UI._debugUI) Debug.Log("Srap From " + _from._inventory.TYPE);
                _myInventory.ScrapItem(_from, _key, _from.ITEM, _from._slotID);

                return;
            }

        }

        /// <summary>
        /// Handles clicks in the trader view. Selling from the player's lists goes to the buy-back
        /// list for credits. Buying from the trader or from buy-back costs credits and delivers to
        /// the player list for the item's family. Secondary2 toggles the info panel.
        /// </summary>
        void CompileTraderActions(A_UI_ItemSlot _from, _input_key _key)
        {
            if (_key == _input_key.primary || _key == _input_key.secondary)
            {
                //DEBUG
                if (_myInventory.CORE.UI._debugUI)
                {
                    if (_key == _input_key.primary) Debug.Log("Sell/Buy Item From " + _from._inventory.TYPE);
                    if (_key == _input_key.secondary) Debug.Log("Sell/Buy Stack From " + _from._inventory.TYPE);
                }
                //INTERACT - ITEM COMPILE CODE
                int _units = 1;
                if (_key == _input_key.primary)
                {
                    _units = 1;
                }
                if (_key == _input_key.secondary)
                {
                    // A secondary click trades the whole stack, but global resources move 10 units
                    // per click. For example, a resource stack of 250 trades only 10.
                    _units = _from.ITEM.AID_Units;
                    if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.globalResource)
                    {
                        _units = 10; //Just for money
                    }
                }

                //FIND ONLY WEAPONS AND AMMOS!!!
                A_Inventory _toInventory = _myInventory.CORE.UI.PlayerBackpack;
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon || _from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
                {
                    _toInventory = _myInventory.CORE.UI.WeaponList;
                }
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                {
                    _toInventory = _myInventory.CORE.UI.ArmorList;
                }
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.globalResource)
                {
                    _toInventory = _myInventory.CORE.UI.GlobalResources;
                }

                if (_from._inventory.TYPE == _inventoryType.BackPack || _from._inventory.TYPE == _inventoryType.WeaponsList || _from._inventory.TYPE == _inventoryType.ArmorsList)
                {
                    // Anything clicked on the player's side goes to buy-back, which makes it a
                    // sale.
                    _toInventory = _myInventory.CORE.UI.ActiveTraderBuyBack;
                }
                //FIND ONLY WEAPONS AND AMMOS!!!

                bool _roomFree = _toInventory.itsFreeSpace(_from.ITEM, _units);
                if (_roomFree == false)
                {
                    _myInventory.CORE.UI.Warning_ThereIsNoSpaceInInventory(_toInventory.TYPE);
                    return;
                }

                if (_toInventory.TYPE == _inventoryType.BuyBack)
                {
                    // A sale is priced by CompileSellPrice from durability, units and the trader's
                    // factor. Element 4 of the returned array is the amount credited to the
                    // player.
                    int[] _prices = _from.ITEM.AID_ITEM_DATA.CompileSellPrice(_from.ITEM.AID_ITEM_DATA, _from.ITEM.AID_Durability, _units, _myInventory.CORE.UI.ActiveStorageBoxInteractGO.TRADER.GetTraderKoef(_from.ITEM.AID_ITEM_DATA), _myInventory.CORE);
                    _myInventory.CORE.PlayerStats.UpdateCredits(_prices[4]);
                    if (_myInventory.CORE.UI._debugUI) Debug.Log("SELL -> ITEM: " + _from.ITEM.AID_sysName + " units: " + _units + " For price: " + _prices + " ");
                    _myInventory.CORE.A_CORE.MASTER_AUDIO._sell.Play();
                }
                // Both buying from the trader and buying back from buy-back pass the reputation
                // check below.
                if (_toInventory.TYPE != _inventoryType.BuyBack)
                {
                    //REPUTATION BLOCK
                    if (_myInventory.CORE.UI.ActiveStorageBoxInteractGO.TRADER.FACTION != null)
                    {
                        A_Trader _trader = _myInventory.CORE.UI.ActiveStorageBoxInteractGO.TRADER;

                        //Check if not have enought reputation!
                        if (_trader.FACTION.GetFactionLvViaState(_trader.ReputationValue) > _myInventory.CORE.PlayerStats.GetReputationLv(_trader.FACTION.FACTION))
                        {
                            _myInventory.CORE.UI.Warning_LowReputation(_trader.FACTION);
                            return;
                        }
                    }
                    //REPUTATION BLOCK

                    //NOT RUN WHEN BUBYBACK!
                    //This is because when the player clicked so fast, it took what it was in storase box and not in the real storage box!!!
                    if (_from._inventory.TYPE == _inventoryType.Trader) //THIS IS CORRECT AUTO BUY!!!
                    { //Just when click normal (forget buyback);
                        // Ammo is always bought in batches of PriceBuyOneItemStackUnits,
                        // overriding the clicked count, so space is checked again for that count.
                        if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
                        {
                            _units = _from.ITEM.AID_ITEM_DATA.PriceBuyOneItemStackUnits;
                            if (_toInventory.itsFreeSpace(_from.ITEM, _units) == false)
                            {
                                _myInventory.CORE.UI.Warning_ThereIsNoSpaceInInventory(_toInventory.TYPE);
                                return;
                            }
                        }

                        int[] _prices = _from.ITEM.AID_ITEM_DATA.CompileBuyPrice(_from.ITEM.AID_ITEM_DATA, _units, _myInventory.CORE.UI.ActiveStorageBoxInteractGO.TRADER.GetTraderKoef(_from.ITEM.AID_ITEM_DATA));

                        //Not buy when not have credits!
                        int _credits = _myInventory.CORE.PlayerStats.GetCredits();
                        // Credits are checked against element 4 of the buy price before anything
                        // is deducted. For example, 40 credits against a price of 50 shows a
                        // warning and stops.
                        if (_credits < _prices[4])
                        {
                            _myInventory.CORE.UI.Warning_NotHaveCredits();
                            return;
                        }

                        _myInventory.CORE.PlayerStats.UpdateCredits(-_prices[4]);
                        if (_myInventory.CORE.UI._debugUI) Debug.Log("BUY -> ITEM: " + _from.ITEM.AID_sysName + " units: " + _units + " For price: " + _prices + " ");


                        _myInventory.CORE.A_CORE.MASTER_AUDIO._buy.Play();
                    }
                    if (_from._inventory.TYPE == _inventoryType.BuyBack) //THIS IS CORRECT AUTO BUY!!!
                    { //Just when click normal (forget buyback);
                        // Buying back is priced with CompileSellPrice, so the player pays the sale
                        // price at the item's current durability.
                        int[] _prices = _from.ITEM.AID_ITEM_DATA.CompileSellPrice(_from.ITEM.AID_ITEM_DATA, _from.ITEM.AID_Durability, _units, _myInventory.CORE.UI.ActiveStorageBoxInteractGO.TRADER.GetTraderKoef(_from.ITEM.AID_ITEM_DATA), _myInventory.CORE);
                        int _credits = _myInventory.CORE.PlayerStats.GetCredits();
                        if (_credits < _prices[4])
                        {
                            _myInventory.CORE.UI.Warning_NotHaveCredits();
                            return;
                        }
                        _myInventory.CORE.PlayerStats.UpdateCredits(-_prices[4]);
                        if (_myInventory.CORE.UI._debugUI) Debug.Log("BUY BACK -> ITEM: " + _from.ITEM.AID_sysName + " units: " + _units + " For price: " + _prices + " ");
                        _myInventory.CORE.A_CORE.MASTER_AUDIO._buy.Play();
                    }
                }

                // Delivery works as in the storage handler, except that the Special show calls are
                // used for non-weapon destinations. AddWeapon also gets true as its second
                // argument here.
                if (_from.ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon && _toInventory.TYPE == _inventoryType.WeaponsList)
                {
                    _myInventory.CORE.UI.ClickWeaponListShow();
                    _myInventory.CORE.AMMO.AddWeapon(_from.ITEM.AID_ITEM_DATA, true, true, _from.ITEM.AID_Durability);
                }
                else
                {
                    if (_toInventory.TYPE == _inventoryType.WeaponsList)
                    {
                        _myInventory.CORE.UI.SpecialClickWeaponListShow();
                    }
                    if (_toInventory.TYPE == _inventoryType.ArmorsList)
                    {
                        _myInventory.CORE.UI.SpecialClickArmorListShow();
                    }
                    if (_toInventory.TYPE == _inventoryType.BackPack)
                    {
                        _myInventory.CORE.UI.SpecialClickBackpackShow();
                    }
                    _toInventory.AddToInventory(false, _from.ITEM.CopyItemData(_myInventory.CORE), 0, _units);
                }

                // The trader's own stock is never reduced. Sources such as the player's lists or
                // buy-back lose the units traded; for example, selling 5 from the backpack removes
                // 5.
                if (_myInventory.TYPE != _inventoryType.Trader)
                {
                    _myInventory.RemoveItem(false, _from.ITEM, _from._slotID, _units, false);
                }
                return;
            }
            // Secondary2 toggles the item info panel, as in the storage handler.
            if (_key == _input_key.secondary2)
            {
                if (_myInventory.CORE.UI._debugUI) Debug.Log("Show Item Info From " + _from._inventory.TYPE);
                _myPanel.gameObject.SetActive(!_myPanel.gameObject.activeSelf);
                return;
            }

        }


    }



}
