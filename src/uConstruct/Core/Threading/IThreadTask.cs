/*
 * Thread tasks expose one parameterless Invoke method as their entry point.
 */
using UnityEngine;

namespace uConstruct.Core.Threading
{
    public interface IThreadTask
    {
        void Invoke();
    }
}
