/*
 * Keeps a world prop's item and interaction state in a saved record. Start builds a position ID
 * from where the prop spawned. Update waits for the core, asks the environment to load the record
 * until that succeeds, and then copies the live state into the record on every frame.
 * CompileSavedData applies a loaded record back to the item and rebuilds the prop when it is done,
 * and Destroy removes the record.
 */
using UnityEngine;
using A_Core;
using A_Core.Extension.PlayMaker;

namespace A_Game
{
    public class A_SaveWorldProps:MonoBehaviour
    {
        [Header("SetUp")]
        public A_GameCore CORE;
        public A_Item _item;
        public vp_Interactable _interactable;
        public bool itsGARAGEprops = false;

        [Header(" - Liquid")]
        public bool _doplnujeseLiquidPrubezne = false;
        public float _liquidPerDay = 1f;
        /// <summary>
        /// The day on which liquid was last added; it is set at load, so the first increase waits
        /// for the next day.
        /// </summary>
        int _curDay;

        [Header("Data")]
        public string World_PosID;
        public Vector3 _pos;

        public A_WorldObjectProps _propsData;
        public bool _paused;
        public bool _loaded;

        [Header("Dev")]
        public bool _debug;

        private Vector3 _cacheDropPos = RenroRix_tool_vars.Vector3zero;

        private void Start()
        {
            _pos = this.transform.position;
            if (CORE == null) CORE = RenroRix_tool_vars.GetCore();
            World_PosID = CORE.ENV.CreateWorld_PosID(this.gameObject, false, null);
        }

        void Update()
        {
            if (_paused) return;
            if (_loaded)
            {
                SaveProcess();
                return;
            }
            if (!CORE.A_CORE.READY) return;

            // LoadData is tried on every frame until the environment reports success; only then do
            // saving and day counting begin.
            if (CORE.A_CORE.READY && !_loaded && LoadData())
            {
                _loaded = true;
                _curDay = CORE.A_CORE.Day;
            }
            

        }

        public bool LoadData()
        {
            if (_debug) Debug.Log("LoadData() # _loaded:" + _loaded);
            return CORE.ENV.LoadWorldPropsWO(this);
        }
        public void CompileSavedData()
        {
            if (_debug) Debug.Log("CompileSavedData() # _loaded:" + _loaded);
            _interactable._done = _propsData.SAVE_done;
            _item.Durability = _propsData.SAVE_Durability;
            _item.Units = _propsData.SAVE_Units;
            _item.CurCapacity = _propsData.SAVE_CurCapacity;
            _item.MaxCapacity = _propsData.SAVE_MaxCapacity;
            _item._liquid = _propsData.SAVE_liquid;
            _item.SwapLiquidPrefab();

            // Garage props build from their done flag alone and zero the world ID. Other props
            // build only when the saved world ID matches the current zone's ID.
            if (itsGARAGEprops)
            {
                _propsData.SAVE_WORLD_ID = 0; // ID is irelevant, saved in garage
                if (_interactable._done) _interactable.Build(false);
                
            }
            else if( _interactable._done && _propsData.SAVE_WORLD_ID == CORE.ZONE_SETUP.WORLD_ID)
            {
                _interactable.Build(false);
            }
        }

        private void SaveProcess()
        {
            _propsData.SAVE_done = _interactable._done;
            _propsData.SAVE_Units = _interactable.ITEM.Units;
            _propsData.SAVE_Durability = _interactable.ITEM.Durability;
            _propsData.SAVE_CurCapacity = _interactable.ITEM.CurCapacity;
            _propsData.SAVE_MaxCapacity = _interactable.ITEM.MaxCapacity;
            _propsData.SAVE_liquid = _interactable.ITEM._liquid;
            _propsData._root = _interactable._root;

            // A dropped prop can move, so its position ID and world position are rebuilt on every
            // frame rather than kept from Start.
            if (_propsData.SAVE_itsDropedProps)
            {
                _propsData.SAVE_World_PosID = World_PosID = CORE.ENV.CreateWorld_PosID(this.gameObject, false, null);
                _propsData.SAVE_pos = this.gameObject.transform.position;
            }

            // Generate Liquid
            if (_doplnujeseLiquidPrubezne && CORE.A_CORE.Day > _curDay)
            {
                _interactable.ITEM.CurCapacity += _liquidPerDay * (CORE.A_CORE.Day - _curDay); 
                _curDay = CORE.A_CORE.Day;
                _interactable.ITEM.CurCapacity = Mathf.Min(_interactable.ITEM.CurCapacity, _interactable.ITEM.MaxCapacity);
            }
            if(itsGARAGEprops)
                _propsData.SAVE_WORLD_ID = 0; // ID is irelevant, saved in garage
        }

        public bool Destroy()
        {
            if (_debug) Debug.Log("Destroy() # _loaded:" + _loaded);
            return CORE.ENV.DeleteWorldPropsWO(this);
        }
    }
}
