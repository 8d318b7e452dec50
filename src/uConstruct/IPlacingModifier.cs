/*
 * Declares an internal, assembly-only interface for placing modifiers that render an editor and
 * create.
 */
using UnityEngine;
using uConstruct.Sockets;

namespace uConstruct
{
    interface IPlacingModifier
    {
        void RenderEditor();
        void Create();
    }
}
