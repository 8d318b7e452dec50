/*
 * Names an object through a read-only string property.
 */
using UnityEngine;

namespace GeNa
{
    /// <summary>
    /// Immitates the behaviour of string based enums.
    /// </summary>
    public interface INamedType
    {
        string Name { get; }
    }
}
