/*
 * Items that pack themselves into BlueprintData and expose an integer priority.
 */
using UnityEngine;

namespace uConstruct.Core.Blueprints
{
    public interface IBlueprintItem
    {
        BlueprintData Pack();

        int priority { get; }
    }
}
