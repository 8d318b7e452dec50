/*
 * Runs a planter box with fixed slots. Once the save object is ready, it rebuilds each slot from
 * saved item data. After that, every frame it ages and dries each planted crop and pushes the
 * results to the slot's interactable item and its plant models. PlantNew and RemovePlant add or
 * drop entries in SAVE_B._item.DATA, the list the per-frame pass walks, and each entry's AID_Units
 * holds the index of its slot in PLANTS_SLOTS.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_FieldBox : MonoBehaviour
    {
        [Header("SetUp")]
        public A_Item ITEM;
        public A_SaveBuildingWorldProps SAVE_B;
        public SO_Item_Data EMPTY_Plant;

        /// <summary>
        /// Both rates are per in-game day; UpdateStats turns them into per-second amounts.
        /// </summary>
        [Range(0, 100)] public float GROW_perDay = 33;
        [Range(0, 100)] public float WATER_perDay = 90;

        public List<A_FieldBoxSlots> PLANTS_SLOTS = new List<A_FieldBoxSlots>();

        [System.Serializable] public class A_FieldBoxSlots
        {
            public vp_Interactable INTERACT;
            public A_FieldPropsData PROPS;
            public A_ItemData ITEM_DATA;
        }

        [Header("Runtime")]
        public bool _paused = false;
        public bool _loaded = false;

        void Update()
        {
            if (SAVE_B._readyForGame == false) { return; }
            if (_loaded == false) 
            {
                // CompileLoadData always returns true, so loading happens on the first frame after
                // SAVE_B is ready and growth starts on the next frame.
                if (CompileLoadData() == true)
                {
                    _loaded = true;
                }
                return; 
            }

            if (_paused == true) { return; }

            CompileStavPlodin();
        }

        public bool PlantNew(vp_Interactable _interact, SO_Item_Data _new)
        {
            _paused = true;

            int _i = 0;
            foreach (A_FieldBoxSlots _slot in PLANTS_SLOTS)
            {
                if(_slot.INTERACT == _interact)
                {
                    A_ItemData _ITEMD = _new.CreateNewItemDataFromSO(SAVE_B.CORE);
                    // The slot index is stored so saved data can be matched back to this slot on
                    // load and in the growth pass.
                    _ITEMD.AID_Units = _i;
                    // Durability counts down as the plant grows: 100 shows the small model and 0
                    // the large one.
                    _ITEMD.AID_Durability = 100;
                    _ITEMD.AID_CurCapacity = 0;
                    _slot.ITEM_DATA = _ITEMD;

                    _slot.INTERACT.ITEM.ITEM_DATA = _new;
                    _slot.INTERACT.ITEM.Durability = 100;
                    _slot.INTERACT.ITEM.CurCapacity = 0;
                    _slot.INTERACT.ITEM.MaxCapacity = _new.MaxCapacity;

                    SAVE_B._item.DATA.Add(_ITEMD);
                    _slot.PROPS.ActiveProps(_new);
                    break;
                }
                _i++;
            }

            _paused = false;

            return true;
        }

        public bool RemovePlant(vp_Interactable _interact)
        {
            _paused = true;
            foreach(A_FieldBoxSlots _slot in PLANTS_SLOTS)
            {
                if(_slot.INTERACT == _interact)
                {
                    SAVE_B._item.DATA.Remove(_slot.ITEM_DATA);
                    _slot.ITEM_DATA = null;
                    _slot.INTERACT.ITEM.ITEM_DATA = EMPTY_Plant;
                    _slot.INTERACT.ITEM.Durability = 100;
                    _slot.INTERACT.ITEM.CurCapacity = 0;
                    _slot.INTERACT.ITEM.MaxCapacity = EMPTY_Plant.MaxCapacity;
                    _slot.PROPS.RemoveProps();
                    break;
                }
            }
            _paused = false;

            return true;
        }

        private void CompileStavPlodin()
        {
            if (_paused == true) { return; }
            foreach (A_ItemData _ITEM_DATA in SAVE_B._item.DATA)
            {
                if (_paused == true) { return; }

                // Reads the current water level from the interactable item, so any change made to
                // it since the last frame becomes the starting value here.
                _ITEM_DATA.AID_CurCapacity = PLANTS_SLOTS[_ITEM_DATA.AID_Units].INTERACT.ITEM.CurCapacity;

                // Growth speeds up with water, since each water unit adds 10 per day. Example with
                // a 24-minute day (1440 s), GROW_perDay 33 and no water: 33 / 1440 ≈ 0.023 per
                // second, so 100 reaches 0 after about 3 in-game days.
                _ITEM_DATA.AID_Durability -= UpdateStats(GROW_perDay + (_ITEM_DATA.AID_CurCapacity * 10)) * Time.deltaTime;
                _ITEM_DATA.AID_Durability = Mathf.Max(0, _ITEM_DATA.AID_Durability);

                // Water loss scales with capacity: with AID_MaxCapacity 50 the divisor is 100 / 50
                // = 2, so 90 / 2 = 45 units drain per day.
                _ITEM_DATA.AID_CurCapacity -= UpdateStats(WATER_perDay / (100 / _ITEM_DATA.AID_MaxCapacity)) * Time.deltaTime;
                _ITEM_DATA.AID_CurCapacity = Mathf.Max(0, _ITEM_DATA.AID_CurCapacity);

                PLANTS_SLOTS[_ITEM_DATA.AID_Units].PROPS.UpdateProps(_ITEM_DATA.AID_Durability);
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].INTERACT.ITEM.Durability = _ITEM_DATA.AID_Durability;
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].INTERACT.ITEM.CurCapacity = _ITEM_DATA.AID_CurCapacity;
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].INTERACT.ITEM.MaxCapacity = _ITEM_DATA.AID_ITEM_DATA.MaxCapacity;
            }

        }
        /// <summary>
        /// Converts a per-day amount to per-second by dividing by the day length in seconds;
        /// multiplied by Time.deltaTime it gives this frame's share.
        /// </summary>
        private float UpdateStats(float _var)
        {
            return _var / (SAVE_B.CORE.A_CORE.TOD_TIME.DayLengthInMinutes * 60);
        }

        private bool CompileLoadData()
        {

            foreach (A_ItemData _ITEM_DATA in SAVE_B._item.DATA)
            {
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].INTERACT.ITEM.ITEM_DATA = _ITEM_DATA.AID_ITEM_DATA;
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].ITEM_DATA = _ITEM_DATA;
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].INTERACT.ITEM.Durability = _ITEM_DATA.AID_Durability;
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].INTERACT.ITEM.CurCapacity = _ITEM_DATA.AID_CurCapacity;
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].INTERACT.ITEM.MaxCapacity = _ITEM_DATA.AID_ITEM_DATA.MaxCapacity;
                PLANTS_SLOTS[_ITEM_DATA.AID_Units].PROPS.ActiveProps(_ITEM_DATA.AID_ITEM_DATA);
            }

            return true;
        }
    }
}
