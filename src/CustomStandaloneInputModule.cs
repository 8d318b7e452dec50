/*
 * Exposes the base module's cached pointer data for the left mouse button, or null if no entry
 * exists for it yet.
 */
using UnityEngine.EventSystems;

public class CustomStandaloneInputModule : StandaloneInputModule
{
    public PointerEventData GetPointerData()
    {
        if (m_PointerData.ContainsKey(kMouseLeftId))
            return m_PointerData[kMouseLeftId];
        return null;
    }
}
