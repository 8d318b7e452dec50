/*
 * Defines the item asset filled in through the Unity inspector, and turns it into runtime item
 * records and trade prices. CreateNewItemDataFromSO copies identity, durability and capacity into
 * a new A_ItemData and links the record back to this asset. It then sets liquid contents, either
 * randomly or to full capacity. Awake gives each asset a GUID-based SystemID the first time it
 * loads without one. CompileBuyPrice builds a six-slot price array, which CompileSellPrice reuses
 * and rescales by condition and a game-wide sell divisor. The serializable action classes at the
 * end describe world, hold and inventory interactions and share one item-entry type for what they
 * need and return.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    /// <summary>
    /// Adds this asset to the project's Create menu; CreateNewItemDataFromSO stores the asset
    /// itself in each record it builds, so all those records share this definition.
    /// </summary>
    [CreateAssetMenu(fileName = "Item", menuName = "GAME Scriptable Objects/New Item", order = 1)]
    public class SO_Item_Data : ScriptableObject
    {
        public string _systemName;
        public string _systemNextValueName;
        [Header("Base")]
        public string ID = "";
        public string SystemID = "";
        [TextArea]
        public string _systemDescription;
        public _item_Family _itemFamily;
        /// <summary>
        /// Read by ExistIco and GetIco only when _fromGlobalRes is true, so it must be assigned
        /// before those calls take that path.
        /// </summary>
        public SO_Item_Data _globalResources;
        public _item_subFamily _itemSubFamily;
        public _item_subFamily _itemSpecialFamily;
        public _item_subFamily _itemSpecialFamilySub;
        public _sound_family _soundFamily;

        public bool consumeDurability;

        /// <summary>
        /// Base unit price. CompileBuyPrice raises anything below 3 to 3, and GetCarSellValue
        /// derives a vehicle's resale value from it.
        /// </summary>
        public int PriceBuy;
        public int PriceBuyOneItemStackUnits = 1;

        public List<SO_Item_Data> _returnFromCraft = new List<SO_Item_Data>();

        [Header("Base Material")]
        public _liquidType _liquid;
        public _material MAT_Main;
        public _material_spec MAT_Sub;
        public SO_ItemMaterialBonus MAT_Bonus;
        
        [Header("World Object - Base")]
        public GameObject Prefab;
        public bool _respawn = false;
        public float _respawnTime;
        [Range(0, 100)]
        public int _wo_units = 1;
        /// <summary>
        /// Starting durability copied into every new runtime record.
        /// </summary>
        public float Durability = 100;
        /// <summary>
        /// A value of 0 or less skips the random fill in CreateNewItemDataFromSO; a forced liquid
        /// fills a fluid container to exactly this amount.
        /// </summary>
        public float MaxCapacity;
        public bool CanStatck = true;
        /// <summary>
        /// Multiplies the stack prices in slots 1 and 3 of both price arrays, and is the value
        /// ItsStackLimit compares against 1.
        /// </summary>
        public int StackLimit = 20;
        public int StorageDefaultCapacity;
        public int StorageMaxCapacity;

        [Header("World Object - PickUp Logic")]
        public List<_wo_interact_action> InteractObject_Action;

        [Header("World Object - Hold Logic")]
        public bool _haveInteractToDiferendItem;
        public List<_wo_hold_object_action> HoldObject_Action;

        [Header("Interact Croshair")]
        public Sprite _baseInteractCroshair;

        [Header("Inventory")]
        public Sprite _ico;
        /// <summary>
        /// Makes ItsStackLimit report true whatever StackLimit holds; GetStackLimit still returns
        /// StackLimit.
        /// </summary>
        public bool unlimitedStack;
        public List<_inventory_object_action> Inventory_Action;

        [Header("Scrap")]
        public SO_ScrapData _scrapData;

        [Header("Random Storage")]
        public SO_RandomStorage _randomStorageData;

        [Header("Car")]
        public float FuelMaxCapacity;
        
        [Header("Blueprints")]
        public bool requireLearn;
        public int requireLearnCost = 1;
        
        [Header("Quest")]
        public List<SO_Quest> QUESTs = new List<SO_Quest>();

        [Header("Special liquid setup")]
        public Sprite _ico_Water;
        [Header(" - Water Salt")]
        public SO_ItemMaterialBonus MAT_Bonus_WaterSalt;
        public Sprite _ico_WaterSalt;
        [Header(" - Gas")]
        public SO_ItemMaterialBonus MAT_Bonus_WaterGas;
        public Sprite _ico_WaterGas;

        [Header("Reputation")]
        public SO_Faction FACTION;

        [Header("Car Special")]
        public SO_SkillUp CAR_SCRAP_SKILLUP;

        [Header("Special Craft Reward")]
        public bool _haveSpecialCraftRewardData;
        public SO_Faction SCR_ItemForReputation;
        public float SCR_ItemReputationValue;
        public SO_Faction SCR_Reputation;

        [Header("Special Perk Item")]
        public SO_Perks PERK;



        /// <summary>
        /// Builds a fresh runtime record from this asset. A null CORE leaves the record's ID
        /// unassigned, and a null _inventory leaves AID_ImIn unset. In random mode, a container
        /// with MaxCapacity 30 gets a capacity between 0 and 10. Outside random mode, the asset's
        /// _liquid and the LIQUID argument each fill a fluid container to MaxCapacity.
        /// </summary>
        public A_ItemData CreateNewItemDataFromSO(A_GameCore CORE, _liquidType LIQUID = _liquidType.None, A_ActualWeaponsList _weaponList = null, A_Inventory _inventory = null, int _units = 0, bool _randomData = false)
        {
            A_ItemData resultData = new A_ItemData();
            if (CORE != null)
            {
                resultData.ID = CORE.GetNewItemID();
            }
            resultData.CORE_ITEM_ID = ID;
            resultData.AID_ITEM_DATA = this;
            resultData.AID_sysName = _systemName;
            resultData.AID_Durability = Durability;
            // Starts empty; only the liquid branches below change it.
            resultData.AID_CurCapacity = 0;
            resultData.AID_MaxCapacity = MaxCapacity;
            resultData.AID_Units = _units;
            
            resultData.AID_weaponSlotData = _weaponList;
            if (_inventory != null)
            {
                resultData.AID_ImIn = _inventory;
            }

            if (_randomData)
            {
                if (MaxCapacity > 0)
                {
                    resultData.AID_CurCapacity = Random.Range(0, MaxCapacity / 3);
                }
                // A liquid type is set only when the roll left something in a fluid container; an
                // empty roll leaves AID_liquidType untouched.
                if (_liquid == _liquidType.None && resultData.AID_ITEM_DATA._itemFamily == _item_Family.fluidContainer && resultData.AID_CurCapacity > 0)
                {
                    resultData.AID_liquidType = _A_GameLogic.DefineRandomLiquidType();
                }
                else if (_liquid != _liquidType.None && resultData.AID_ITEM_DATA._itemFamily == _item_Family.fluidContainer && resultData.AID_CurCapacity > 0)
                {
                    resultData.AID_liquidType = _liquid;
                }
            }
            if(!_randomData && _liquid != _liquidType.None && resultData.AID_ITEM_DATA._itemFamily == _item_Family.fluidContainer)
            {
                resultData.AID_liquidType = _liquid;
                resultData.AID_CurCapacity = MaxCapacity;
            }
            // Runs after the _liquid block, so an explicit LIQUID argument overrides the asset's
            // own _liquid when both are given.
            if (!_randomData && LIQUID != _liquidType.None && resultData.AID_ITEM_DATA._itemFamily == _item_Family.fluidContainer)
            {
                resultData.AID_liquidType = LIQUID;
                resultData.AID_CurCapacity = MaxCapacity;
            }

            return resultData;
        }

        /// <summary>
        /// Unity calls Awake when the asset is created or loaded. A blank SystemID gets a new GUID,
        /// and ID takes that GUID only if ID is blank too, so an asset with a hand-written ID keeps
        /// it while still gaining a SystemID.
        /// </summary>
        private void Awake()
        {
            if (SystemID == "")
            {
                SystemID = System.Guid.NewGuid().ToString();
                if (ID == "")
                {
                    Debug.Log("Create NEW ID for: " + _systemName);
                    ID = SystemID;
                }

            }
        }

        /// <summary>
        /// Prices come from the ITEM argument, not from this asset. Slot 0 is the unit price,
        /// floored at 3; every other slot multiplies it or its trader-scaled version. Example:
        /// PriceBuy 2, StackLimit 20, _TraderKoef 1.5 and _units 4 give 3, 60, floor(4.5)=4, 80,
        /// 16, 12.
        /// </summary>
        public int[] CompileBuyPrice(SO_Item_Data ITEM, int _units, float _TraderKoef)
        {
            int[] _prices = new int[6];
            // 0 = 1
            // 1 = stack
            // 2 = kurz 1
            // 3 = kurz stack
            // 4 = kurz units
            // 5 = units
            _prices[0] = 0;
            _prices[1] = 0;
            _prices[2] = 0;
            _prices[3] = 0;
            _prices[4] = 0;
            _prices[5] = 0;


            _prices[0] = Mathf.Max(3, ITEM.PriceBuy);
            _prices[1] = _prices[0] * ITEM.StackLimit;
            _prices[2] = Mathf.FloorToInt(_prices[0] * _TraderKoef);
            _prices[3] = _prices[2] * ITEM.StackLimit;
            _prices[4] = _prices[2] * _units;
            _prices[5] = _prices[0] * _units;

            return _prices;
        }

        /// <summary>
        /// Takes the buy array only for its layout. Every slot is recomputed from a new slot 0: the
        /// buy unit price, reduced by condition, then divided by GAME_SETUP.Trader_priceSellReduce
        /// and floored. Example: a buy unit of 50 with _damage 40 becomes 20, and a divisor of 2
        /// gives 10, so the stack slot is 10 × StackLimit.
        /// </summary>
        public int[] CompileSellPrice(SO_Item_Data ITEM, float _damage, int _units, float _TraderKoef, A_GameCore CORE)
        {
            int[] _prices = CompileBuyPrice(ITEM, _units, _TraderKoef);

            _prices[0] = ApplyDamaheToPrice(_prices[0], _damage);
            _prices[0] = Mathf.FloorToInt(_prices[0] / CORE.GAME_SETUP.Trader_priceSellReduce);
            _prices[1] = _prices[0] * ITEM.StackLimit;
            _prices[2] = Mathf.FloorToInt(_prices[0] * _TraderKoef);
            _prices[3] = _prices[2] * ITEM.StackLimit;
            _prices[4] = _prices[2] * _units;
            _prices[5] = _prices[0] * _units;

            return _prices;
        }

        /// <summary>
        /// Treats damage as remaining condition out of 100. The price drops by (100 − damage)
        /// percent, capped at a 90% cut, and is rounded up. Example: price 50 with damage 40 loses
        /// 60% and gives 20; damage 0 loses only 90% and gives 5; damage 100 keeps 50.
        /// </summary>
        public int ApplyDamaheToPrice(int price, float damage)
        {
            float _cdivid = price;
            damage = 100 - damage;

            _cdivid -= (_cdivid / 100) * (Mathf.Min(90, damage));

            return Mathf.CeilToInt(Mathf.Max(0, _cdivid));
        }

        /// <summary>
        /// True when a slot can hold more than one unit: either unlimitedStack is set or StackLimit
        /// is above 1.
        /// </summary>
        public bool ItsStackLimit()
        {
            if (unlimitedStack)
            {
                return true;
            }
            if (StackLimit > 1)
            {
                return true;
            }
            return false;
        }

        public int GetStackLimit()
        {
            return StackLimit;
        }

        /// <summary>
        /// Checks only the base _ico, on this asset or on _globalResources; the liquid sprites are
        /// not considered.
        /// </summary>
        public bool ExistIco(bool _fromGlobalRes = false)
        {
            if (_fromGlobalRes)
            {
                if (_globalResources._ico == null)
                {
                    return false;
                }
            }
            else
            {
                if (_ico == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks SaltWater, Gas and Water in turn against their sprites. It falls back to the base
        /// _ico when that liquid has no sprite or the liquid is any other type, so the result can
        /// be null if _ico is unset.
        /// </summary>
        public Sprite GetIco(_liquidType _liquidValue, bool _fromGlobalRes = false)
        {
            if (_fromGlobalRes)
            {
                if (_liquidValue == _liquidType.SaltWater && _globalResources._ico_WaterSalt != null)
                {
                    return _globalResources._ico_WaterSalt;
                }
                if (_liquidValue == _liquidType.Gas && _globalResources._ico_WaterGas != null)
                {
                    return _globalResources._ico_WaterGas;
                }
                if (_liquidValue == _liquidType.Water && _globalResources._ico_Water != null)
                {
                    return _globalResources._ico_Water;
                }
                return _globalResources._ico;
            }
            else
            {
                if (_liquidValue == _liquidType.SaltWater && _ico_WaterSalt != null)
                {
                    return _ico_WaterSalt;
                }
                if (_liquidValue == _liquidType.Gas && _ico_WaterGas != null)
                {
                    return _ico_WaterGas;
                }
                if (_liquidValue == _liquidType.Water && _ico_Water != null)
                {
                    return _ico_Water;
                }
                return _ico;
            }
        }

        /// <summary>
        /// Starts from PriceBuy / 2.5 with a floor of 100, then removes _veh.curDamage percent,
        /// capped at 90%, and rounds up. Unlike ApplyDamaheToPrice, the damage value itself is the
        /// cut. Example: PriceBuy 1000 gives 400, and curDamage 25 leaves 300; PriceBuy 100 gives
        /// the floor of 100.
        /// </summary>
        public int GetCarSellValue(A_VehicleMain _veh)
        {
            float _cdivid = Mathf.Max(100, (float)PriceBuy / 2.5f);
            _cdivid -= (_cdivid / 100) * (Mathf.Min(90, _veh.curDamage));
            return Mathf.CeilToInt(Mathf.Max(0, _cdivid));
        }

        public int GetCarBuyValue()
        {
            return PriceBuy;
        }

    }

    /// <summary>
    /// One world-object interaction bound to a key. _requiredItems lists what it needs and
    /// _returnItems what it gives back, both as _wo_interact_required_item entries.
    /// </summary>
    [System.Serializable]
    public class _wo_interact_action
    {
        public bool _holdAction;
        public _wo_actionSystemName _sysName;
        public _input_key _key;
        public int Price;
        [Header("Action Required Items")]
        public bool _anyRequire;
        [Header("Skill up")]
        public SO_SkillUp _skillUpData;
        public float _timeToFinishAction = 0.1f;
        
        public List<_wo_interact_required_item> _requiredItems = new List<_wo_interact_required_item>();

        [Header("Action return Items")]
        public List<_wo_interact_required_item> _returnItems = new List<_wo_interact_required_item>();
    }


    /// <summary>
    /// Entry type shared by the required and returned item lists here and by the reward lists in
    /// SO_POIs.
    /// </summary>
    [System.Serializable]
    public class _wo_interact_required_item
    {
        public SO_Item_Data _item;
        public int _units;
        public GameObject or_prefab;
        public GameObject or_prefab_Snow;
        public bool _unitsAll;
        public _liquidType _Liquid;
        public Vector3 _specialVector;
    }

    /// <summary>
    /// Action available while holding an object; it can name one required item or a required item
    /// family.
    /// </summary>
    [System.Serializable]
    public class _wo_hold_object_action
    {
        public _wo_actionSystemName _sysName;
        public _input_key _key;
        public bool _requiredAny;
        public _item_Family _requiredFamily;
        public SO_Item_Data _requiredItem;
        [Header("Skill up")]
        public SO_SkillUp _skillUpData;
        public float _timeToFinishAction = 0.1f;
    }

    /// <summary>
    /// Same shape as _wo_interact_action except that it has no Price field; used for actions listed
    /// on the inventory.
    /// </summary>
    [System.Serializable]
    public class _inventory_object_action
    {
        public bool _holdAction;
        public _inv_actionSystemName _sysName;
        public _input_key _key;
        [Header("Action Required Items")]
        public bool _anyRequire;
        [Header("Skill up")]
        public SO_SkillUp _skillUpData;
        public float _timeToFinishAction = 0.1f;

        public List<_wo_interact_required_item> _requiredItems = new List<_wo_interact_required_item>();

        [Header("Action return Items")]
        public List<_wo_interact_required_item> _returnItems = new List<_wo_interact_required_item>();
    }
}
