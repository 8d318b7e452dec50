/*
 * Declares construction and deconstruction hooks that every factory implementer must provide.
 */
using UnityEngine;

namespace MapMagic
{
    public interface IFactory
    {
        void OnConstruct();
        void OnDeconstruct();

    }
}
