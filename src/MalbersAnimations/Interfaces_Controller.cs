/*
 * Contracts for steering AI agents, aligning to targets, reading gravity, applying movement,
 * filtering hit layers, flagging aim targets and receiving animator behaviour messages. Callers
 * can reach a component through any of these without knowing its concrete class.
 */
using UnityEngine;

namespace MalbersAnimations
{
    /// <summary>
    /// SetTarget takes a Transform and SetDestination takes a world position, while Stop takes no
    /// argument.
    /// </summary>
    public interface IAIControl
    {
        void SetTarget(Transform target);

        void SetDestination(Vector3 PositionTarget);

        void Stop();
    }


    //THE NEW WAY TO CONTROL HOW THE ALIGN IS DONE ON THE CONTRLLER;
    public interface IAlign
    {
        bool  Active { get; set; }
        Transform MainPoint { get; }

        /// <summary>
        /// There are two overloads, one taking a Transform and one a GameObject, and every
        /// implementer must provide both.
        /// </summary>
        void Align(Transform Target);
        void Align(GameObject Target);
    }


    public interface IGravity
    {
        /// <summary>Gets the direction of the Gravity</summary>
        Vector3 GravityDirection { get; set; }
        /// <summary>
        /// Read-only, unlike GravityDirection, which callers may also set.
        /// </summary>
        Vector3 UpVector { get; }

    }

    public interface ICharacterMove
    {
        void Move(Vector3 move);
        void SetInputAxis(Vector3 inputAxis);
    }

    public interface IMHitLayer
    {
        /// <summary>
        /// Together with TriggerInteraction, this gives Unity physics queries a layer mask and a
        /// rule for whether triggers count as hits.
        /// </summary>
        LayerMask HitLayer { get; set; }
        QueryTriggerInteraction TriggerInteraction { get; set; }
    }

    public interface IAimTarget
    {
        /// <summary>True or false if your object can assit in the Aiming</summary>
        bool AimAssist { get; }

        /// <summary>Function that tells that your object is been aimed</summary>
        /// <param name="enter">Enter true or false</param>
        void IsBeenAimed(bool enter);
        
    }

    public interface IAnimatorListener
    {
        /// <summary>
        /// Massage comming from Animator Behaviours
        /// </summary>
        /// <param name="message">Name of the Variable comming from Animator Behaviours</param>
        /// <param name="value">Value coming from Animator Behavours</param>
        void OnAnimatorBehaviourMessage(string message, object value);
    }
}
