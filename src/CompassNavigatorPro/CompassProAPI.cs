/*
 * Declares a parameterless callback type for compass heartbeat events.
 */
using UnityEngine;

namespace CompassNavigatorPro
{
    public delegate void OnHeartbeatEvent();
}
