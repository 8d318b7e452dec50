/*
 * Callback types that take a CompassProPOI, for visible, hidden and visited events.
 */
using UnityEngine;

namespace CompassNavigatorPro
{
    public delegate void OnPOIVisible(CompassProPOI poi);
    public delegate void OnPOIHide(CompassProPOI poi);
    public delegate void OnPOIVisited(CompassProPOI poi);
}
