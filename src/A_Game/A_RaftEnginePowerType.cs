/*
 * Lists the ways a raft can be powered; None is 0 and so the default.
 */
using UnityEngine;
using A_Core;

namespace A_Game
{
    public enum A_RaftEnginePowerType
    {
        None, Sail, Engine
    }
}
