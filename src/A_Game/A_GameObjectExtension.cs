/*
 * Sets the layer of an object and, when asked, of every object below it.
 */
using UnityEngine;

namespace A_Game
{
    public static class A_GameObjectExtension
    {
        public static void SetLayer(this GameObject _go, int _layer, bool _includeChildren)
        {
            _go.layer = _layer;
            if (!_includeChildren) return;
            foreach (Transform child in _go.transform)
            {
                child.gameObject.SetLayer(_layer, true);
            }
        }
    }
}
