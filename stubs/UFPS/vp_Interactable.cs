// Stand-in for the UFPS asset's interactable base class (third-party, not in this repository): the
// player that last interacted, the interact distance, Start and the virtual TryInteract. The game
// added its own members to this class; they are the other half of this partial class, in
// src/UFPS/vp_Interactable.cs, and GameStart is where the game's Start work runs.
using UnityEngine;

public partial class vp_Interactable : MonoBehaviour
{
    public float InteractDistance;
    protected vp_PlayerEventHandler m_Player;

    protected virtual void Start() { GameStart(); }

    partial void GameStart();

    public virtual bool TryInteract(vp_PlayerEventHandler player)
    {
        if (m_Player == null) m_Player = player;
        return false;
    }
}
