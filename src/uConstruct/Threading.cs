/*
 * Declares a batch-completion callback that receives a GameObject and a Mesh.
 */
using uConstruct;
using UnityEngine;

namespace uConstruct
{
    public delegate void OnBatchDone(GameObject go, Mesh mesh);
}
