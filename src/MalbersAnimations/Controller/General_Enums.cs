/*
 * Enumerations for controller states, stances, abilities and zones, plus general animation cycle,
 * axis direction and field colour options.
 */
using UnityEngine;

namespace MalbersAnimations.Controller
{
    public enum AffectStates {Inlcude,Exclude,None}
    public enum StanceAction { Enter , Exit, Toggle, Stay}
    public enum StateAction {Activate, AllowExit, ForceActivate, Enable, Disable}

    public enum AbilityStatus {PlayOneTime,HoldByInput,HoldByTime,Toggle}

    public enum ZoneType { Mode, State, Stance }

}

namespace MalbersAnimations
{
    public enum AnimCycle { None, Loop, Repeat, PingPong }
    public enum AxisDirection { None, Right, Left, Up, Down, Forward, Backward}

    /// <summary>
    /// Values start at 1, so the zero default matches neither Enter nor Exit.
    /// </summary>
    public enum EEnterExit { Enter = 1 , Exit = 2}

    public enum FieldColor {Red,Green,Blue,Magenta,Cyan,Yellow,Orange,Gray}
}
