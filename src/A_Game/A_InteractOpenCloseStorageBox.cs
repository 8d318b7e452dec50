/*
 * Lets the player open a world container and either shows its contents in the matching inventory
 * UI (storage box, bank, mailbox or trader) or, for loot boxes, moves everything straight into the
 * player's inventories. For containers whose special family is random, content is generated once
 * on the first interaction, and the call then re-enters TryInteract so the same press also opens
 * the box. When _storageCanBeopen is false, opening is instant on the PrimaryAction button.
 * Otherwise it goes through the inherited open/close interaction. CloseBox undoes the shared
 * CORE.UI state that opening set up. CloseSupplyDrop and CloseCorpseLoot are separate close hooks
 * for one-time rewards and for emptied corpses.
 */
using System;
using UnityEngine;
using A_Core;

namespace A_Game
{
    public class A_InteractOpenCloseStorageBox : A_InteractOpenClose
    {
        [Header("This Script Special vars")]
        public bool _storageCanBeopen = false;
        /// <summary>
        /// Only used by the instant path: while true, further presses return true without
        /// reopening, until CloseBox resets it.
        /// </summary>
        public bool _boxisOpen = false;
        [Header("Storage Box Vars")]
        public A_Trader TRADER;
        public int _slotLimit;
        [Header("Events")]
        public A_Game_UIEvent onOpen;
        public A_Game_UIEvent onClose;

        /// <summary>
        /// One-shot guard for random content. It is set before generation runs, so the re-entrant
        /// TryInteract calls skip the random block, and a failed generation is not retried.
        /// </summary>
        bool _randomDataLoaded = false;
        /// <summary>
        /// Read once in Awake and may be null. Every use checks for null first.
        /// </summary>
        A_SaveWorldProps _saveProps;
        /// <summary>
        /// Makes CloseSupplyDrop reward only once per instance.
        /// </summary>
        bool _looted = false;

        private void Awake()
        {
            _saveProps = gameObject.GetComponent<A_SaveWorldProps>();
        }

        public override bool TryInteract(vp_PlayerEventHandler player)
        {
            if (m_Player == null)
            {
                m_Player = player;
            }
            // ADD RANDOM CONTENT
            if (ITEM.ITEM_DATA._itemSpecialFamily == _item_subFamily.random && _randomDataLoaded == false)
            {
                _randomDataLoaded = true;

                // If the save component reports SAVE_done, nothing is generated. The storage is
                // only flagged as opened, and the call re-enters to open it normally.
                if (_saveProps != null && _saveProps._propsData.SAVE_done == true)
                {
                    ITEM._randomStorageDataOpened = true;
                    return TryInteract(player);
                }
                else
                {
                    return CreateRandomContent(player);
                }

            }
            // Instant path. Returns false unless PrimaryAction went down this frame. The
            // re-entrant call from random generation runs in the same frame, so the press still
            // counts.
            if (_storageCanBeopen == false)
            {
                if (vp_Input.GetButtonDown("PrimaryAction") == false)
                {
                    return false;
                }
                if (_boxisOpen == false)
                {
                    if (ITEM.ITEM_DATA._itemSpecialFamily == _item_subFamily.random)
                    {
                        ITEM._randomStorageDataOpened = true;
                    }
                    _boxisOpen = true;
                    vp_AudioUtility.PlayRandomSound (m_Audio, OpenSounds, SoundsPitch);
                    // A storage box whose special sub-family is loot never shows UI. TryGetLoot
                    // empties it into the player's inventories instead.
                    if (ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.storageBox)
                    {
                        if (ITEM.ITEM_DATA._itemSpecialFamilySub == _item_subFamily.loot)
                        {
                            TryGetLoot(ITEM);
                        }
                        else
                        {
                            CORE.UI._activeType = _inventoryType.StorageBox;
                            CORE.UI.ActiveStorageBoxInteractGO = this;
                            // Slot counts are copied into the shared storage UI before filling.
                            // The master UI only appears if FillInventoryData returns true.
                            CORE.UI.ActiveStorageBox._curAvailableSlots = ITEM.StorageCurCapacity;
                            CORE.UI.ActiveStorageBox._maxAvailableSlots = ITEM.ITEM_DATA.StorageMaxCapacity;

                            if (CORE.UI.ActiveStorageBox.FillInventoryData(ITEM.DATA))
                            {
                                CORE.PlayerController._input.ShowMasterUI();
                            }
                        }
                    }
                    if (ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.bank)
                    {
                        CORE.UI._activeType = _inventoryType.Bank;
                        CORE.UI.ActiveStorageBoxInteractGO = this;
                        CORE.PlayerController._input.ShowMasterUI();
                    }
                    if (ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.mailBox)
                    {
                        CORE.UI._activeType = _inventoryType.MailBox;
                        CORE.UI.ActiveStorageBoxInteractGO = this;
                        CORE.PlayerController._input.ShowMasterUI();
                    }
                    if (ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.trader)
                    {
                        CORE.UI._activeType = _inventoryType.Trader;
                        CORE.UI.ActiveStorageBoxInteractGO = this;

                        // Trader slot counts are fixed at 10 rather than taken from TRADER.DATA,
                        // and the buy-back list is cleared on every open.
                        CORE.UI.ActiveTrader._curAvailableSlots = 10;
                        CORE.UI.ActiveTrader._maxAvailableSlots = 10;
                        CORE.UI.ActiveTraderBuyBack.DATA.Clear();
                        if (CORE.UI.ActiveTrader.FillInventoryData(TRADER.DATA))
                        {
                            CORE.PlayerController._input.ShowMasterUI();
                        }
                    }
                    // Fires for every sub-family, loot included, even when FillInventoryData
                    // returned false and no UI was shown.
                    onOpen.Invoke();
                }
                // Also returns true when the box was already open, even though nothing happens
                // then.
                return true;
            }
            else if (base.TryInteract(player))
            {
                // The UI is populated only when _on is true after the base call. If it is false,
                // the call still returns true but shows nothing.
                if (_on == true)
                {
                    if (ITEM.ITEM_DATA._itemSpecialFamily == _item_subFamily.random)
                    {
                        ITEM._randomStorageDataOpened = true;
                    }
                    if (ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.storageBox)
                    {
                        CORE.UI._activeType = _inventoryType.StorageBox;
                        CORE.UI.ActiveStorageBoxInteractGO = this;
                        CORE.UI.ActiveStorageBox._curAvailableSlots = ITEM.StorageCurCapacity;
                        CORE.UI.ActiveStorageBox._maxAvailableSlots = ITEM.ITEM_DATA.StorageMaxCapacity;

                        if (CORE.UI.ActiveStorageBox.FillInventoryData(ITEM.DATA))
                        {
                            CORE.PlayerController._input.ShowMasterUI();
                        }
                    }
                    if (ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.bank)
                    {
                        CORE.UI._activeType = _inventoryType.Bank;
                        CORE.UI.ActiveStorageBoxInteractGO = this;
                        CORE.PlayerController._input.ShowMasterUI();
                    }
                    if (ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.mailBox)
                    {
                        CORE.UI._activeType = _inventoryType.MailBox;
                        CORE.UI.ActiveStorageBoxInteractGO = this;
                        CORE.PlayerController._input.ShowMasterUI();
                    }
                    if (ITEM.ITEM_DATA._itemSubFamily == _item_subFamily.trader)
                    {
                        CORE.UI._activeType = _inventoryType.Trader;
                        CORE.UI.ActiveStorageBoxInteractGO = this;

                        CORE.UI.ActiveTrader._curAvailableSlots = 10;
                        CORE.UI.ActiveTrader._maxAvailableSlots = 10;
                        CORE.UI.ActiveTraderBuyBack.DATA.Clear();
                        if (CORE.UI.ActiveTrader.FillInventoryData(TRADER.DATA))
                        {
                            CORE.PlayerController._input.ShowMasterUI();
                        }
                    }
                    onOpen.Invoke();
                }
                return true;

            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Marks the save component's interactable as done before generating, so the flag stays set
        /// even if generation fails.
        /// </summary>
        bool CreateRandomContent(vp_PlayerEventHandler player)
        {
            if (_saveProps != null)
            {
                _saveProps._interactable._done = true;
            }

            // Fills ITEM.DATA from the item's random storage data. On success it re-enters
            // TryInteract, which cannot loop because _randomDataLoaded is already true.
            if (CORE.GAME_SETUP.CreateRandomStorageContent(CORE, ITEM.ITEM_DATA._randomStorageData._data, ITEM.DATA))
            {
                return TryInteract(player);
            }
            return false;
        }

        /// <summary>
        /// Resets all shared UI state regardless of which sub-family opened the box. For example,
        /// the storage box UI is disabled even after a trader or bank was open.
        /// </summary>
        public void CloseBox()
        {
            _boxisOpen = false;
            if (_storageCanBeopen == true)
            {
                // If the open/close coroutine is still running (_running), the box is closed
                // instantly. Otherwise _on is cleared, _running is set and the Close coroutine is
                // started.
                if (_running == true)
                {
                    InstantClose();
                }
                else
                {
                    _on = false;
                    _running = true;
                    StartCoroutine(Close());
                }
            }

            vp_AudioUtility.PlayRandomSound (m_Audio, CloseSounds, SoundsPitch);
            CORE.UI._activeType = _inventoryType.NotSet;
            CORE.UI.ActiveStorageBox._myUI.DisableInventory();
            CORE.UI.ActiveStorageBoxInteractGO = null;
            CORE.PlayerController._input.HideMasterUI();
            onClose.Invoke();
        }


        /// <summary>
        /// Moves every item of FROM_ITEM into the player's inventories, then clears the container
        /// and disables its collider so it cannot be looted again.
        /// </summary>
        void TryGetLoot(A_Item FROM_ITEM)
        {
            // An empty container only adds a notification. Execution continues, so loot
            // collectibles are still compiled and the collider is still disabled.
            if (FROM_ITEM.DATA.Count <= 0)
            {
                CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.NotingLoot, null, null, null, 1f, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.none, null);
            }

            foreach (A_ItemData item in FROM_ITEM.DATA)
            {
                // The inventories take the count apart from the item, which goes in empty.
                int _units = item.AID_Units; item.AID_Units = 0;
                // Routing: weapons and ammo check WeaponList, armor checks ArmorList, global
                // resources are added without a space check, and everything else checks the
                // backpack. When a check fails, the item goes to the mailbox with a warning naming
                // the list it was meant for.
                if (item.AID_ITEM_DATA._itemFamily == _item_Family.weapon || item.AID_ITEM_DATA._itemFamily == _item_Family.ammo || item.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                {

                    if (item.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
                    {
                        if (CORE.UI.WeaponList.itsFreeSpace(item, _units) == false)
                        {
                            CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.WeaponsList);
                            if (CORE.UI._debugUI == true)
                            {
                                Debug.Log("ADD TO POSTBOX " + item.AID_sysName);
                            }
                            CORE.UI.MailBox.AddToInventory(true, item, 0f, _units, true);
                        }
                        else
                        {
                            // With space available, a weapon is added through CORE.AMMO.AddWeapon
                            // rather than through WeaponList.AddToInventory.
                            CORE.AMMO.AddWeapon(item.AID_ITEM_DATA, false, false, 100f);
                        }
                    }
                    if (item.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
                    {
                        if (CORE.UI.WeaponList.itsFreeSpace(item, _units) == false)
                        {
                            CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.WeaponsList);
                            if (CORE.UI._debugUI == true)
                            {
                                Debug.Log("ADD TO POSTBOX " + item.AID_sysName);
                            }
                            CORE.UI.MailBox.AddToInventory(true, item, 0f, _units, true);
                        }
                        else
                        {
                            CORE.UI.WeaponList.AddToInventory(true, item, 0f, _units, true);
                        }
                    }
                    if (item.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                    {
                        if (CORE.UI.ArmorList.itsFreeSpace(item, 1) == false)
                        {
                            CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.ArmorsList);
                            if (CORE.UI._debugUI == true)
                            {
                                Debug.Log("ADD TO POSTBOX " + item.AID_sysName);
                            }
                            CORE.UI.MailBox.AddToInventory(true, item, 0f, _units, true);
                        }
                        else
                        {
                            CORE.UI.ArmorList.AddToInventory(true, item, 0f, _units, true);
                        }
                    }

                }
                else if (item.AID_ITEM_DATA._itemFamily == _item_Family.globalResource)
                {
                    CORE.UI.GlobalResources.AddToInventory(true, item, 0f, _units, true);
                }
                else
                {
                    // Stackable and non-stackable items take the same backpack-or-mailbox route
                    // here.
                    if (item.AID_ITEM_DATA.CanStatck == false)
                    {
                        if (CORE.UI.PlayerBackpack.itsFreeSpace(item, _units) == false)
                        {
                            CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.BackPack);
                            if (CORE.UI._debugUI == true)
                            {
                                Debug.Log("ADD TO POSTBOX " + item.AID_sysName);
                            }
                            CORE.UI.MailBox.AddToInventory(true, item, 0f, _units, true);
                        }
                        else
                        {
                            CORE.UI.PlayerBackpack.AddToInventory(true, item, 0f, _units, true);

                        }
                    }
                    else
                    {
                        if (CORE.UI.PlayerBackpack.itsFreeSpace(item, _units) == false)
                        {
                            CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.BackPack);
                            if (CORE.UI._debugUI == true)
                            {
                                Debug.Log("ADD TO POSTBOX " + item.AID_sysName);
                            }
                            CORE.UI.MailBox.AddToInventory(true, item, 0f, _units, true);
                        }
                        else
                        {
                            CORE.UI.PlayerBackpack.AddToInventory(true, item, 0f, _units, true);
                        }
                    }
                }
                // Reported per item with the unit count taken before AID_Units was zeroed. For
                // example, 30 rounds of ammo report 30.
                CORE.GAME_COLLECTIBLES_LIST.CompileGetItemCollectibles(item.AID_ITEM_DATA, _units);
            }
            // Runs once per container, after all items, using the container's own main and sub
            // material.
            CORE.GAME_COLLECTIBLES_LIST.CompileLootCollectibles(FROM_ITEM.ITEM_DATA.MAT_Main, FROM_ITEM.ITEM_DATA.MAT_Sub);
            // Clearing the list means a later CloseCorpseLoot sees Count 0 and also disables the
            // collider.
            FROM_ITEM.DATA.Clear();
            gameObject.GetComponent<Collider>().enabled = false;
        }

        /// <summary>
        /// Grants one perk point, a notification and one supply-drop collectible step. _looted
        /// makes any repeat call return early.
        /// </summary>
        public void CloseSupplyDrop()
        {
            if (_looted == true)
            {
                return;
            }
            _looted = true;
            CORE.PlayerStats.SKILLS.PerkPoints++;
            CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.AquirePerks, null, null, null, 1f, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.fromSupplyDrop, null);
            CORE.GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.LootSuplyDrops_MCPO, 1f);
        }

        /// <summary>
        /// Keeps the corpse interactable while any item remains. Only an empty corpse has its
        /// collider disabled.
        /// </summary>
        public void CloseCorpseLoot()
        {
            if (ITEM.DATA.Count > 0)
            {
                return;
            }
            gameObject.GetComponent<Collider>().enabled = false;
        }

    }
}
