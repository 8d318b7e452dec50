// The game's own half of vp_FPInteractManager (the stock half stands in stubs/UFPS): the public
// _m_CanInteract the game added, which shows whether the player is looking at an interactable
// (the building system gives way to interaction while it is true). While the player looks at an
// interactable, its prompt shows and it gets TryInteract each frame, as the game's interactables read
// the action buttons themselves (A_PlayerInteract.CompileActions); looking away hides the prompt.
public partial class vp_FPInteractManager
{
    public bool _m_CanInteract => m_CanInteract;

    partial void Interact(bool focusChanged, ref bool handled)
    {
        A_Game.A_GameCore core = RenroRix_tool_vars.GetCore();
        if (core == null || core.PLAYER_INTERACT == null) return;
        handled = true;
        if (m_Focused != null) m_Focused.TryInteract(m_Player);
        if (m_Focused != null || focusChanged) core.PLAYER_INTERACT.ShowUI(m_Focused);
    }
}
