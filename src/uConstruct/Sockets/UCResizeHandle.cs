/*
 * Declares a callback that receives the GameObject a preview changed to.
 */
using UnityEngine;

namespace uConstruct.Sockets
{
    public delegate void OnPreviewObjectChanged(GameObject go);
}
