using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SmallComponentTests : EngineTest
    {
        [Fact]
        public void ShowCorountineRevealsOnePerSecondAndHidesAllOnDisable()
        {
            var shown = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                var o = new GameObject("show" + i);
                o.SetActive(false);
                shown.Add(o);
            }
            var host = new GameObject("ShowCorountine");
            host.SetActive(false);
            host.AddComponent<RenroRix_ShowCorountine>().GO = shown;
            host.SetActive(true);

            RunSeconds(0.5f);
            Assert.False(shown[0].activeSelf);
            RunSeconds(0.6f);
            Assert.True(shown[0].activeSelf);
            Assert.False(shown[1].activeSelf);
            RunSeconds(1f);
            Assert.True(shown[1].activeSelf);
            Assert.False(shown[2].activeSelf);
            RunSeconds(1f);
            Assert.True(shown[2].activeSelf);

            host.SetActive(false);
            Assert.All(shown, o => Assert.False(o.activeSelf));
        }
    }
}
