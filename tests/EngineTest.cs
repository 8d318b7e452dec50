using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from an empty engine stand-in and its own data folder.
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataFolder;

        protected EngineTest()
        {
            EngineLoop.Reset();
            DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Application.SetDataFolder(DataFolder);
        }

        protected static void RunSeconds(float seconds)
        {
            EngineLoop.Run((int)Math.Ceiling(seconds / EngineLoop.FrameSeconds));
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
        }
    }
}
