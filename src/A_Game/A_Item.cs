/*
 * Defines a world item component that carries static item data, optional links to attached devices
 * or vehicles, and a changeable state (units, durability, capacity, liquid and stored items).
 * SetDynamicWOVarsFromSO seeds that state from the item data, with randomized fill levels chosen
 * by item family. RefillCarTank and SwapLiquidPrefab keep the state and visuals in step
 * afterwards. CreateNewItemData copies the state into an A_ItemData record. The static NameCompile
 * builds display text from the item data, a world item or an A_ItemData record, or several of
 * these at once. CompareItemForCraft decides whether an inventory record meets a crafting
 * requirement.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [System.Serializable]
    public class A_Item : MonoBehaviour
    {
        [Header("Static WO Data")]
        public SO_Item_Data ITEM_DATA;
        public A_Item ROOT_ITEM;

        public A_VehicleMain _vehicle;
        public A_FieldBox _FieldBox;
        public A_Radio _Radio;
        public A_TV _TV;
        public A_RaftMovement _Raft;
        public A_Purifier _Purifier;
        public A_Trader _Trader;

        [Header("Dynamic WO Data")]
        public string sysName;
        public A_Inventory ImIn;
        public int Units;
        public float Durability;
        public float CurCapacity;
        public float MaxCapacity;
        public int StorageCurCapacity;
        public bool itsMeCar;
        public bool _randomStorageDataOpened;
        public _liquidType _liquid;
        [Header("Special Liquid Prefabs")]
        public bool _havePrefabsVariants;
        public GameObject GO_Liquid_Empty;
        public GameObject GO_Liquid_Water;
        public GameObject GO_Liquid_Saltwater;
        public GameObject GO_Liquid_Gas;

        [Header("Special Interact Data")]
        public vp_Interactable _interact;
        public A_InteractBuild _interactBuild;
        public SO_Faction CRD_Faction;

        [Header("Inside items")]
        public List<A_ItemData> DATA = new List<A_ItemData>();

        [Header("Craft Reward Data")]
        public List<SO_Item_Data> CRD_BlueprintList = new List<SO_Item_Data>();

        [Header("Special")]
        public string Special_String;




        /// <summary>
        /// Snapshots this world item into a new A_ItemData, taking a fresh ID from the core and
        /// copying durability, capacities and liquid. AID_Units is always stored as 0, not as the
        /// Units field.
        /// </summary>
        public A_ItemData CreateNewItemData(A_GameCore CORE)
        {

            A_ItemData item = new A_ItemData
            {
                ID = CORE.GetNewItemID(),
                CORE_ITEM_ID = this.ITEM_DATA.ID,
                AID_ITEM_DATA = ITEM_DATA,
                AID_sysName = ITEM_DATA._systemName,
                AID_Durability = Durability,
                AID_CurCapacity = CurCapacity,
                AID_MaxCapacity = MaxCapacity,
                AID_Units = 0,
                AID_liquidType = _liquid,
            };
            return item;
        }

        /// <summary>
        /// Order matters here: the family checks run top to bottom and each later match overwrites
        /// CurCapacity. For example, a Water item first gets 100000, and a notInfinity Water item
        /// then gets a random fill instead. Any vehicle link is handled last, so it replaces
        /// whatever fill the family rules chose.
        /// </summary>
        public void SetDynamicWOVarsFromSO()
        {
            Units = ITEM_DATA._wo_units;
            Durability = ITEM_DATA.Durability;
            MaxCapacity = ITEM_DATA.MaxCapacity;
            StorageCurCapacity = ITEM_DATA.StorageDefaultCapacity;

            // A liquid already set on the instance is kept, and only a None liquid falls back to
            // the item data's default.
            if (_liquid == _liquidType.None) _liquid = ITEM_DATA._liquid;

            CurCapacity = Random.Range(0, (ITEM_DATA.MaxCapacity / 3)); ;

            if (ITEM_DATA._itemFamily == _item_Family.Water) CurCapacity = 100000;
            if (ITEM_DATA._itemFamily == _item_Family.Water && ITEM_DATA._itemSubFamily == _item_subFamily.notInfinity) CurCapacity = Random.Range(0, (ITEM_DATA.MaxCapacity / 3));

            if (ITEM_DATA._itemFamily == _item_Family.canWatering) CurCapacity = 0;
            if (ITEM_DATA._itemFamily == _item_Family.gasPump) CurCapacity = Random.Range(ITEM_DATA.MaxCapacity / 10, ITEM_DATA.MaxCapacity / 5);



            // A fluid container with a known liquid starts at a third of its maximum. That value
            // is then capped by a per-liquid random amount, for example Max 30 with Gas gives
            // min(Random 2..10, 10).
            if (_liquid != _liquidType.None && ITEM_DATA._itemFamily == _item_Family.fluidContainer)
            {
                CurCapacity = (ITEM_DATA.MaxCapacity / 3);

                if (_liquid == _liquidType.Gas) CurCapacity = Mathf.Min(Random.Range(2f, 10f), CurCapacity);
                if (_liquid == _liquidType.Water) CurCapacity = Mathf.Min(Random.Range(0.1f, 2), CurCapacity);
                if (_liquid == _liquidType.SaltWater) CurCapacity = Mathf.Min(Random.Range(0.5f, 5), CurCapacity);

                if (_liquid == _liquidType.None) CurCapacity = 0;

                SwapLiquidPrefab();
            }

            // A container without a liquid but with some fill gets a random liquid type, and its
            // fill is shrunk to match. Gas is not capped in this branch.
            if (_liquid == _liquidType.None && ITEM_DATA._itemFamily == _item_Family.fluidContainer && CurCapacity > 0)
            {
                _liquid = _A_GameLogic.DefineRandomLiquidType();
                if (_liquid == _liquidType.Water) CurCapacity = Mathf.Min(Random.Range(0.1f, 2), CurCapacity);
                if (_liquid == _liquidType.SaltWater) CurCapacity = Mathf.Min(Random.Range(0.5f, 5), CurCapacity);

                if (_liquid == _liquidType.None) CurCapacity = 0;

                SwapLiquidPrefab();
            }


            // Both bounds are ints, so Unity's int Random.Range excludes the upper bound. For
            // example, StackLimit 200 gives Range(5, 10), which is 5..9. StackLimit 60 gives
            // Range(1, 3), which is 1..2, raised to the floor of 3.
            if (ITEM_DATA._itemFamily == _item_Family.ammo) Units = Mathf.Max(3, Random.Range(Mathf.FloorToInt(ITEM_DATA.StackLimit / 40), Mathf.FloorToInt(ITEM_DATA.StackLimit / 20)));
            // Credits are stored in CurCapacity as a whole number rounded up, from 1 to
            // StorageMaxCapacity.
            if (ITEM_DATA._itemFamily == _item_Family.credits) CurCapacity = Mathf.Ceil(Random.Range(1f, ITEM_DATA.StorageMaxCapacity));

            if (ITEM_DATA._itemFamily == _item_Family.canPlantHere) CurCapacity = 0;
            if (ITEM_DATA._itemFamily == _item_Family.seed) CurCapacity = 0;

            // A linked vehicle's controller tank is set from the item data first, so MaxCapacity
            // and the random fill both follow it. The resulting fill is written back into the
            // controller.
            if (_vehicle != null)
            {
                _vehicle._controller.fuelTankCapacity = ITEM_DATA.FuelMaxCapacity;
                MaxCapacity = _vehicle._controller.fuelTankCapacity;
                CurCapacity = Random.Range(0, _vehicle._controller.fuelTankCapacity);
                // With fuel disabled in the zone setup, vehicles always start full.
                if (RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableFuel) CurCapacity = MaxCapacity;
                _vehicle._controller.fuelTank = CurCapacity;
            }

            if (_Raft != null)
            {
                MaxCapacity = _Raft.fuelMaxCapacity;
            }

        }

        /// <summary>
        /// Resets all variants to the empty visual, then turns on the one matching _liquid and
        /// hides the empty visual. Items without variants are left untouched, and their variant
        /// references are never touched.
        /// </summary>
        public void SwapLiquidPrefab()
        {
            if (!_havePrefabsVariants) return;

            bool _t = DisableLiquidPrefab();
            if (_t)
            {
                if (_liquid == _liquidType.Water) GO_Liquid_Water.SetActive(true);
                if (_liquid == _liquidType.SaltWater) GO_Liquid_Saltwater.SetActive(true);
                if (_liquid == _liquidType.Gas) GO_Liquid_Gas.SetActive(true);

                if (_liquid != _liquidType.None) GO_Liquid_Empty.SetActive(false);
            }
        }

        /// <summary>
        /// Returns true on every path, so SwapLiquidPrefab's check always passes.
        /// </summary>
        public bool DisableLiquidPrefab()
        {
            GO_Liquid_Empty.SetActive(true);
            GO_Liquid_Water.SetActive(false);
            GO_Liquid_Saltwater.SetActive(false);
            GO_Liquid_Gas.SetActive(false);

            return true; // allway true

        }

        /// <summary>
        /// A positive _value adds fuel and a negative one drains it. Rafts and vehicles receive the
        /// raw amount with no clamping here. Plain containers are clamped to 0..MaxCapacity and
        /// then passed to EmptyLiquit.
        /// </summary>
        public void RefillCarTank(float _value)
        {
            if (_Raft != null)
            {
                _Raft.fuel = _Raft.fuel + (_value);
            }
            else
            {
                if (_vehicle == null)
                {
                    CurCapacity = CurCapacity + (_value);
                    if (CurCapacity < 0f) CurCapacity = 0;
                    if (CurCapacity > MaxCapacity) CurCapacity = MaxCapacity;
                    _A_GameLogic.EmptyLiquit(this);
                    return;
                }
                _vehicle._controller.fuelTank = (_vehicle._controller.fuelTank) + (_value);
            }
        }

        /// <summary>
        /// The source of capacity and liquid has a set precedence: item data defaults first, then
        /// the world item, then the A_ItemData record, then _overideLIQUID. The two flags choose
        /// the mode. With _disableName false, the translated name is returned alone. With
        /// _disableName true and _toInventory false, only the world info text is returned. With
        /// both flags true, only the inventory info text is returned.
        /// </summary>
        public static string NameCompile(A_GameCore CORE, A_ItemData _itemData, A_Item _item, SO_Item_Data ITEM_DATA, bool _toInventory = false,  bool _disableName = false, _liquidType _overideLIQUID = _liquidType.None)
        {

            string _name = CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(ITEM_DATA, true, CORE.A_CORE.OPTIONS.LNG);
            _item_Family _itemFamily = ITEM_DATA._itemFamily;
            _item_subFamily _itemSubFamily = ITEM_DATA._itemSubFamily; 
            _item_subFamily _itemSpecialFamily = ITEM_DATA._itemSpecialFamily;
            _item_subFamily _itemSpecialFamilySub = ITEM_DATA._itemSpecialFamilySub;
            float _MaxCapacity = ITEM_DATA.MaxCapacity;
            float _CurrCapacity = 0;
            _liquidType _LIQUID = ITEM_DATA._liquid;

            if (_item != null)
            {
                _MaxCapacity = _item.MaxCapacity;
                _CurrCapacity = _item.CurCapacity;
                _LIQUID = _item._liquid;
            }

            if (_itemData != null)
            {
                _MaxCapacity = _itemData.AID_MaxCapacity;
                _CurrCapacity = _itemData.AID_CurCapacity;
                _LIQUID = _itemData.AID_liquidType;
            }

            if (_overideLIQUID != _liquidType.None)
            {
                _LIQUID = _overideLIQUID;
            }

            string _correctName = _name.ToUpper();
            // Car purchase and blueprint entries are named after their _globalResources item
            // rather than themselves. Car purchase entries also append the world item's
            // Special_String.
            if (_itemFamily == _item_Family.carbuy) _correctName = CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(ITEM_DATA._globalResources, true, CORE.A_CORE.OPTIONS.LNG).ToUpper() + " - " + _item.Special_String;
            if (_itemFamily == _item_Family.blueprint) _correctName = CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(ITEM_DATA._globalResources, true, CORE.A_CORE.OPTIONS.LNG).ToUpper();

            if (_itemFamily == _item_Family.canWatering)
            {
                if (ITEM_DATA != null && ITEM_DATA._globalResources != null)
                {
                    _correctName = _correctName + " (" + CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(ITEM_DATA._globalResources, true, CORE.A_CORE.OPTIONS.LNG) + ")";
                }
            }

            _correctName += _A_GameLogic.GetCorrectLiquidName(_LIQUID);

            string _InfoPrice = "";
            // Percentage is fill divided by one hundredth of the maximum. For example, Cur 5 with
            // Max 20 gives 5 / 0.2 = 25.
            float _Percentage = _CurrCapacity / (_MaxCapacity / 100);

            string _F1 = "F0";
            string _F2 = "F1";

            // Tiny values get an extra decimal so they do not round to zero. A 0.5 percent fill
            // prints "0.5" under F1 rather than "0" or "1" under F0. A fill of 0.05 l prints
            // "0.05" under F2.
            if (_Percentage <= 1 && _Percentage > 0) _F1 = "F1";
            if (_CurrCapacity < 0.1f && _CurrCapacity > 0) _F2 = "F2";

            // This is the world-label mode. Each family appends its own info, and several matches
            // can stack onto the same string.
            if (_toInventory == false && _disableName == true)
            {
                if (_itemFamily == _item_Family.fuelContainer) _InfoPrice = _InfoPrice + _CurrCapacity.ToString(_F2) + " l. (" + (_CurrCapacity / (_MaxCapacity / 100)).ToString(_F1) + "%)";
                if (_itemFamily == _item_Family.gasPump) _InfoPrice = _InfoPrice + _CurrCapacity.ToString(_F2) + " l. (" + (_CurrCapacity / (_MaxCapacity / 100)).ToString(_F1) + "%)";
                if (_itemFamily == _item_Family.fluidContainer) _InfoPrice = _InfoPrice + _CurrCapacity.ToString(_F2) + " l. (" + (_CurrCapacity / (_MaxCapacity / 100)).ToString(_F1) + "%)";
                if (_itemFamily == _item_Family.Water && _itemSubFamily == _item_subFamily.notInfinity) _InfoPrice = _InfoPrice + _CurrCapacity.ToString(_F2) + " l. (" + (_CurrCapacity / (_MaxCapacity / 100)).ToString(_F1) + "%)";
                if (_itemFamily == _item_Family.PurifierIn) _InfoPrice = _InfoPrice + _CurrCapacity.ToString(_F2) + " l. (" + (_CurrCapacity / (_MaxCapacity / 100)).ToString(_F1) + "%)";
                if (_itemFamily == _item_Family.PurifierOut) _InfoPrice = _InfoPrice + _CurrCapacity.ToString(_F2) + " l. (" + (_CurrCapacity / (_MaxCapacity / 100)).ToString(_F1) + "%)";

                if (_itemFamily == _item_Family.canWatering)
                {
                    if (ITEM_DATA._globalResources != null)
                    {
                        // Growth is shown as 100 minus the item's Durability. For example,
                        // Durability 30 reads "Grow 70%".
                        _InfoPrice = _InfoPrice + ("Grow " + (100 - _item.Durability).ToString("F0")  + "% ");
                    }
                    _InfoPrice = _InfoPrice + ("Water " + (_CurrCapacity).ToString(_F2) + " l. (" + (_CurrCapacity / (_MaxCapacity / 100)).ToString(_F1) + "%)");
                }

                // Loot boxes show no count. Random boxes show "?" until _randomStorageDataOpened
                // is set. Other boxes show the stored item count, then " | " and the storage
                // capacity.
                if (_itemSubFamily == _item_subFamily.storageBox)
                {
                    if (_itemSpecialFamilySub == _item_subFamily.loot)
                    {
                        _InfoPrice = _InfoPrice + ("");
                    }
                    else
                    {
                        if (_itemSpecialFamily == _item_subFamily.random) _InfoPrice += (_item._randomStorageDataOpened) ? _item.DATA.Count.ToString() : "?";
                        else _InfoPrice += (_item.DATA.Count.ToString());

                        _InfoPrice = _InfoPrice + (" | " + _item.StorageCurCapacity.ToString());
                    }
                }
                if (_itemSubFamily == _item_subFamily.bank)
                {
                    _InfoPrice = _InfoPrice + (CORE.UI.Bank.DATA.Count + " | " + _item.StorageCurCapacity);
                }
                if (_itemSubFamily == _item_subFamily.mailBox)
                {
                    _InfoPrice = _InfoPrice + (CORE.UI.MailBox.DATA.Count + " | ∞");
                }

                if (_itemSubFamily == _item_subFamily.trader)
                {
                    if (_item != null && _item._Trader != null)
                    {
                        if (_item._Trader.FACTION != null) _InfoPrice += (_item._Trader.FACTION.GetName() + " (" + _item._Trader.ReputationValue + ")");
                        else _InfoPrice += _item._Trader.GetShopSubName();
                    }
                }

                if (_itemFamily == _item_Family.credits)
                {
                    _InfoPrice = _InfoPrice + (_CurrCapacity.ToString("F0") + " Credits");
                }
                if (_itemFamily == _item_Family.ammo)
                {
                    if (_item != null)
                    {
                        _InfoPrice = _InfoPrice + (_item.Units.ToString("F0") + " pcs.");
                    }
                }

                if (_itemFamily == _item_Family.FirePlace)
                {
                    if (_item != null && _item.ROOT_ITEM != null)
                    {
                        // The label divides _respawnTicTac by 60 and shows it as hours. For
                        // example, 150 reads "Burn for 2.5 hours."
                        _InfoPrice = _InfoPrice + ("Burn for " + (_item.ROOT_ITEM._interactBuild._respawnTicTac / 60f).ToString("F1") + " hours.");
                    }
                }


                if (_itemFamily == _item_Family.playerCar || _itemSubFamily == _item_subFamily.car)
                {
                    // Heat is divided by 1.2 for display, so a heat of 60 reads 50%. Damage is
                    // capped at 100%.
                    if (_item._vehicle.curEngineHeat > 0) _InfoPrice = _InfoPrice + ("Engine Heat: " + (_item._vehicle.curEngineHeat / 1.2f).ToString("F0") + "%  ");
                    if (_item._vehicle.curDamage > 0) _InfoPrice = _InfoPrice + ("Damaged: " + (Mathf.Min(_item._vehicle.curDamage, 100)).ToString("F0") + "% ");

                    if (_itemFamily == _item_Family.playerCar)
                    {
                        if (_item.ITEM_DATA._itemSubFamily == _item_subFamily.DeliveryCarTruck)
                        {
                            _InfoPrice += "(Delivery this car to any liberated outpost)";
                        }
                        else
                        {
                            if (_item.itsMeCar) _InfoPrice = _InfoPrice + ("IT'S <color=#" + RenroRix_tool_vars.StringColorGREEN + ">YOUR</color> CAR");
                            if (!_item.itsMeCar) _InfoPrice = _InfoPrice + ("IT'S <color=#" + RenroRix_tool_vars.StringColorRED + "> NOT YOUR</color> CAR! (It's not parked in your garage)");

                        }
                    }
                }


                if (_itemFamily == _item_Family.carbuy)
                {
                    // The price is colored green when the player's credits cover PriceBuy, and red
                    // otherwise.
                    if (CORE.PlayerStats.GetCredits() >= _item.ITEM_DATA.PriceBuy)
                    {
                        _InfoPrice = _InfoPrice + ("Price: <color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _item.ITEM_DATA.PriceBuy + "</color> Credits");
                    }
                    else
                    {
                        _InfoPrice = _InfoPrice + ("Price: <color=#" + RenroRix_tool_vars.StringColorRED + ">" + _item.ITEM_DATA.PriceBuy + "</color> Credits");
                    }
                }

                if (_itemFamily == _item_Family.TV)
                {
                    if (_item != null) _InfoPrice += _item._TV._curPlaying;
                }

                if (_itemFamily == _item_Family.Radio)
                {
                    if (_item != null) _InfoPrice += _item._Radio.CurPlaying();
                }

                // Any non-empty _systemNextValueName on the item data is appended as-is for every
                // family in this mode.
                if (_item.ITEM_DATA._systemNextValueName != "")
                {
                    _InfoPrice += _item.ITEM_DATA._systemNextValueName;
                }

                if (_itemSubFamily == _item_subFamily.ResourcePoint)
                {
                    if (_item._interactBuild != null)
                    {
                        _InfoPrice = _InfoPrice + " " + _item._interactBuild._root.GetComponent<A_WorldPOIProgress>().POI.GetManagmentInfoForBuildInteract();
                    }
                }
            }


            // This is the inventory-label mode. A percentage is added only when both capacities
            // are positive, and shot weapons show loaded ammo against the material's AmmoCapacity.
            if (_toInventory == true && _disableName == true)
            {

                if (_MaxCapacity > 0 && _CurrCapacity > 0) _InfoPrice = _InfoPrice + (" (" + (_CurrCapacity / (_MaxCapacity / 100)).ToString(_F1) + "%)");

                if (_itemFamily == _item_Family.weapon)
                {
                    if (_itemData.AID_weaponSlotData != null)
                    {
                        if (_itemSubFamily == _item_subFamily.weapon_shot && _itemSpecialFamily != _item_subFamily.buildingTool)
                        {
                            _InfoPrice = _InfoPrice + (_itemData.AID_weaponSlotData._ammo.ToString("000") + " | " + _itemData.AID_ITEM_DATA.MAT_Bonus.AmmoCapacity.ToString("000"));
                        }
                    }
                    else
                    {
                        // When no weapon slot data exists yet, the loaded count is shown as 000.
                        if (_itemSubFamily == _item_subFamily.weapon_shot && _itemSpecialFamily != _item_subFamily.buildingTool)
                        {
                            _InfoPrice = _InfoPrice + ("000 | " + _itemData.AID_ITEM_DATA.MAT_Bonus.AmmoCapacity.ToString("000"));
                        }
                    }
                }



            }

            // Quest items use the first quest's name as the title. In info-only mode they show the
            // translated item name as the info instead.
            if (_itemFamily == _item_Family.Quest)
            {
                if (_item != null)
                {
                    if (!_disableName) _correctName = _item.ITEM_DATA.QUESTs[0].Q_NAME;
                    if (_disableName) _InfoPrice = _name;

                }
            }

            if (_itemFamily == _item_Family.Reputation)
            {
                if (_item != null)
                {
                    _correctName = _item.ITEM_DATA.FACTION.GetName();
                    _InfoPrice = "";
                }

                if (_itemData != null)
                {
                    _correctName = _itemData.AID_ITEM_DATA.FACTION.GetName();
                    _InfoPrice = "";
                }


                // ITEM_DATA is checked last, so when it is set its faction name overrides the ones
                // taken from the world item or the record. Reputation entries never carry info
                // text.
                if (ITEM_DATA != null)
                {
                    _correctName = ITEM_DATA.FACTION.GetName();
                    _InfoPrice = "";
                }
            }

            // In info-only modes the name is blanked, so only the info text is returned.
            if (_disableName == true) _correctName = "";

            _correctName = _correctName + _InfoPrice;

            return _correctName;
        }

        /// <summary>
        /// An item matches only if it uses the same item data asset as the requirement. Fluid
        /// containers must also hold the required liquid. When that liquid is not None, the
        /// container must also be exactly full, with CurCapacity equal to MaxCapacity. Items that
        /// are not fluid containers match on the asset alone.
        /// </summary>
        public static bool CompareItemForCraft(A_ItemData _inInventory, _wo_interact_required_item _req)
        {
            bool _bool = false;

            if (_inInventory.AID_ITEM_DATA == _req._item)
            {
                if (_req._item._itemFamily == _item_Family.fluidContainer)
                {
                    if (_inInventory.AID_liquidType == _req._Liquid)
                    {
                        if (_req._Liquid == _liquidType.None)
                        {
                            _bool = true;
                        }
                        else
                        {
                            if (_inInventory.AID_CurCapacity == _inInventory.AID_MaxCapacity)
                            {
                                _bool = true;
                            }
                            else
                            {
                                _bool = false;
                            }
                        }
                    }
                    else
                    {
                        _bool = false;
                    }
                }
                else
                {
                    _bool = true;
                }
            }

            return _bool;
        }

    }
}
