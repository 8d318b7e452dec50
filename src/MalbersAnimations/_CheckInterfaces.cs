/*
 * Contracts for interactable objects and for objects that can be queried by tag.
 */
using UnityEngine;

namespace MalbersAnimations
{
    public interface IInteractable
    {
        /// <summary>  Reset the Interaction (exit the Interactable Zone)  </summary>
        void ResetInteraction();

        /// <summary> execute the action. When there is an Interaction.  </summary>
        void Interact();
    }

    public interface ITag
    {
        /// <summary>
        /// A tag can be checked either by Tag object or by integer key.
        /// </summary>
        bool HasTag(Tag tag);
        bool HasTag(int key);
    }
}
