/*
 * Lists weapon states, with Default at 0 and so the state of an unset field.
 */
using UnityEngine;
using A_Core;

namespace A_Game
{
    public enum WepoanStates
    {
        Default, Zoom, Run, Reload
    }
}
