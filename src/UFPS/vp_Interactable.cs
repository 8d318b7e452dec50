// The game's own half of vp_Interactable (the stock half stands in stubs/UFPS): the members the game
// added to the asset's interactable. At Start the interactable finds its core, its root (itself or
// a parent) and its item (under that root) and, unless _createDynamicData is off (a dropped item
// keeps the values copied from the backpack), sets the item's world values from its SO data. Wait
// finishes a take: after the delay it puts the item into the player's backpack (a global resource into
// the global resources) when asked, and removes the object from the world, keeping the save record in
// step. Build marks the interaction done; A_InteractBuild does the real building.
using System.Collections;
using UnityEngine;
using A_Game;

public partial class vp_Interactable
{
    [Header("Game")]
    public A_Item ITEM;
    public A_GameCore CORE;
    public bool _done;
    public bool _on;
    public bool interactNotPosibleNow;
    public bool _createDynamicData = true;
    public bool _instantInteract;
    public GameObject _root;
    public GameObject MyModel;
    public SO_Item_Data OverideBuildItem;
    public A_QuestGiver MyQuestTabule;

    bool _finishing;

    partial void GameStart()
    {
        if (CORE == null) CORE = RenroRix_tool_vars.GetCore();
        // The root is this object or one of its parents; the item lives under that root.
        if (_root == null || !transform.IsChildOf(_root.transform)) _root = gameObject;
        if (ITEM == null || !ITEM.transform.IsChildOf(_root.transform))
            ITEM = GetComponentInParent<A_Item>() ?? _root.GetComponentInChildren<A_Item>() ?? ITEM;
        if (_createDynamicData && ITEM != null && ITEM.ITEM_DATA != null) ITEM.SetDynamicWOVarsFromSO();
    }

    public virtual bool Build(bool _playFX = true)
    {
        _done = true;
        return true;
    }

    // _time: delay before finishing (none after an instant interact, as when picking up from the
    // inventory); _remove: take the object out of the world; _addToInventory: put ITEM (x Units)
    // into the player's backpack or global resources first (credits and blueprints are counted by the caller).
    public void Wait(float _time, bool _remove, bool _addToInventory)
    {
        if (_finishing) return;
        _finishing = _remove;
        if (_remove) _done = true;
        if (_instantInteract) _time = 0f;
        _instantInteract = false;
        StartCoroutine(WaitFinish(_time, _remove, _addToInventory));
    }

    IEnumerator WaitFinish(float _time, bool _remove, bool _addToInventory)
    {
        if (_time > 0f) yield return new WaitForSeconds(_time);
        if (CORE == null) CORE = RenroRix_tool_vars.GetCore();

        // A global resource has its own store (Take leaves it out of the backpack's room check).
        if (_addToInventory && ITEM != null && CORE != null)
            (ITEM.ITEM_DATA._itemFamily == _item_Family.globalResource ? CORE.UI.GlobalResources : CORE.UI.PlayerBackpack).AddToInventory(true, ITEM.CreateNewItemData(CORE), 0f, ITEM.Units);

        if (!_remove) yield break;

        GameObject root = _root != null ? _root : gameObject;
        A_SaveWorldProps save = root.GetComponent<A_SaveWorldProps>();
        if (save != null && save._propsData != null && CORE != null)
        {
            // A dropped prop is only in the save list, so its record goes; a placed prop stays
            // recorded as done (taken).
            if (save._propsData.SAVE_itsDropedProps) CORE.ENV.DeleteWorldDropedPropsWO(this);
            else save._propsData.SAVE_done = true;
        }
        Destroy(root);
    }
}
