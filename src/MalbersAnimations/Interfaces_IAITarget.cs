using MalbersAnimations.Utilities;
using System;
using UnityEngine;

namespace MalbersAnimations
{
    /// <summary>Interface for Waypoints and other Targets  for AI</summary>
    public interface IAITarget
    {
        ///<summary>Recomended distance to stop if this"IAITarget" will be the next target</summary>
        float StopDistance();
        /// <summary>Returns the position of this IAITarget</summary>
        Vector3 GetPosition();
    }

    /// <summary>
    /// The Waypoints that will be used on the Agent movement 
    /// </summary>
    public interface IWayPoint : IAITarget
    {
        /// <summary>Returns the Next Target.  </summary>
        Transform NextTarget();
        /// <summary>Reference to the WayPoint Transform</summary>
        Transform WPTransform { get; }
        /// <summary>The time that the Agent Should Stay here before moving to the next WayPoint</summary>
        float WaitTime { get; }
        /// <summary>Waypoint Type to Define what type of waypoint i am (Ground, Air, Water)</summary>
        WayPointType PointType { get; }
        /// <summary>When the agent has arrived to this waypoint the waypoint Execute a Invoke</summary>
        void TargetArrived(GameObject target);
    }
}
