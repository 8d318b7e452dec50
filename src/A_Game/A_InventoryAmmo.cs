/*
 * Keeps the player's weapon slots, loaded and carried ammunition, and equipped armor in step
 * between the vp inventory and the game's own item lists. Awake builds one A_WeaponSlots per
 * vp_FPWeapon found under the player camera. EquipWeapon, UnEquipWeapon and AddWeapon link
 * A_ActualWeaponsList entries to those slots and give or take the matching vp items. Each Update
 * copies ammo counts into the UI item stacks, drains durability of equipped armor and the active
 * weapon, refreshes the ammo HUD and publishes the oxygen, stamina, warmth and resist values. Most
 * mutating methods raise _pause while they work, which makes Update skip its refresh.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
	public class A_InventoryAmmo : MonoBehaviour
	{
		[Header("Setup")]
		public A_GameCore CORE;
		/// <summary>
		/// Ammo item assets; Update reads each one's MAT_Bonus._vpItemType to count how many units
		/// of that ammo the vp inventory holds.
		/// </summary>
		public SO_Item_Data _ammoHandgun;
		public SO_Item_Data _ammoRifle;
		public SO_Item_Data _ammoShotgun;
		public SO_Item_Data _ammoAssaultRifle;
		public SO_Item_Data _ammoArrow;

		[Header("Runtime Special")]
		public bool _oxygenBonus;
		public bool _oxygenFree;
		public bool _staminaBonus;
		public bool _warmBonus;
		public float _weaponChladResistBonus;
		/// <summary>
		/// Running sum built during Update and copied to the public field only at the end, so
		/// readers never see a half-summed value.
		/// </summary>
		float _weaponChladResistBonusCache;
		public float _weaponHorkoResistBonus;
		float _weaponHorkoResistBonusCache;

		[Header("Runtime Ammo")]
		public bool _pause;
		public int _ammoHandgunUnits;
		public int _ammoRifleUnits;
		public int _ammoShotgunUnits;
		public int _ammoAssaultRifleUnits;
		public int _ammoArrowUnits;

		[Header("Runtime Weapons")]
		public A_WeaponSlots _curActiveWeapon;
		/// <summary>
		/// Mirrors vpPlayer.CurrentWeaponIndex each frame; 0 means no weapon in hand, other values
		/// match a slot's _slotID.
		/// </summary>
		public int actualSlotActive;
		public int m_LastWeaponEquipped;
		/// <summary>
		/// One entry per weapon object under the camera, built once in Awake; entries are linked to
		/// owned weapons through _WeaponListData.
		/// </summary>
		public List<A_WeaponSlots> WeaponSlots = new List<A_WeaponSlots>();
		/// <summary>
		/// Every owned weapon instance, equipped or not; AddWeapon and AddWeaponToListFromSave
		/// append, UnEquipWeapon with _remove drops.
		/// </summary>
		public List<A_ActualWeaponsList> WeaponList = new List<A_ActualWeaponsList>();
		/// <summary>
		/// Rebuilt every Update from the ammo entries of CORE.UI.WeaponList.DATA.
		/// </summary>
		public List<A_ItemData> AmmoList = new List<A_ItemData>();
		public List<A_ItemData> EquipmentList = new List<A_ItemData>();

		void Awake()
		{
			// Slot IDs start at 1 because Update treats a current weapon index of 0 as empty
			// hands.
			int _id = 1;

			// GetComponentsInChildren walks the hierarchy depth first and includes the camera
			// itself, so IDs follow that order and must line up with the vp player's weapon
			// indices.
			foreach (Transform Stuffs in CORE.PLAYER_CAMERA.GetComponentsInChildren<Transform>())
			{
				if (Stuffs.GetComponent<vp_FPWeapon>())
				{
					vp_FPWeapon _weap = Stuffs.GetComponent<vp_FPWeapon>();
					vp_WeaponShooter _shoter = default;
					vp_FPWeaponMeleeAttack _melle = null;

					if (_weap != null)
					{
						// The first-person shooter component is preferred; the plain
						// vp_WeaponShooter is taken only when that is missing, and the melee
						// component may stay null.
						_shoter = _weap.gameObject.GetComponent<vp_FPWeaponShooter>();

						if (_shoter == null)
							_shoter = _weap.gameObject.GetComponent<vp_WeaponShooter>();

						_melle = _weap.gameObject.GetComponent<vp_FPWeaponMeleeAttack>();
					}

					A_WeaponSlots d = new A_WeaponSlots();
					d._slotID = _id;
					d._weapon = _weap;
					d._weaponShoterData = _shoter;
					d._weaponMelleData = _melle;
					// The slot's vp type is what EquipWeapon and the ExistThisWeaponType checks
					// match owned weapons against.
					d._type = _weap.GetComponent<vp_ItemIdentifier>().Type;
					d._weaponData = _weap.GetComponentInChildren<A_WeaponData>();
					WeaponSlots.Add(d);

					_id++;
				}
			}
		}

		void Start()
		{
			// A second BugFix pass follows after the WAIT_5_SEC delay, linking any A_WeaponData
			// child that exists by then but did not at Start.
			BugFix();
			StartCoroutine(BugFixWaitWhile());
		}

		void Update()
		{
			if (_pause)
				return;

			// The vp inventory is the source for carried ammo; the counts below are spread over
			// the UI stacks.
			_ammoHandgunUnits = CORE.PlayerController.vpInventory.GetItemCount(_ammoHandgun.MAT_Bonus._vpItemType as vp_ItemType);
			_ammoRifleUnits = CORE.PlayerController.vpInventory.GetItemCount(_ammoRifle.MAT_Bonus._vpItemType as vp_ItemType);
			_ammoShotgunUnits = CORE.PlayerController.vpInventory.GetItemCount(_ammoShotgun.MAT_Bonus._vpItemType as vp_ItemType);
			_ammoAssaultRifleUnits = CORE.PlayerController.vpInventory.GetItemCount(_ammoAssaultRifle.MAT_Bonus._vpItemType as vp_ItemType);
			_ammoArrowUnits = CORE.PlayerController.vpInventory.GetItemCount(_ammoArrow.MAT_Bonus._vpItemType as vp_ItemType);

			// Working copies that shrink as each stack takes its share, leaving the public counts
			// untouched.
			int _tempHandgunUnit = _ammoHandgunUnits;
			int _tempRifleUnit = _ammoRifleUnits;
			int _tempShotgunUnit = _ammoShotgunUnits;
			int _tempAssaultRifleUnit = _ammoAssaultRifleUnits;
			int _tempArrowUnit = _ammoArrowUnits;

			bool oxyFree = false;
			bool oxyBonus = false;
			bool stamBonus = false;
			bool warmBonus = false;

			bool tempB = false;

			AmmoList.Clear();

			for (int i = 0; i < CORE.UI.WeaponList.DATA.Count; i++)
			{
				if (_pause)
					break;

				tempB = false;

				// Only ammo-family entries are balanced and collected; other items in the list are
				// passed over.
				if (CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA._itemFamily == _item_Family.ammo)
				{

					// Each stack takes up to its StackLimit from what is left, e.g. 45 handgun
					// rounds with a limit of 20 give stacks of 20, 20 and 5, and a fourth stack
					// gets 0 and is removed.
					if (CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA == _ammoHandgun)
					{
						int _act = Mathf.Min(_tempHandgunUnit, CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA.StackLimit);
						_tempHandgunUnit -= _act;
						CORE.UI.WeaponList.DATA[i].AID_Units = _act;

						if (CORE.UI.WeaponList.DATA[i].AID_Units <= 0)
						{
							// Removing shifts the later entries down, so the pass ends here and
							// the remaining stacks are balanced on the next frame.
							CORE.UI.WeaponList.DATA.Remove(CORE.UI.WeaponList.DATA[i]);

							if (CORE.UI._uiShowed)
								CORE.UI.WeaponList._myUI.FillInventorySlots();

							break;
						}
					}

					if (CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA == _ammoRifle)
					{
						int _act = Mathf.Min(_tempRifleUnit, CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA.StackLimit);
						_tempRifleUnit -= _act;
						CORE.UI.WeaponList.DATA[i].AID_Units = _act;

						if (CORE.UI.WeaponList.DATA[i].AID_Units <= 0)
						{
							CORE.UI.WeaponList.DATA.Remove(CORE.UI.WeaponList.DATA[i]);

							if (CORE.UI._uiShowed)
								CORE.UI.WeaponList._myUI.FillInventorySlots();

							break;
						}
					}

					if (CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA == _ammoShotgun)
					{
						int _act = Mathf.Min(_tempShotgunUnit, CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA.StackLimit);
						_tempShotgunUnit -= _act;
						CORE.UI.WeaponList.DATA[i].AID_Units = _act;

						if (CORE.UI.WeaponList.DATA[i].AID_Units <= 0)
						{
							CORE.UI.WeaponList.DATA.Remove(CORE.UI.WeaponList.DATA[i]);

							if (CORE.UI._uiShowed)
								CORE.UI.WeaponList._myUI.FillInventorySlots();

							break;
						}
					}

					if (CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA == _ammoAssaultRifle)
					{
						int _act = Mathf.Min(_tempAssaultRifleUnit, CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA.StackLimit);
						_tempAssaultRifleUnit -= _act;
						CORE.UI.WeaponList.DATA[i].AID_Units = _act;

						if (CORE.UI.WeaponList.DATA[i].AID_Units <= 0)
						{
							CORE.UI.WeaponList.DATA.Remove(CORE.UI.WeaponList.DATA[i]);

							if (CORE.UI._uiShowed)
								CORE.UI.WeaponList._myUI.FillInventorySlots();

							break;
						}
					}

					if (CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA == _ammoArrow)
					{
						int _act = Mathf.Min(_tempArrowUnit, CORE.UI.WeaponList.DATA[i].AID_ITEM_DATA.StackLimit);
						_tempArrowUnit -= _act;
						CORE.UI.WeaponList.DATA[i].AID_Units = _act;

						if (CORE.UI.WeaponList.DATA[i].AID_Units <= 0)
						{
							CORE.UI.WeaponList.DATA.Remove(CORE.UI.WeaponList.DATA[i]);

							if (CORE.UI._uiShowed)
								CORE.UI.WeaponList._myUI.FillInventorySlots();

							break;
						}
					}

					// Stacks removed above never reach this line, so AmmoList holds only live ammo
					// entries.
					AmmoList.Add(CORE.UI.WeaponList.DATA[i]);
				}
			}

			for (int i = 0; i < CORE.UI.ArmorList.DATA.Count; i++)
			{
				if (_pause)
					break;

				tempB = false;
				// Only armor entries marked AID_Equiped give bonuses or wear down.
				if (CORE.UI.ArmorList.DATA[i].AID_ITEM_DATA._itemFamily == _item_Family.armor && CORE.UI.ArmorList.DATA[i].AID_Equiped)
				{
					// tempB marks armor that is doing work this frame; only then does its
					// durability drain.
					if (CORE.UI.ArmorList.DATA[i].AID_ITEM_DATA._itemSpecialFamily == _item_subFamily.underWaterOxygenFree)
					{
						if (CORE.PlayerStats._underWater)
						{
							oxyFree = true;
							tempB = true;
						}
					}
					else if (CORE.UI.ArmorList.DATA[i].AID_ITEM_DATA._itemSpecialFamily == _item_subFamily.underWaterOxygenBonus)
					{
						if (CORE.PlayerStats._underWater)
						{
							oxyBonus = true;
							tempB = true;
						}
					}
					else if (CORE.UI.ArmorList.DATA[i].AID_ITEM_DATA._itemSpecialFamily == _item_subFamily.staminaBonus)
					{
						if (CORE.PlayerStats._underWater)
						{
							stamBonus = true;
							tempB = true;
						}
					}
					else if (CORE.WEATHER.TEPLOTA <= -10)
					{
						if (CORE.PlayerStats.TEPLOTA_CurResist != 0)
							tempB = true;
					}

					if (tempB)
						CORE.UI.ArmorList.DATA[i].AID_Durability -= CORE.UI.ArmorList.DATA[i].AID_ITEM_DATA.MAT_Bonus.DurabilityCoef * Time.deltaTime;

					// Worn-out armor is unequipped, pinned at 0 and reported, and the loop stops
					// so the changed list is not walked further this frame.
					if (CORE.UI.ArmorList.DATA[i].AID_Durability <= 0f)
					{
						CORE.UI.WeaponList.UnEquipArmor(CORE.UI.ArmorList.DATA[i]);

						CORE.UI.ArmorList.DATA[i].AID_Durability = 0f;
						CORE.UI.Warning_ArmorIsTotalyDamaged();
						break;
					}
				}
			}

			// Published only after the loop, so armor that stopped qualifying loses its bonus on
			// the next frame.
			_oxygenFree = oxyFree;
			_oxygenBonus = oxyBonus;
			_staminaBonus = stamBonus;

			actualSlotActive = CORE.PlayerController.vpPlayer.CurrentWeaponIndex.Get();

			// With no weapon in hand the ammo HUD is hidden and no slot counts as active.
			if (actualSlotActive == 0)
			{
				RenroRix_tool_vars.ActiveObject(CORE.UI.UI_AmmoBase, false);
				_curActiveWeapon = null;
			}

			_weaponChladResistBonusCache = 0;
			_weaponHorkoResistBonusCache = 0;

			foreach (A_WeaponSlots _slot in WeaponSlots)
			{
				// A slot counts as held only while the vp inventory has an item instance for its
				// weapon.
				if (CORE.PlayerController.vpInventory.GetItemInstanceOfWeapon(_slot._weapon) != null)
				{
					// Slot IDs are unique from Awake, so at most one slot matches the active index
					// and gets the HUD, resist and wear work below.
					if (_slot._slotID == actualSlotActive)
					{
						if (_slot._WeaponListData == null)
							return;

						if (_slot._WeaponListData._data == null)
							return;

						if (_slot._weapon.gameObject.transform.localScale != RenroRix_tool_vars.Vector3one)
						{
							_slot._weapon.gameObject.transform.localScale = RenroRix_tool_vars.Vector3one;
						}

						_curActiveWeapon = _slot;

						RenroRix_tool_vars.GetCore().GAME_SETUP.ModifyCurWeaponData(_slot._weapon, _slot._weaponShoterData, _slot._weaponMelleData, _slot._WeaponListData._data.MAT_Bonus);

						if (_slot._WeaponListData._data._itemSubFamily == _item_subFamily.weapon_shot && _slot._WeaponListData._data._itemSpecialFamily != _item_subFamily.buildingTool)
						{
							// The label is rebuilt only when the loaded count or the weapon
							// changes; switching between two weapons with equal counts still
							// refreshes because the reference differs.
							if (cache_AmmoUnits != _slot._WeaponListData._ammo || cache_AmmoWeapon != _slot._WeaponListData)
							{
								cache_AmmoUnits = _slot._WeaponListData._ammo;
								cache_AmmoWeapon = _slot._WeaponListData;
								// ToString("000") pads to three digits, so 7 loaded rounds with a
								// capacity of 30 shows "007 | 030".
								CORE.UI.UI_AmmoUnits.text = _slot._WeaponListData._ammo.ToString("000") + " | " + _slot._WeaponListData._data.MAT_Bonus.AmmoCapacity.ToString("000");
							}

							// Debug var for faster refrash for WeaponList UI
							if (CORE.UI._uiShowed)
							{
								// A per-slot cache so the open inventory view is redrawn only when
								// this weapon's loaded rounds change.
								if (_slot._dev_ammoCacheBeforeForUIrefresh != _slot._WeaponListData._ammo)
								{
									_slot._dev_ammoCacheBeforeForUIrefresh = _slot._WeaponListData._ammo;
									CORE.UI.WeaponList._myUI.FillInventorySlots();
								}
							}

							// Counts the weapon's ammo item among the UI items every frame, but
							// the label below is rewritten only when that count changes.
							cache_AmmoUnitsInInventoryCount = CORE.UI.WeaponList.GetItemCouns(null, _slot._WeaponListData._data.MAT_Bonus.Ammo);

							if (cache_AmmoUnitsInInventory != cache_AmmoUnitsInInventoryCount)
							{
								cache_AmmoUnitsInInventory = cache_AmmoUnitsInInventoryCount;
								CORE.UI.UI_AmmoUnitsInInventory.text = CORE.UI.WeaponList.GetItemCouns(null, _slot._WeaponListData._data.MAT_Bonus.Ammo).ToString("000");
							}


							if (CORE.UI.UI_AmmoIco.sprite != _slot._WeaponListData._data.MAT_Bonus.Ammo._ico)
							{
								CORE.UI.UI_AmmoIco.sprite = _slot._WeaponListData._data.MAT_Bonus.Ammo._ico;
							}

							// The durability bar is shown for every held active weapon, in both
							// the shooting and non-shooting branches.
							CORE.UI.ApplyImageField(_slot._WeaponListData._durability, CORE.UI.UI_AmmoDurability, true);

							RenroRix_tool_vars.ActiveObject(CORE.UI.UI_AmmoBase, true);
							RenroRix_tool_vars.ActiveObject(CORE.UI.UI_Ammo, true);
						}
						else
						{
							CORE.UI.ApplyImageField(_slot._WeaponListData._durability, CORE.UI.UI_AmmoDurability, true);

							RenroRix_tool_vars.ActiveObject(CORE.UI.UI_AmmoBase, true);
							RenroRix_tool_vars.ActiveObject(CORE.UI.UI_Ammo, false);
						}

						if (_curActiveWeapon != null)
						{
							// Building tools also tell the building system which category to
							// offer, taken from _itemSpecialFamilySub.
							if (_curActiveWeapon._WeaponListData._data._itemSpecialFamily == _item_subFamily.buildingTool)
							{
								CORE.BUILDING_SYSTEM.SetCorrectBuildingCategory(_curActiveWeapon._WeaponListData._data._itemSpecialFamilySub);
							}
						}

						if (_curActiveWeapon != null)
						{
							if (_curActiveWeapon._WeaponListData._data.MAT_Bonus != null)
							{
								// Only the active weapon's MAT_Bonus adds resist, since the caches
								// were reset to 0 before this loop.
								_weaponChladResistBonusCache = _weaponChladResistBonusCache + _curActiveWeapon._WeaponListData._data.MAT_Bonus.ZimaResist;
								_weaponHorkoResistBonusCache = _weaponHorkoResistBonusCache + _curActiveWeapon._WeaponListData._data.MAT_Bonus.HorkoResist;
							}

							// An active lantern sets the warm flag and puts the vp player into its
							// "Lantern" state on each frame it is held.
							if (_curActiveWeapon._WeaponListData._data._itemSpecialFamily == _item_subFamily.lantern)
							{
								warmBonus = true;
								CORE.PlayerController.vpPlayer.SetState("Lantern", true, true, false);
							}

							// Weapons marked consumeDurability wear per second of being held,
							// clamped at 0 by Mathf.Max.
							if (_curActiveWeapon._WeaponListData._data.consumeDurability)
							{
								_curActiveWeapon._WeaponListData._durability -= _curActiveWeapon._WeaponListData._data.MAT_Bonus.DurabilityCoef * Time.deltaTime;
								_curActiveWeapon._WeaponListData._durability = Mathf.Max(0f, _curActiveWeapon._WeaponListData._durability);

								// The matching UI item gets the same value so the inventory shows
								// the weapon's current durability.
								foreach (A_ItemData _item in CORE.UI.WeaponList.DATA)
								{
									if (_item.AID_weaponSlotData == _curActiveWeapon._WeaponListData)
									{
										_item.AID_Durability = _curActiveWeapon._WeaponListData._durability;
										break;
									}
								}

								// At zero, WeaponAttack runs the unequip path, and the loop ends
								// because the slot list of links has just changed.
								if (_curActiveWeapon._WeaponListData._durability <= 0f)
								{
									WeaponAttack(true);
									break;
								}
							}
						}
					}

					if (_slot._WeaponListData == null)
						return;

					if (_slot._WeaponListData._data == null)
						return;

					// A_WeaponData is linked lazily; when found, it is told which item ID to show.
					if (_slot._weaponData == null)
					{
						_slot._weaponData = _slot._weapon.GetComponentInChildren<A_WeaponData>();

						if (_slot._weaponData != null)
							_slot._weaponData.ActiveThisWeapon(_slot._WeaponListData._CORE_ID);
					}
					else if (_slot._weaponData._currentWeapon != _slot._WeaponListData._data)
					{
						_slot._weaponData.ActiveThisWeapon(_slot._WeaponListData._CORE_ID);
					}

					// With slot 2, system name Rifle and 12 loaded rounds this gives "2 Rifle
					// (12)".
					_slot._name = _slot._slotID + " " + _slot._WeaponListData._data._systemName + " (" + _slot._WeaponListData._ammo + ")";
					// While the weapon is held, the vp inventory is the source for loaded rounds
					// and the list entry copies it each frame.
					_slot._WeaponListData._ammo = CORE.PlayerController.vpInventory.GetAmmoInWeapon(_slot._weapon);
				}
				else
				{
					// An empty slot's name is just its ID; the cache keeps the string from being
					// rebuilt every frame.
					if (_slot._slotID != _slot._dev_cacheSlotIDForName)
					{
						_slot._dev_cacheSlotIDForName = _slot._slotID;
						_slot._name = _slot._slotID.ToString();
					}
				}
			}

			_warmBonus = warmBonus;

			_weaponChladResistBonus = _weaponChladResistBonusCache;
			_weaponHorkoResistBonus = _weaponHorkoResistBonusCache;
		}

		/// <summary>
		/// True when some slot has this vp type and an A_WeaponData linked; whether a weapon is
		/// equipped there does not matter.
		/// </summary>
		public bool ExistThisWeaponType(vp_ItemType _type)
		{
			foreach (A_WeaponSlots _slot in WeaponSlots)
			{
				if (_slot._type == _type)
				{
					if (_slot._weaponData != null)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Like ExistThisWeaponType, but the slot must also be linked to an owned weapon whose
		/// _active flag is set.
		/// </summary>
		public bool IsEquipedAnyWeaponType(vp_ItemType _type)
		{
			foreach (A_WeaponSlots _slot in WeaponSlots)
			{
				if (_slot._type == _type)
				{
					if (_slot._weaponData != null)
					{
						if (_slot._WeaponListData != null)
						{
							if (_slot._WeaponListData._active == true)
								return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Unlinks the slot holding _wepToRemove, matched by reference, and takes its vp item away;
		/// with _remove it also returns loaded rounds to the inventory and, unless _onlyRemoveAmmo,
		/// drops the weapon from WeaponList.
		/// </summary>
		public void UnEquipWeapon(A_ActualWeaponsList _wepToRemove, A_ItemData _ItemData, bool _remove = false, bool _onlyRemoveAmmo = false)
		{
			_pause = true;

			foreach (A_WeaponSlots _slot in WeaponSlots)
			{
				if (_slot._WeaponListData == _wepToRemove)
				{
					_slot._WeaponListData._active = false;

					if (_wepToRemove._data != null && _wepToRemove._data._itemSubFamily == _item_subFamily.weapon_shot)
					{
						// For shooting weapons the loaded rounds are first taken out of the
						// weapon's unit bank.
						CORE.PlayerController.vpInventory.DoRemoveUnits(CORE.PlayerController.vpInventory.GetUnitBankInstanceOfWeapon(_slot._weapon), _slot._WeaponListData._ammo);
					}

					CORE.PlayerController.vpInventory.TryRemoveItem(_slot._type, 0);

					// Clearing the link is what makes the slot count as unequipped for
					// IsEquipedAnyWeaponType.
					_slot._WeaponListData = null;
					break;
				}
			}

			if (_remove)
			{
				if (_ItemData != null)
				{
					// Loaded rounds go back as a separate ammo item; _unPause is false so the flag
					// stays raised until the end of this method.
					if (_wepToRemove._data._itemSubFamily == _item_subFamily.weapon_shot)
						GetAmmoFromWeapon(_ItemData, false);
				}

				if (!_onlyRemoveAmmo)
					WeaponList.Remove(_wepToRemove);
			}

			if (CORE.UI._uiShowed)
				CORE.UI.WeaponList._myUI.FillInventorySlots();

			_pause = false;
		}

		/// <summary>
		/// Puts _item into the one slot whose vp type matches the weapon's, after unequipping
		/// whatever was there, then gives the vp player the item and, after a delay, switches to
		/// it.
		/// </summary>
		public void EquipWeapon(A_ItemData _item)
		{
			_pause = true;

			foreach (A_WeaponSlots _slot in WeaponSlots)
			{
				// Links A_WeaponData for every slot visited, not just the matching one.
				if (_slot._weaponData == null)
				{
					_slot._weaponData = _slot._weapon.GetComponentInChildren<A_WeaponData>();
				}

				if (_slot._type == _item.AID_weaponSlotData._data.MAT_Bonus._vpItemType as vp_ItemType)
				{
					if (_slot._WeaponListData != null)
						UnEquipWeapon(_slot._WeaponListData, null);

					_item.AID_weaponSlotData._active = true;
					_slot._WeaponListData = _item.AID_weaponSlotData;

					if (_item.AID_ITEM_DATA._itemSubFamily == _item_subFamily.weapon_shot)
					{
						// The capacity is written on the type object the slot refers to, so
						// anything else using that same object sees the new value.
						vp_UnitBankType _leci = _slot._type as vp_UnitBankType;
						_leci.Capacity = _item.AID_ITEM_DATA.MAT_Bonus.AmmoCapacity;
						_slot._type = _leci;
					}

					if (_item.AID_ITEM_DATA._itemSubFamily == _item_subFamily.weapon_shot)
					{
						// The vp unit bank is created already holding the rounds stored on the
						// weapon entry.
						CORE.PlayerController.vpInventory.TryGiveUnitBank(_item.AID_weaponSlotData._data.MAT_Bonus._vpItemType as vp_UnitBankType, _item.AID_weaponSlotData._ammo, 0);
					}

					if (_item.AID_ITEM_DATA._itemSubFamily == _item_subFamily.weapon_melle || _item.AID_ITEM_DATA._itemSubFamily == _item_subFamily.weapon_tool)
					{
						CORE.PlayerController.vpInventory.TryGiveItem(_item.AID_weaponSlotData._data.MAT_Bonus._vpItemType as vp_ItemType, 0);
					}

					if (_slot._weaponData != null)
						_slot._weaponData.ActiveThisWeapon(_slot._WeaponListData._CORE_ID);

					if (CORE.UI._uiShowed)
						CORE.UI.WeaponList._myUI.FillInventorySlots();

					// The slot ID is passed on because SetWeapon takes the same index that Update
					// reads back from CurrentWeaponIndex.
					StartCoroutine(ReEquipWeapon(_slot._slotID));

					break;
				}
			}

			_pause = false;
		}

		IEnumerator ReEquipWeapon(int slot)
		{
			// Waits for the WAIT_2_SEC yield instruction before switching, giving the vp inventory
			// changes above time to apply.
			yield return RenroRix_tool_vars.WAIT_2_SEC;
			CORE.PlayerController.vpPlayer.SetWeapon.TryStart(slot);
		}

		/// <summary>
		/// Moves a weapon's loaded rounds into the inventory as a new ammo item and zeroes the
		/// weapon's count; with nothing loaded it changes nothing.
		/// </summary>
		public void GetAmmoFromWeapon(A_ItemData _item, bool _unPause = true)
		{
			_pause = true;

			if (_item.AID_weaponSlotData._ammo > 0)
			{
				CORE.UI.WeaponList.AddToInventory(false, _item.AID_ITEM_DATA.MAT_Bonus.Ammo.CreateNewItemDataFromSO(CORE, _liquidType.None), 0f, _item.AID_weaponSlotData._ammo, true);
				_item.AID_weaponSlotData._ammo = 0;

				if (CORE.UI._uiShowed)
					CORE.UI.WeaponList._myUI.FillInventorySlots();
			}

			if (_unPause)
				_pause = false;
		}


		/// <summary>
		/// Creates a new owned weapon entry and its UI item, then equips it when its slot has no
		/// linked A_WeaponData or no active weapon of that type.
		/// </summary>
		public void AddWeapon(SO_Item_Data _item, bool _used, bool _durFromSource = false, float _durFromSourceValue = 100f)
		{
			_pause = true;

			A_ActualWeaponsList _act = new A_ActualWeaponsList();

			_act._CORE_ID = _item.ID;
			_act._data = _item;
			_act._active = false;
			_act._ammo = 0;
			// New weapons start at 100, used ones at the value from GAME_SETUP; DisableStats then
			// forces 100, and a source value overrides both because it is applied last.
			_act._durability = _used ? CORE.GAME_SETUP.UsedWeaponDurability() : 100f;

			if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableStats)
				_act._durability = 100f;

			if (_durFromSource)
				_act._durability = _durFromSourceValue;

			A_ItemData _newItem = _item.CreateNewItemDataFromSO(CORE, _liquidType.None, _act);
			_newItem.AID_Durability = _act._durability;

			CORE.UI.WeaponList.AddToInventory(true, _newItem, 0f, 1, true);
			WeaponList.Add(_act);

			// Equips when the slot type has no A_WeaponData linked yet; the check below equips
			// when it has one but nothing of that type is active.
			if (!ExistThisWeaponType(_act._data.MAT_Bonus._vpItemType as vp_ItemType))
				EquipWeapon(_newItem);

			if (ExistThisWeaponType(_act._data.MAT_Bonus._vpItemType as vp_ItemType))
			{
				if (!IsEquipedAnyWeaponType(_act._data.MAT_Bonus._vpItemType as vp_ItemType))
				{
					EquipWeapon(_newItem);
				}
			}
			

			_pause = false;
		}


		// For Loading Game

		public void AddWeaponToListFromSave(A_ActualWeaponsList _awp)
		{
			// Rebuilds a saved weapon from its item ID, keeping the saved active flag, ammo,
			// durability and extra data.
			SO_Item_Data _data = CORE.ENV.GetCorrectSODATA(_awp._CORE_ID);

			A_ActualWeaponsList _act = new A_ActualWeaponsList();

			_act._CORE_ID = _data.ID;
			_act._data = _data;
			_act._active = _awp._active;
			_act._ammo = _awp._ammo;
			_act._durability = _awp._durability;

			// The list object is shared with the saved entry, so changes through either reference
			// show in both.
			_act._NextData = _awp._NextData;

			A_ItemData _newItem = _act._data.CreateNewItemDataFromSO(CORE, _liquidType.None, _act);
			_newItem.AID_Durability = _act._durability;

			CORE.UI.WeaponList.AddToInventory(false, _newItem, 0f, 1, true);
			WeaponList.Add(_act);

			// Only weapons saved as active are equipped again.
			if (_awp._active)
				EquipWeapon(_newItem);
		}

		/// <summary>
		/// Read-modify-write on the vp item count: 30 held minus 12 sets 18. No lower bound is
		/// applied here; the result goes to SetItemCount as is.
		/// </summary>
		public void RemoveAmmo(vp_ItemType _type, int _units)
		{
			_pause = true;

			int _act = CORE.PlayerController.vpInventory.GetItemCount(_type);
			CORE.PlayerController.vpInventory.SetItemCount(_type, _act - _units);

			_pause = false;
		}

		public void AddAmmo(vp_ItemType _type, int _units)
		{
			_pause = true;

			int _act = CORE.PlayerController.vpInventory.GetItemCount(_type);
			CORE.PlayerController.vpInventory.SetItemCount(_type, _act + _units);

			_pause = false;
		}

		/// <summary>
		/// Of the two armor methods, only this one changes AID_Equiped; AddArmor leaves it as the
		/// caller set it.
		/// </summary>
		public void RemoveArmor(A_ItemData _item)
		{
			_pause = true;
			EquipmentList.Remove(_item);
			_item.AID_Equiped = false;
			_pause = false;
		}

		public void AddArmor(A_ItemData _item)
		{
			_pause = true;
			EquipmentList.Add(_item);
			_pause = false;
		}

		/// <summary>
		/// Takes a full DurabilityCoef off the active weapon per call, e.g. a coefficient of 2
		/// wears a 100-durability weapon down in 50 attacks; it does nothing while DisableStats is
		/// on.
		/// </summary>
		public void WeaponAttack(bool _melle)
		{
			if (_curActiveWeapon == null)
				return;

			if (_curActiveWeapon._WeaponListData == null)
				return;

			if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableStats)
				return;

			_curActiveWeapon._WeaponListData._durability -= _curActiveWeapon._WeaponListData._data.MAT_Bonus.DurabilityCoef;
			_curActiveWeapon._WeaponListData._durability = Mathf.Max(0f, _curActiveWeapon._WeaponListData._durability);

			foreach (A_ItemData _item in CORE.UI.WeaponList.DATA)
			{
				if (_item.AID_weaponSlotData == _curActiveWeapon._WeaponListData)
				{
					_item.AID_Durability = _curActiveWeapon._WeaponListData._durability;
					break;
				}
			}

			if (_curActiveWeapon._WeaponListData._durability <= 0f)
			{
				_pause = true;

				// A broken building tool is unequipped only when the building system reports it
				// could deactivate the tool.
				if (_curActiveWeapon._WeaponListData._data._itemSpecialFamily == _item_subFamily.buildingTool)
				{
					if (CORE.BUILDING_SYSTEM.DeactiveTool())
					{
						UnEquipWeapon(_curActiveWeapon._WeaponListData, null);
						CORE.UI.Warning_WeaponIsTotalyDamaged();
					}
				}
				else
				{
					UnEquipWeapon(_curActiveWeapon._WeaponListData, null);
					CORE.UI.Warning_WeaponIsTotalyDamaged();
				}
			}
		}

		/// <summary>
		/// Each equipped armor item has roughly even odds per call of losing DurabilityCoef times
		/// the hit, e.g. 0.2 times 10 takes off 2.
		/// </summary>
		public void DoArmorDurability(float _durabilityHit)
		{
			foreach (A_ItemData _item in CORE.UI.ArmorList.DATA)
			{
				if (_item.AID_ITEM_DATA._itemFamily == _item_Family.armor)
				{
					if (_item.AID_Equiped)
					{
						if (Random.Range(0f, 100f) > 50f)
							_item.AID_Durability -= _item.AID_ITEM_DATA.MAT_Bonus.DurabilityCoef * _durabilityHit;
					}
				}
			}
		}


		/// <summary>
		/// Links any slot still lacking A_WeaponData by searching its weapon's children.
		/// </summary>
		void BugFix()
		{
			foreach (A_WeaponSlots _slot in WeaponSlots)
			{
				if (_slot._weaponData == null)
					_slot._weaponData = _slot._weapon.gameObject.GetComponentInChildren<A_WeaponData>();		
			}
		}

		IEnumerator BugFixWaitWhile()
		{
			yield return RenroRix_tool_vars.WAIT_5_SEC;
			BugFix();
		}


		/// <summary>
		/// Starts at -1 so the first frame's count differs and the HUD label is written.
		/// </summary>
		int cache_AmmoUnits = -1;
		A_ActualWeaponsList cache_AmmoWeapon;
		int cache_AmmoUnitsInInventory = -1;
		int cache_AmmoUnitsInInventoryCount = -1;
	}

	/// <summary>
	/// A serialized extra value attached to an item: a type, an ID and a string payload.
	/// </summary>
	[System.Serializable]
	public class A_ItemSavedNextValues
	{
		public A_ItemSavedNextValuesTypes SAVE_Type;
		public int SAVE_ID;
		public string SAVE_Values;
	}

	/// <summary>
	/// The per-item record used by the UI lists; shooting and melee weapons also carry their
	/// A_ActualWeaponsList entry in AID_weaponSlotData.
	/// </summary>
	[System.Serializable]
	public class A_ItemData
	{
		[Header("Static Data")]
		public string AID_sysName;
		public SO_Item_Data AID_ITEM_DATA;
		public string CORE_ITEM_ID;

		[Header("Dynamic Data")]
		public int ID;
		public A_Inventory AID_ImIn;		
		public int AID_Units;
		public float AID_Durability;
		public float AID_CurCapacity;
		public float AID_MaxCapacity;
		public A_ActualWeaponsList AID_weaponSlotData;
		public bool AID_Equiped;
		public _liquidType AID_liquidType = _liquidType.None;

		public List<A_ItemSavedNextValues> AID_NextData = new List<A_ItemSavedNextValues>();

		public int CraftRewardLevel;
		public A_PlayerPerksData PLAYER_PERK_DATA;

		public int ForCraft_Units = 1;

		/// <summary>
		/// Makes a new item of the same kind with a fresh ID, zero units and no weapon link;
		/// AID_Equiped is not copied, and AID_NextData is the same list object as the source's.
		/// </summary>
		public A_ItemData CopyItemData(A_GameCore CORE)
		{
			A_ItemData _n = new A_ItemData();

			_n.ID = CORE.GetNewItemID();
			_n.CORE_ITEM_ID = AID_ITEM_DATA.ID;
			_n.AID_ITEM_DATA = AID_ITEM_DATA;
			_n.AID_sysName = AID_ITEM_DATA._systemName;
			_n.AID_Durability = AID_Durability;
			_n.AID_CurCapacity = AID_CurCapacity;
			_n.AID_MaxCapacity = AID_MaxCapacity;
			_n.AID_Units = 0;
			_n.AID_weaponSlotData = null;
			_n.AID_liquidType = AID_liquidType;
			_n.AID_NextData = AID_NextData;

			return _n;
		}

		/// <summary>
		/// Builds a fresh item from a saved one, reading only from _data and not from the instance
		/// it is called on; the asset is looked up again by CORE_ITEM_ID.
		/// </summary>
		public A_ItemData CreateDataFromSave(A_GameCore CORE, A_ItemData _data, bool _copyUnits = false)
		{
			A_ItemData _n = new A_ItemData();
			SO_Item_Data _cor = CORE.ENV.GetCorrectSODATA(_data.CORE_ITEM_ID);

			_n.ID = CORE.GetNewItemID();
			_n.CORE_ITEM_ID = _cor.ID;
			_n.AID_ITEM_DATA = _cor;

			_n.AID_sysName = _cor._systemName;
			_n.AID_Durability = _data.AID_Durability;
			_n.AID_CurCapacity = _data.AID_CurCapacity;
			_n.AID_MaxCapacity = _data.AID_MaxCapacity;
			_n.AID_Units = _copyUnits ? _data.AID_Units : 0;
			_n.AID_Equiped = _data.AID_Equiped;
			_n.AID_liquidType = _data.AID_liquidType;
			_n.AID_NextData = _data.AID_NextData;

			// An empty fluid container is reset to 0 capacity.
			if (_cor._itemFamily == _item_Family.fluidContainer)
			{
				if (_data.AID_liquidType == _liquidType.None)
					_n.AID_CurCapacity = 0f;
			}

			return _n;
		}

		/// <summary>
		/// Weapons read like "Rifle (E*)  (12)" when equipped and loaded, while other items read
		/// like "Bandage (3)".
		/// </summary>
		public void UpdateSysName()
		{
			AID_sysName = "";

			if (AID_ITEM_DATA._itemFamily == _item_Family.weapon)
			{
				AID_sysName = AID_sysName + AID_ITEM_DATA._systemName;

				if (AID_weaponSlotData != null)
				{
					if (AID_weaponSlotData._active)
						AID_sysName = AID_sysName + " (E*) ";

					if (AID_ITEM_DATA._itemSubFamily == _item_subFamily.weapon_shot)
					{
						if (AID_ITEM_DATA._itemSpecialFamily != _item_subFamily.buildingTool)
							AID_sysName = AID_sysName + " (" + AID_weaponSlotData._ammo + ")";
					}
				}
			}
			else
			{
				AID_sysName = AID_sysName + AID_ITEM_DATA._systemName + " (" + AID_Units + ")";
			}
		}

		/// <summary>
		/// At zero or fewer units the item removes itself from the inventory in AID_ImIn, so that
		/// field must be set before calling.
		/// </summary>
		public void RemoveUnits(int _units = 1)
		{
			AID_Units -= _units;

			if (AID_Units <= 0)
				AID_ImIn.DATA.Remove(this);
		}
	}
}
