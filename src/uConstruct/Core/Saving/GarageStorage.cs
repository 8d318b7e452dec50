/*
 * Callback types for a loaded building, for save data being written, and for the completion of
 * loading or saving.
 */
using uConstruct.Core;
using UnityEngine;

namespace uConstruct.Core.Saving
{
    public delegate void OnBuildingLoaded(uConstruct.BaseBuilding building);
    public delegate void OnBuildingSaving(BuildingSaveData data);
    public delegate void LoadingProcessComplete();
    public delegate void SavingProcessComplete();
}
