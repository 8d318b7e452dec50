/*
 * An internal interface marking objects with a read-only ignore flag for physics.
 */
using UnityEngine;

namespace uConstruct.Core.Physics
{
    interface IUTCPhysicsIgnored
    {
        bool ignore { get; }
    }
}
