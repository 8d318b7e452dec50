/*
 * A MonoBehaviour inventory that keeps a list of item stacks and handles adding, removing,
 * scrapping, dropping, picking up, equipping and repairing items, and decides which actions an
 * item allows. Adds go through AddToInventory, optionally delayed by a coroutine, into AddItem.
 * AddItem merges into an existing stack that can take all the units, or appends the item, then
 * updates player stats, ammo/armor, UI slots, the storage box mirror, notes, quests and
 * notifications. RemoveItem subtracts units and deletes emptied entries; DropItem and PickupItem
 * spawn a world prefab before calling it. Scrap and repair coroutines set the shared
 * CORE.UI._craftClickInProgress flag, and ScrapItem refuses to start while that flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace A_Game
{
	/// <summary>
	/// TYPE picks which branches run in itsFreeSpace, AddItem and RemoveItem, so one component
	/// serves backpack, storage, weapon, armor and resource lists.
	/// </summary>
	public class A_Inventory : MonoBehaviour {
	
		/// <summary>
		/// Central hub for stats, UI, ammo, quests and world objects; it must be assigned before
		/// any add or remove, because AddItem and RemoveItem dereference it on their first line.
		/// </summary>
		public A_GameCore CORE;
		public _inventoryType TYPE;
		/// <summary>
		/// Refreshed after each change while the UI is shown, except for GlobalResource
		/// inventories, which skip the refresh.
		/// </summary>
		public A_UI_Inventory _myUI;
		[Header("Runtime")]
		public bool _active;
		/// <summary>
		/// Number of distinct entries allowed before itsFreeSpace falls back to checking whether an
		/// existing stack can absorb the units.
		/// </summary>
		public int _curAvailableSlots = 8;
		public int _maxAvailableSlots = 20;
		/// <summary>
		/// Each entry is one stack; the same object reference is used for equality in RemoveItem.
		/// </summary>
		public List<A_ItemData> DATA = new List<A_ItemData>();

		/// <summary>
		/// Returns true on the first rule that passes: MailBox and BuyBack never fill, any free
		/// slot, credits (they go to player stats, not DATA), or an existing stack of the same data
		/// that is unlimited or can take all _units. Example: 8 of 8 slots used, limit 10, a stack
		/// holding 7: adding 3 gives 10 &lt;= 10, true; adding 4 gives false.
		/// </summary>
		public bool itsFreeSpace(A_ItemData _item,int _units)
		{
			if (TYPE == _inventoryType.MailBox)
			{
				return true;
			}

			if (TYPE == _inventoryType.BuyBack)
			{
				return true;
			}

			if (DATA.Count < _curAvailableSlots)
			{
				return true;
			}

			if (_item.AID_ITEM_DATA._itemFamily == _item_Family.credits)
			{
				return true;
			}

			if (_item.AID_ITEM_DATA.ItsStackLimit())
			{
				foreach (A_ItemData ID in DATA)
				{
				  if (ID.AID_ITEM_DATA == _item.AID_ITEM_DATA)
				  {
					if (ID.AID_ITEM_DATA.unlimitedStack)
					{
					  return true;
					}
					else
					{
					  if (ID.AID_Units + _units <= ID.AID_ITEM_DATA.GetStackLimit())
					  {
						return true;
					  }
					}
				  }
				}
			}
	
			return false;
		}

		/// <summary>
		/// Sums units over every stack, so split stacks of 10 and 3 give 13; each of the two tests
		/// adds on its own, and with both arguments null the result is 0.
		/// </summary>
		public int GetItemCouns(A_ItemData _item, SO_Item_Data _coreItem = null)
		{
			int cnt = 0;
			foreach (A_ItemData ID in DATA)
			{
				if (_item != null && ID.AID_ITEM_DATA == _item.AID_ITEM_DATA)
				{
					cnt += ID.AID_Units;
				}

				if (_coreItem != null && ID.AID_ITEM_DATA == _coreItem)
				{
					cnt += ID.AID_Units;
				}
			}

			return cnt;
		}

		/// <summary>
		/// Replaces the contents by adding the same references from the source list, so later
		/// changes to an entry show in both lists; always returns true.
		/// </summary>
		public bool FillInventoryData(List<A_ItemData> _DATA_FROM)
		{
			DATA.Clear();

			foreach (A_ItemData ID in _DATA_FROM)
			{
				DATA.Add(ID);
			}

			return true;
		}

		#region ITEM

		/// <summary>
		/// A positive delay defers the add to a coroutine and returns at once; zero or negative
		/// adds in the same call.
		/// </summary>
		public void AddToInventory(bool _showNotify,A_ItemData _item, float delayTime = 0, int _units = 1, bool _refilAmmo = true)
		{ // first try it interact()
			if (delayTime > 0)
			{
				StartCoroutine(_WaitAddToInventory(_showNotify, _item,delayTime,_units,_refilAmmo));
				return;
			}

			AddItem(_showNotify,_item,_units,_refilAmmo);
		}

		/// <summary>
		/// Public so callers can start it themselves; after the wait it runs the same AddItem path
		/// as the immediate case.
		/// </summary>
		public IEnumerator _WaitAddToInventory(bool _showNotify,A_ItemData _item, float delayTime = 0, int _units = 1, bool _refilAmmo = true)
		{
			if (delayTime > 0)
			{
				yield return new WaitForSeconds(delayTime);
			}

			AddItem(_showNotify,_item,_units,_refilAmmo);
		}

		/// <summary>
		/// Credits never enter DATA; they only change player stats and show a notification, so the
		/// notify flag is ignored for them.
		/// </summary>
		void AddItem(bool _showNotify,A_ItemData _item, int _units = 1, bool _refilAmmo = true)
		{
			if (CORE.UI._debugUI)
			{
				Debug.Log("AddItem " + _item.AID_sysName +" (" + _units + ") - to:" + TYPE);
			}

			if (_item.AID_ITEM_DATA._itemFamily == _item_Family.credits)
			{
				//added to player stats
				CORE.PlayerStats.UpdateCredits(_units);
				CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Credits,_item.AID_ITEM_DATA,_item,null,_units,true);
				CORE.PLAYER_INTERACT.PlayAudio(_item.AID_ITEM_DATA._soundFamily);
			}
			else
			{
                // if itsEmpty reset its capacity
                if ((_item.AID_ITEM_DATA._itemFamily == _item_Family.fluidContainer) && (_item.AID_liquidType == _liquidType.None))
                {
                    _item.AID_CurCapacity = 0;
                }

                // Searches for the first stack of the same data that is unlimited or can absorb
                // every unit; no partial fill. Example: limit 10, stacks of 9 and 4, adding 3:
                // 9+3=12 is rejected, and the 4 stack becomes 7.
                bool NewItemAdded = false;
				A_ItemData NEW_ITEM_TO_REWORK = null;

				if (_item.AID_ITEM_DATA.ItsStackLimit())
				{
					foreach (A_ItemData ID in DATA)
					{
					  if (ID.AID_ITEM_DATA == _item.AID_ITEM_DATA)
					  {
						if (ID.AID_ITEM_DATA.unlimitedStack)
						{
						  NEW_ITEM_TO_REWORK = ID;
						  NewItemAdded = true;
						  break;
						}
						else
						{
						  if (ID.AID_Units + _units <= ID.AID_ITEM_DATA.GetStackLimit())
						  {
							NEW_ITEM_TO_REWORK = ID;
							NewItemAdded = true;
							break;
						  }
						}
					  }
					}
				}

				if (NewItemAdded)
				{
					NEW_ITEM_TO_REWORK.AID_Units += _units;	
					NEW_ITEM_TO_REWORK.UpdateSysName();
				}
				else
				{
					// No stack fits, so the passed object itself becomes a new entry; its existing
					// units are increased, and a limited stack is clamped, e.g. 0 units plus 15
					// with StackLimit 10 gives 10.
					_item.AID_Units += _units;

					if (!_item.AID_ITEM_DATA.unlimitedStack)
					{
						_item.AID_Units = Mathf.Min(_item.AID_Units, _item.AID_ITEM_DATA.StackLimit);
					}

					// Back-reference that records which inventory now owns this entry.
					_item.AID_ImIn = this;
					_item.UpdateSysName();
					DATA.Add(_item);
				}

				if (TYPE == _inventoryType.BackPack)
				{
 					if (_item.AID_ITEM_DATA._itemFamily == _item_Family.Compass)
					{
						CORE.PlayerStats.CheckForCompass();
					}
				}

				// allways refil if item its ammo, but only if we whant!
				if (TYPE == _inventoryType.WeaponsList)
				{
					if (_refilAmmo)
					{
						if (_item.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
						{
							// Uses the added _units, not the stack total, so only the newly gained
							// ammo reaches the ammo system.
							CORE.AMMO.AddAmmo(_item.AID_ITEM_DATA.MAT_Bonus._vpItemType as vp_ItemType,_units);
						}
					}
				}

			  	// allways refil if item its armor 
				if (TYPE == _inventoryType.ArmorsList)
				{
					if (_item.AID_ITEM_DATA._itemFamily == _item_Family.armor)
			  		{
						CORE.AMMO.AddArmor(_item);
			  		}
				}

				if (CORE.UI._uiShowed)
				{
					if (TYPE != _inventoryType.GlobalResource)
					{
						_myUI.FillInventorySlots(0);
					}
				}

				// Rebuilds the active storage box object's own list from DATA, so the world object
				// holds the same entries as this inventory.
				if (TYPE == _inventoryType.StorageBox)
				{
					CORE.UI.ActiveStorageBoxInteractGO.ITEM.DATA.Clear();
					foreach (A_ItemData ID in DATA)
					{
					  CORE.UI.ActiveStorageBoxInteractGO.ITEM.DATA.Add(ID);
					}
				}
				
				CORE.UI.UI_NOTES._rebuild = true;
				// Runs after the list has changed, so the quest check sees the new contents.
				CORE.QUESTS.CheckPosibleQuestProgresHaveItem(); // check if its in quest list for progress updates

				if (_showNotify)
				{
					CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Item, _item.AID_ITEM_DATA, _item, null, _units, true);
				}

				RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.TUTORIAL.TryShowTutorialGetItem(_item.AID_ITEM_DATA); // try to open if its not allready opened!
			}
		}

		/// <summary>
		/// _units 0 means the whole stack. The entry is found by reference; if none matches,
		/// nothing is subtracted, but the UI refresh, storage mirror, quest check and notification
		/// still run.
		/// </summary>
		public void RemoveItem(bool _showNotify,A_ItemData _item, int _slot, int _units = 0,bool _removeGlobalResourceFromStorage = false)
		{// after destroy


			if (CORE.UI._debugUI)
			{
				Debug.Log("RemoveItem " + _item.AID_sysName + " (" + _units +") -from:" + TYPE);

			}

			foreach (A_ItemData ID in DATA)
			{
				if (ID == _item)
				{

					// _units is reassigned here, so the ammo removal and the notification below
					// report the real amount, e.g. a 5-unit stack removes and notifies 5.
					if (_units == 0)
					{
						_units = _item.AID_Units;
					}

					if (_units != 0)
					{
						ID.AID_Units -= _units;
					}

					if (TYPE == _inventoryType.BackPack)
					{
						if (_item.AID_ITEM_DATA._itemFamily == _item_Family.Compass)
						{
							CORE.PlayerStats.CheckForCompass();
						}
					}

					if (TYPE == _inventoryType.WeaponsList)
					{
						if (_item.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
						{
							CORE.AMMO.RemoveAmmo(_item.AID_ITEM_DATA.MAT_Bonus._vpItemType as vp_ItemType,_units);
						}

						if (_item.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
						{
							// Removing a weapon from the weapons list also unequips it from its
							// slot.
							CORE.AMMO.UnEquipWeapon(_item.AID_weaponSlotData, _item,true,false);
						}
					}

					if (TYPE == _inventoryType.ArmorsList)
					{
						if (_item.AID_ITEM_DATA._itemFamily == _item_Family.armor)
			  			{
							CORE.AMMO.RemoveArmor(_item);
			  			}
					}
	
					// Unlimited stacks stay in the list at zero units unless the caller asks to
					// clear global resources; each branch breaks right away because the list may
					// have just been modified, and continuing a foreach after that would throw.
					if (ID.AID_ITEM_DATA.unlimitedStack)
					{
						if (_removeGlobalResourceFromStorage)
						{
							if (ID.AID_ITEM_DATA._itemFamily == _item_Family.globalResource)
							{
								if (ID.AID_Units <= 0)
								{
									DATA.Remove(ID);
								}
							}
						}
						break;
					}
					else
					{
						if (ID.AID_Units <= 0)
						{
							DATA.Remove(ID);
						}
						break;
					}

				}
			}

			if (CORE.UI._uiShowed)
			{
				if (TYPE != _inventoryType.GlobalResource)
				{
					// Passes the slot index so the UI can refresh from the affected position.
					_myUI.FillInventorySlots(_slot,true);
				}
			}

			if (TYPE == _inventoryType.StorageBox)
			{
				CORE.UI.ActiveStorageBoxInteractGO.ITEM.DATA.Clear();
				foreach (A_ItemData ID in DATA)
				{
				  CORE.UI.ActiveStorageBoxInteractGO.ITEM.DATA.Add(ID);
				}
			}

			CORE.UI.UI_NOTES._rebuild = true;
			CORE.QUESTS.CheckPosibleQuestProgresHaveItem(); // check if its in quest list for progress updates

			if (_showNotify)
			{
				CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Item, _item.AID_ITEM_DATA, _item, null, _units, false);
			}
		}

		/// <summary>
		/// Guards run in order: a scrap or repair already running, a quest state blocking scrap
		/// (with a warning), then only the secondary3 key continues. The flag is set before the
		/// coroutine starts so a repeated click returns at the first guard.
		/// </summary>
		public void ScrapItem(A_UI_ItemSlot _from, _input_key _key,A_ItemData _item, int _slot, int _units = 0)
		{
			if (CORE.UI._craftClickInProgress)
			{
				return;
			}

			if (CORE.UI._debugUI)
			{
				Debug.Log(" CALL ScrapItem(" + _units + ") -from:" + TYPE);
			}

			if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.BlockScrap))
			{
				CORE.UI.Warning_ActionNotAllowed();
				return;
			}

			if (_key != _input_key.secondary3)
			{
				return;
			} 
		
			CORE.UI._craftClickInProgress = true;
			StartCoroutine(ScrapProgress(_from, _item,_slot,_units));
		}

		/// <summary>
		/// The loop sets UNITS from the stack size when 0 was passed, and each scrap entry yields
		/// its units times UNITS into GlobalResources. Example: entry 2 units, stack of 3 -&gt; 6
		/// added. With no scrap entries UNITS stays 0, which RemoveItem still treats as the whole
		/// stack.
		/// </summary>
		IEnumerator ScrapProgress(A_UI_ItemSlot _from,A_ItemData _item, int _slot, int _units = 0)
		{
			CORE.UI.Craft.UI_CraftProgress.fillAmount = 0;
			CORE.UI.Craft.UI_CraftProgressGO.SetActive(true);
			CORE.UI.Craft.PlayCraftAudio(_item.AID_ITEM_DATA._soundFamily);

			yield return RenroRix_tool_vars.WAIT_0_2_SEC;

			if (CORE.UI._debugUI)
			{
				Debug.Log("ScrapItem(" + _units + ") -from:" + TYPE);
			}

			int UNITS = _units;

			if (_item.AID_ITEM_DATA._scrapData != null)
			{
				foreach (_wo_interact_required_item RES in _item.AID_ITEM_DATA._scrapData._scrapItems)
				{
					if (UNITS == 0)
					{
						UNITS = _item.AID_Units;
					}

					CORE.UI.GlobalResources.AddToInventory(true, RES._item.CreateNewItemDataFromSO(CORE), 0, RES._units * UNITS);
				}

				CORE.GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.ScrapItems);
			}
			else
			{
				Debug.Log("THIS ITEM NOT HAVE SCRAP DATA!!!");
			}

			// The item is removed even when it has no scrap data, in which case no resources are
			// given.
			RemoveItem(true, _item, _slot, UNITS);

			CORE.PlayerStats.UpdateSkill(null, CORE.GAME_SETUP.SCRAP_SkillUp_BASE._skill, CORE.GAME_SETUP.SCRAP_SkillUp_BASE._skillUp, 1);

			StartCoroutine(WaitScrapClick(_from));
		}

		/// <summary>
		/// Hides the progress bar and reselects the clicked slot, but keeps the busy flag set for
		/// another half second, so ScrapItem ignores clicks during that time.
		/// </summary>
		IEnumerator WaitScrapClick(A_UI_ItemSlot _from)
		{
			CORE.UI.Craft.UI_CraftProgressGO.SetActive(false);
			CORE.UI.Craft.UI_CraftProgress.fillAmount = 0;
			CORE.A_CORE.MASTER_AUDIO.StopSpecialCraft();

			_from._button.Select();
			_from.Select();

			yield return RenroRix_tool_vars.WAIT_0_5_SEC;

			CORE.UI._craftClickInProgress = false;
		}

		/// <summary>
		/// Spawns the item's prefab one unit in front of the player under the world object holder.
		/// With _save false the object is hidden and not registered, which PickupItem relies on.
		/// Without a prefab nothing is spawned, nothing is removed and null is returned.
		/// </summary>
		public vp_Interactable DropItem(A_ItemData _item, int _slot, int _units = 0, bool _save = true)
		{
			if (CORE.UI._debugUI)
			{
				Debug.Log("Drop Item()");

			}

			vp_Interactable _resultInteract = null;
		
			if (_item.AID_ITEM_DATA.Prefab != null)
			{
				GameObject NEW = (GameObject)vp_Utility.Instantiate(_item.AID_ITEM_DATA.Prefab,
					CORE.PLAYER.transform.position + CORE.PLAYER.transform.forward * 1.0f
					, CORE.PLAYER.transform.rotation);

				NEW.transform.SetParent(CORE.WorldObjectHandler,true);

				_resultInteract = NEW.GetComponent<vp_Interactable>();

				if (_resultInteract == null)
				{
					_resultInteract = NEW.GetComponentInParent<vp_Interactable>();
				}

				_resultInteract._createDynamicData = false;

				if (!_save)
				{// only hide it
					NEW.GetComponent<MeshRenderer>().enabled = false;
				}

				if (_save)
				{
					CORE.ENV.CreateNewWorldDropedPropsWO(0,_resultInteract,true,false);
				}

				// Runs before RemoveItem because it reads the stack's units when _units is 0, and
				// RemoveItem would already have set them to 0.
				FinalCopyData(_item,_units,_resultInteract);
			}

			if (_resultInteract != null)
			{
				// _save doubles as the notification flag, so hidden pickup drops show no removal
				// notice.
				RemoveItem(_save,_item, _slot, _units);
				return _resultInteract;
			}
			else
			{
				return null;
			}
		}

		void FinalCopyData(A_ItemData _item, int _units, vp_Interactable _resultInteract)
		{
			_resultInteract.ITEM.Units=_units == 0 ? _item.AID_Units : _units; // 0 drops the whole stack (as RemoveItem takes it)
			_resultInteract.ITEM.Durability=_item.AID_Durability;
			_resultInteract.ITEM.CurCapacity=_item.AID_CurCapacity;
			_resultInteract.ITEM.MaxCapacity=_item.AID_MaxCapacity;
			_resultInteract.ITEM._liquid=_item.AID_liquidType;
			_resultInteract.ITEM.SwapLiquidPrefab();
		}

		/// <summary>
		/// Stops any active grab first, then takes the item out through a hidden drop, so drop's
		/// tests also gate pickup; the final pickup starts only when HideMasterUI() returns true
		/// and a drop happened.
		/// </summary>
		public void PickupItem(A_ItemData _item, int _slot, int _units = 0)
		{ // its require secondary2

			if (CORE.UI._debugUI)
			{
				Debug.Log("PickupItem()");

			}

			// CALL INTERACT STOP
			if (CORE.PLAYER_INTERACT._intHandle != null)
			{
				CORE.PLAYER_INTERACT._intHandle.GetComponent<A_InteractGrab>().StopPickUp(true);
			}

			vp_Interactable _resultInteract = DropItem(_item, _slot, _units, false); // drop is abstract trim to backpack, so every test is on drop!
			if (CORE.PlayerController._input.HideMasterUI() && _resultInteract != null)
			{ //RESULT INERACT IT IS JUST TEMP PICKUPABLE TO IT WILL PICNUP WITH INTERACT CALL - ON PICK CALL TYPE
				StartCoroutine(FinalPickUp(_resultInteract));
			}
		}

		/// <summary>
		/// The input flag stays set for the half-second wait; afterwards the object is removed from
		/// the world prop list, shown, and run through a normal instant interaction so the player
		/// picks it up like any world item.
		/// </summary>
		IEnumerator FinalPickUp(vp_Interactable _interact)
		{
			CORE.PlayerController._input._waitingForFinalPickUpFromInventory = true;

			yield return RenroRix_tool_vars.WAIT_0_5_SEC;

			_interact.CORE = CORE;
			CORE.ENV.DeleteWorldDropedPropsWO(_interact);
			_interact.gameObject.GetComponent<MeshRenderer>().enabled = true;
			_interact._instantInteract = true;
			_interact.TryInteract(CORE.PlayerController.vpPlayer);
 			CORE.PLAYER_INTERACT.ShowUI(_interact);

			CORE.PlayerController._input._waitingForFinalPickUpFromInventory = false;
			yield return true;
		}

		#endregion

		#region WEAPONS / ARMOR
		public void EquipWeapon(A_ItemData _item,int _slot)
		{ // its require secondary1

			if (CORE.UI._debugUI)
			{
				Debug.Log("EquipWeapon()");

			}

			CORE.AMMO.EquipWeapon(_item);
		}

		public void UnEquipWeapon(A_ItemData _item)
		{ // its require secondary1

			if (CORE.UI._debugUI)
			{
				Debug.Log("UnEquipWeapon()");

			}

			CORE.AMMO.UnEquipWeapon(_item.AID_weaponSlotData, _item,true,true);
		}

		/// <summary>
		/// Builds a temporary ammo item only to ask the backpack whether the weapon's current ammo
		/// count fits; otherwise warns about backpack space.
		/// </summary>
		public void GetAmmoFromWeapon(A_ItemData _item,int _slot)
		{ // its require secondary2

			if (CORE.UI._debugUI)
			{

				Debug.Log("GetAmmoFromWeapon()");
			}

			if (CORE.UI.PlayerBackpack.itsFreeSpace(_item.AID_ITEM_DATA.MAT_Bonus.Ammo.CreateNewItemDataFromSO(CORE),_item.AID_weaponSlotData._ammo))
			{
				CORE.AMMO.GetAmmoFromWeapon(_item,true);
			}
			else
			{
				CORE.UI.Warning_ThereIsNoSpaceInInventory(_inventoryType.BackPack);
			}
		}

		/// <summary>
		/// Allows one equipped item per sub-family: every entry of the same sub-family, including
		/// this one, is cleared, then this item is set.
		/// </summary>
		public void EquipArmor(A_ItemData _item)
		{ // its require secondary1

			if (CORE.UI._debugUI)
			{
				Debug.Log("EquipArmor()");

			}

			// disable all
			foreach (A_ItemData ID in DATA)
			{
				if (ID.AID_ITEM_DATA._itemSubFamily == _item.AID_ITEM_DATA._itemSubFamily)
				{
					ID.AID_Equiped = false;
				}
			}

			// enable curent
			_item.AID_Equiped = true;

			if (CORE.UI._uiShowed)
			{
				_myUI.FillInventorySlots(0, false);
			}
		}

		public void UnEquipArmor(A_ItemData _item)
		{ // its require secondary1

			if (CORE.UI._debugUI)
			{
				Debug.Log("UnEquipArmor()");

			}

			_item.AID_Equiped=false;

			if (CORE.UI._uiShowed)
			{
				_myUI.FillInventorySlots(0, false);
			}
		}

		/// <summary>
		/// Only the first required item counts. The cost comes from current durability and that
		/// item's unit count, is checked against GlobalResources, then removed; the repair
		/// coroutine starts only if the removal reports success.
		/// </summary>
		public void RepairWeaponArmor(A_ItemData _item, A_UI_ItemSlot _slot, _inventory_object_action ACTION)
		{

			if (CORE.UI._debugUI)
			{
				Debug.Log("RepairWeaponArmor()");
			}

			int units = RenroRix_tool_vars.GetCore().GAME_SETUP.CalculateWeaponArmorRepaiResources(_item.AID_Durability,ACTION._requiredItems[0]._units);
			if (RenroRix_tool_vars.GetCore().GAME_SETUP.CountItems(ACTION._requiredItems[0]._item,RenroRix_tool_vars.GetCore().UI.GlobalResources) < units)
			{
				CORE.UI.Warning_NotHaveRequiredItems();
				return;
			}
			
			if (RenroRix_tool_vars.GetCore().GAME_SETUP.RemoveItemsUnits(ACTION._requiredItems[0]._item,RenroRix_tool_vars.GetCore().UI.GlobalResources,units))
			{
				StartCoroutine(WorkingProgress(_item,_slot));
			}
		}

		/// <summary>
		/// After a 0.75 s wait, durability is restored to 100 on the item and, when present, on its
		/// weapon slot data, and the slot's durability display is updated.
		/// </summary>
		IEnumerator WorkingProgress(A_ItemData _item, A_UI_ItemSlot _from)
		{
			RenroRix_tool_vars.GetCore().UI._craftClickInProgress = true;

			RenroRix_tool_vars.GetCore().UI.Craft.UI_CraftProgress.fillAmount = 0;
			RenroRix_tool_vars.GetCore().UI.Craft.UI_CraftProgressGO.SetActive(true);

			RenroRix_tool_vars.GetCore().UI.Craft.PlayCraftAudio(_from.ITEM.AID_ITEM_DATA._soundFamily);

			yield return RenroRix_tool_vars.WAIT_0_75_SEC;

			_item.AID_Durability = 100;
			if (_item.AID_weaponSlotData != null) _item.AID_weaponSlotData._durability = 100;
			
			RenroRix_tool_vars.GetCore().UI._craftClickInProgress = false;
			RenroRix_tool_vars.GetCore().UI.Craft.UI_CraftProgressGO.SetActive(false);
			RenroRix_tool_vars.GetCore().UI.Craft.UI_CraftProgress.fillAmount = 0;

			_from.UpdateDurability();
		}
		#endregion

		public bool TakeAll()
		{
			// from the last slot: taking an item refills the slots, moving the later items forward
			for (int i = _myUI._slots.Count - 1; i >= 0; i--)
			{
				A_UI_ItemSlot SLOT = _myUI._slots[i];
				if (SLOT.ITEM != null)
				{
					// Each slot is clicked with secondary, the same input a player would use to
					// take one item.
					_myUI.FinalClick(SLOT,_input_key.secondary,true,false);
				}
			}

			return true;
		}

		/// <summary>
		/// Returns false on the first matching rule, otherwise true; Acquire is checked last, so
		/// earlier rules win. Sleep is allowed only in a vehicle, and then not for items with
		/// consumed durability at 0 or below. Example: an active weapon with durability 0 rejects
		/// both Equip and UnEquip.
		/// </summary>
		public bool CanCompileInventoryAction(_inventory_object_action ACTION,A_ItemData ITEM)
		{
			if (CORE.PlayerStats.inVehicle)
			{
				if (ACTION._sysName == _inv_actionSystemName.Drop)
				{
					return false;
				}

				if (ACTION._sysName == _inv_actionSystemName.Pickup)
				{
					return false;
				}

				if (ACTION._sysName == _inv_actionSystemName.Equip)
				{
					return false;
				}

				if (ACTION._sysName == _inv_actionSystemName.PikcUpAmmunition)
				{
					return false;
				}

                if (ACTION._sysName == _inv_actionSystemName.Sleep)
                {
                    if ((ITEM.AID_ITEM_DATA.consumeDurability) && (ITEM.AID_Durability <= 0))
                    {
                        return false;
                    }
                }
            }

			if (!CORE.PlayerStats.inVehicle)
			{
				if (ACTION._sysName == _inv_actionSystemName.Sleep)
				{
					return false;
				}
			}

			if (CORE.PlayerStats.inRaft)
			{
				if (ACTION._sysName == _inv_actionSystemName.Drop)
				{
					return false;
				}
				
				if (ACTION._sysName == _inv_actionSystemName.Pickup)
				{
					return false;
				}
			}

			if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
			{
				if (ITEM.AID_Durability <= 0)
				{
					if (ACTION._sysName == _inv_actionSystemName.Equip)
					{
						return false;
					}
					if (ACTION._sysName == _inv_actionSystemName.UnEquip)
					{
						return false;
					}
				}
				// For weapons, AID_weaponSlotData is read without a null check, so it must be set
				// on every weapon item reaching here.
				if (!ITEM.AID_weaponSlotData._active)
				{
					if (ACTION._sysName == _inv_actionSystemName.UnEquip)
					{
						return false;
					}
				}
				if (ITEM.AID_weaponSlotData._active)
				{
					if (ACTION._sysName == _inv_actionSystemName.Equip)
					{
						return false;
					}

					if (ACTION._sysName == _inv_actionSystemName.FillWith)
					{
						return false;
					}

					if (ACTION._sysName == _inv_actionSystemName.PikcUpAmmunition)
					{
						return false;
					}
				}

				if (ITEM.AID_weaponSlotData._ammo <= 0)
				{
					if (ACTION._sysName == _inv_actionSystemName.PikcUpAmmunition)
					{
						return false;
					}
				}

				if (ITEM.AID_Durability >= 100)
				{
					if (ACTION._sysName == _inv_actionSystemName.Repair)
					{
						return false;
					}
				}
			}

			if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.armor)
			{
				if (ITEM.AID_Durability <= 0)
				{
					if (ACTION._sysName == _inv_actionSystemName.Equip)
					{
						return false;
					}
					if (ACTION._sysName == _inv_actionSystemName.UnEquip)
					{
						return false;
					}
				}
				if (ITEM.AID_Equiped)
				{
					if (ACTION._sysName == _inv_actionSystemName.Equip)
					{
						return false;
					}

					if (ACTION._sysName == _inv_actionSystemName.FillWith)
					{
						return false;
					}

				}
				if (!ITEM.AID_Equiped)
				{
					if (ACTION._sysName == _inv_actionSystemName.UnEquip)
					{
						return false;
					}
				}
			}

			if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.Bed)
			{
				if (ITEM.AID_Durability <= 0)
				{
					if (ACTION._sysName == _inv_actionSystemName.Drop)
					{
						return false;
					}
				}
			}

			if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.fluidContainer)
			{
				// An empty container cannot be drunk from or emptied; one holding any amount
				// cannot be filled, and gas is never drinkable.
				if (ITEM.AID_CurCapacity <= 0)
				{
					if (ACTION._sysName == _inv_actionSystemName.Drink)
					{
						return false;
					}

					if (ACTION._sysName == _inv_actionSystemName.Empty)
					{
						return false;
					}
				}
				else
				{
					if (ACTION._sysName == _inv_actionSystemName.FillWith)
					{
						return false;
					}
                    if ((ITEM.AID_liquidType == _liquidType.Gas) && (ACTION._sysName == _inv_actionSystemName.Drink))
                    {
						return false;
					}
				}
			}

			if (ACTION._sysName == _inv_actionSystemName.Acquire)
			{
				return RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.CanAquireThisPerk(ITEM);
			}

            return true;
		}
	}

	/// <summary>
	/// Serializable holder that groups one weapon slot's weapon, shooter, melee and data components
	/// with the runtime list entry; the two Dev fields hold cached values.
	/// </summary>
	[System.Serializable]
	public class A_WeaponSlots
	{
		public string _name = "empty";
		public int _slotID;
		public vp_FPWeapon  _weapon;
		public vp_WeaponShooter _weaponShoterData ;
		public vp_FPWeaponMeleeAttack _weaponMelleData;
		public A_WeaponData _weaponData;
		public vp_ItemType _type;
		
		[Header("Dynamic")]
		public A_ActualWeaponsList _WeaponListData;

		// debug
		[Header("Dev")]
		public int _dev_ammoCacheBeforeForUIrefresh;
		public int _dev_cacheSlotIDForName;
	}

	/// <summary>
	/// Serializable per-weapon runtime state: active flag, ammo, durability, item data and a list
	/// of extra saved values; the name defaults to "empty".
	/// </summary>
	[System.Serializable]
	public class A_ActualWeaponsList
	{
		public string _name = "empty";
		[Header("Dynamic")]
		public bool _active;
		public string _CORE_ID;
		public int _ammo;
		public float _durability;
		public SO_Item_Data _data;
		public List<A_ItemSavedNextValues> _NextData = new List<A_ItemSavedNextValues>();
	}
}
