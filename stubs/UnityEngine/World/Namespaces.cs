// Stand-in for engine namespaces that src/ names only in using lines (UnityEngine.SocialPlatforms, .Playables,
// .Networking, .Profiling; engine, not rebuilt), and for UnityEngine.GraphicsBuffer, which src/RayOrigin.cs opens
// with `using static` and uses nothing of.
namespace UnityEngine
{
    public sealed class GraphicsBuffer : System.IDisposable
    {
        private GraphicsBuffer() { }
        public void Dispose() { }
    }
}

namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.Playables { }
namespace UnityEngine.Networking { }
namespace UnityEngine.Profiling { }
