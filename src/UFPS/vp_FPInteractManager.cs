// The game's own half of vp_FPInteractManager (the stock half stands in stubs/UFPS): the public
// _m_CanInteract the game added, which shows whether the player is looking at an interactable
// (the building system gives way to interaction while it is true). While the player looks at an
// interactable, its prompt shows and it gets TryInteract each frame, as the game's interactables read
// the action buttons themselves (A_PlayerInteract.CompileActions), unless it is done; looking away hides the prompt.
// While the player holds an object (an A_InteractGrab picked up), it gets TryInteract instead when an
// action is pressed, and the interactable looked at past it is the target of its hold actions that need
// one (plant, water, refill: A_PlayerInteract.ShowUIforRequiredGO); with no such target the held
// object's own actions show (HideUI).
using UnityEngine;
using A_Game;

public partial class vp_FPInteractManager
{
    public bool _m_CanInteract => m_CanInteract;

    A_InteractGrab m_Held;

    partial void Interact(bool focusChanged, ref bool handled)
    {
        A_GameCore core = RenroRix_tool_vars.GetCore();
        if (core == null || core.PLAYER_INTERACT == null) return;
        handled = true;
        if (m_Held != null && !m_Held.m_IsGrabbed) m_Held = null;
        if (m_Held != null)
        {
            Hold(core);
            return;
        }
        if (m_Focused != null && (!m_Focused._done || Opened(m_Focused.ITEM))) m_Focused.TryInteract(m_Player);
        if (m_Focused is A_InteractGrab grab && grab.m_IsGrabbed) m_Held = grab;
        else if (m_Focused != null || focusChanged) core.PLAYER_INTERACT.ShowUI(m_Focused);
    }

    // A done interactable (taken, built) shows no prompt and takes no action (A_PlayerInteract.ShowUI), but an
    // opened random storage box.
    static bool Opened(A_Item item) => item != null && item.ITEM_DATA._itemSubFamily == _item_subFamily.storageBox && item.ITEM_DATA._itemSpecialFamily == _item_subFamily.random;

    void Hold(A_GameCore core)
    {
        Transform from = core.PLAYER_CAMERA.transform;
        vp_Interactable target = null;
        float nearest = InteractDistance;
        foreach (RaycastHit hit in Physics.RaycastAll(from.position, from.forward, InteractDistance))
        {
            vp_Interactable i = hit.collider.GetComponentInParent<vp_Interactable>();
            if (i != null && i != m_Held && i.enabled && i.ITEM != null && hit.distance <= nearest) { target = i; nearest = hit.distance; }
        }
        _wo_hold_object_action primary = null, secondary = null;
        if (target != null)
            foreach (_wo_hold_object_action action in m_Held.ITEM.ITEM_DATA.HoldObject_Action)
                if (action._requiredAny && (target.ITEM.ITEM_DATA == action._requiredItem || target.ITEM.ITEM_DATA._itemFamily == action._requiredFamily))
                {
                    if (action._key == _input_key.primary && primary == null) primary = action;
                    if (action._key == _input_key.secondary && secondary == null) secondary = action;
                }
        if (primary != null) core.PLAYER_INTERACT.ShowUIforRequiredGO(m_Held, target, primary, secondary);
        else core.PLAYER_INTERACT.HideUI(m_Held);
        // Asked with no action pressed, the held object is let go (A_PlayerInteract.CompileActions).
        if (vp_Input.GetButtonDown("PrimaryAction") || vp_Input.GetButtonDown("SecondaryAction") || core.PlayerController._input._inputAttack) m_Held.TryInteract(m_Player);
    }
}
