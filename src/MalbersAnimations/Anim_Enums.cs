/*
 * Enumerations for animator messages, update timing, weapon holders, waypoint terrain and input
 * triggers.
 */
using System;
using UnityEngine;

namespace MalbersAnimations
{
    public enum TypeMessage { Bool,Int,Float,String,Void , IntVar, Transform }
    public enum StateTransition { First ,  Last }
    /// <summary>
    /// Values 1, 2 and 4 are distinct powers of two, so each one occupies its own bit.
    /// </summary>
    public enum UpdateMode { Update = 1 , FixedUpdate = 2, LateUpdate = 4 }

    public enum WeaponHolder { None,Left, Right , Back }
    public enum WayPointType { Ground, Air, Water }

    public enum InputButton { Press , Down, Up, LongPress, DoubleTap }
    public enum InputType { Input, Key }

}
