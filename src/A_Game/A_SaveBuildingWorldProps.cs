/*
 * Saves a placed building prop to the environment store once it has a real position and the core
 * reports ready, and Destroy later deletes that record. Awake caches the building's _dontRemove
 * flag. Update then refreshes a raft prop's position ID every frame, keeps a storage box
 * undeletable while it holds items, and runs the save once, after which _ready skips the rest.
 */
using UnityEngine;
using A_Core;
using A_Core.Extension.PlayMaker;
using uConstruct;

namespace A_Game
{
    public class A_SaveBuildingWorldProps:MonoBehaviour
    {
        [Header("SetUp")]
        public A_GameCore CORE;
        public BaseBuilding _currentBuilding;
        public A_Item _item;
        public vp_Interactable _interact;
        public bool _loadData = true;
        public bool _itsRaftProps = false;

        [Header("Runtime")]
        public int ID;
        public int instanceID;

        public bool _ready = false;
        public bool _readyForGame = false;
        public bool _notSavedToUc = false;
        public bool _itsNotPartOfBuildingSystem = false;

        [Header("Data")]
        public string World_PosID;
        public Vector3 _pos;
        public Quaternion _rot;

        public A_WorldObjectProps _meSavedata;

        private bool _dontRemoveCache;

        void Awake()
        {
            instanceID = this.gameObject.GetInstanceID();
            // Kept so the storage-box rule in Update can restore the prefab's own setting once the
            // box empties, instead of leaving the flag stuck at true.
            _dontRemoveCache = _currentBuilding._dontRemove;
        }

        void Update()
        {
            if (_itsRaftProps && !_currentBuilding._dontSaveUc && _ready && CORE != null)
            {
                World_PosID = _meSavedata.SAVE_World_PosID = CORE.ENV.CreateWorld_PosID(this.gameObject, true, this);
            }

            if (_item.ITEM_DATA._itemSubFamily == _item_subFamily.storageBox && _ready)
            {
                // For example, a box whose prefab allows removal is protected while it holds three
                // entries and can be removed again at zero.
                _currentBuilding._dontRemove = _item.DATA.Count > 0 || _dontRemoveCache; 
            }

            if (_ready) return;
            if (!_loadData) return;

            // OBJECT NOT READY !
            if (_itsNotPartOfBuildingSystem && !_readyForGame) _currentBuilding.ActivateColliders(true);
            _pos = this.gameObject.transform.position;

            // A position still at the origin counts as not yet placed, so the save waits for a
            // later frame.
            if (_pos != RenroRix_tool_vars.Vector3zero)
            {
                if (CORE == null) CORE = RenroRix_tool_vars.GetCore();
                // With no core there is nowhere to save; marking the prop ready stops the retry on
                // every frame.
                if (CORE == null) { _ready = true; return; }
                if(CORE.A_CORE.READY) Save();
            }
        }

        public bool Save()
        {
            _ready = true;
            _readyForGame = true;
            // Local position and rotation are stored, unlike the world position tested in Update.
            _pos = this.gameObject.transform.localPosition;
            _rot = this.gameObject.transform.localRotation;
            ID = _currentBuilding.prefabID;
            return CORE.ENV.SaveBuildingPropsWO(this);
        }
        public bool Destroy()
        {
            return CORE.ENV.DeleteBuildingPropsWO(this);
        }
    }
}
