/*
 * Lets a damage source expose the direction of a hit and trigger damage.
 */
using UnityEngine;

namespace MalbersAnimations
{
    /// <summary>Indicates that the MDamage can be Deliver a Dettailed Damage Information: Hit Direction, Hit Source</summary>
    public interface IMDamage
    {
        /// <summary>Hit Direction that that received the damage</summary>
        Vector3 HitDirection { get; set; }

        void Damage();
    }
}
