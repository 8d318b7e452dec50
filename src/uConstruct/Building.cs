/*
 * Callback types for building events: group creation and change, buildings added, removed or
 * destroyed, placement, snapping to or losing a socket, colour changes and network packing or
 * loading. It also declares a minimal interface for destroying a building.
 */
using UnityEngine;

using uConstruct.Core;
using uConstruct.Sockets;

namespace uConstruct
{
    public delegate void BuildingGroupCreated(BaseBuildingGroup group);
    public delegate void GroupBuildingDestroyed(BaseBuilding building);
    public delegate void BuildingAdded(BaseBuilding building);
    public delegate void BuildingRemoved(BaseBuilding building);
    public delegate void OnBuildingGroupChanged(BaseBuildingGroup group);
    /// <summary>
    /// Takes the previous value first and the new value second.
    /// </summary>
    public delegate void OnPlacedOnChanged(BaseBuilding oldValue, BaseBuilding newValue);
    public delegate void OnHealthChanged();
    public delegate void OnLostSnapToSocket(BaseSocket socket);
    public delegate void OnMaterialColorChanged(BuildingMaterialData color);
    public delegate void OnPlaced();
    public delegate void OnSnappedToSocket(BaseSocket socket);
    
    public delegate void OnNetworkinstancePacked(BaseBuilding building);
    public delegate void OnNetworkInstanceLoaded(BaseBuilding building);
    
    public delegate void OnDestroy();
    public delegate void OnDeattach();

    /// <summary>
    /// Implementers only need to expose DestroyBuilding for callers to destroy them through this
    /// interface.
    /// </summary>
    public interface IBuilding
    {
        void DestroyBuilding();
    }
}
