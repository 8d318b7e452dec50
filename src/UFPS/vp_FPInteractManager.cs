// The game's own half of vp_FPInteractManager (the stock half stands in stubs/UFPS): the public
// _m_CanInteract the game added, which shows whether the player is looking at an interactable
// (the building system gives way to interaction while it is true).
public partial class vp_FPInteractManager
{
    public bool _m_CanInteract => m_CanInteract;
}
