/*
 * Saved items return their state as a BaseUCSaveData from Save.
 */
using UnityEngine;

namespace uConstruct.Core.Saving
{
    public interface UCSavedItem
    {
        BaseUCSaveData Save();
    }
}
