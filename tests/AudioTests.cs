using System.Linq;
using A_Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 11: the master volume, the music and ambience by biome and time of day, the clip players.
    public class AudioTests : EngineTest
    {
        static A_Core_MasterAudio Master => Find<A_Core_MasterAudio>();

        static string[] UnpausedMusic(A_Core_Audio audio) => typeof(A_Core_Audio).GetFields()
            .Where(f => f.Name.StartsWith("MUSIC_") && !((A_Core_Audio_clips)f.GetValue(audio)).PAUSED).Select(f => f.Name).ToArray();

        [Fact]
        public void ListenerFollowsTheMasterOptionAndFallsSilentWhenMutedOrOutOfFocus()
        {
            NewGame();
            RunSeconds(3f);
            Assert.True(Master.ready);
            Assert.Equal(0.5f, AudioListener.volume, 3);                 // the default master volume, 50
            Assert.Equal("FOREST_DAY", Master.AUDIO.MIXER.currentSnapshot.name);

            Do("set UI_MASTER_VOLUME 80");
            Assert.Equal(0.8f, AudioListener.volume, 3);

            Application.StandInSetFocus(false);
            EngineLoop.Run(2);
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal("DISABLE_ALL", Master.AUDIO.MIXER.currentSnapshot.name);
            Application.StandInSetFocus(true);
            EngineLoop.Run(2);
            Assert.Equal(0.8f, AudioListener.volume, 3);
            Assert.Equal("FOREST_DAY", Master.AUDIO.MIXER.currentSnapshot.name);

            Do("set UI_GENERAL_MUTE true", "frames 2");
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(false, 1f, 0.25f, false)]                          // fades up 0.25 a second
        [InlineData(false, 2.5f, 0.5f, true)]                          // then stops at the master slider
        [InlineData(true, 0.1f, 0f, true)]                             // muted: silent and ready at once
        public void ListenerFadesInOnceTheGameIsReady(bool mute, float seconds, float volume, bool ready)
        {
            NewGame();
            RunSeconds(3f);
            Do("set UI_GENERAL_MUTE " + mute);
            AudioListener.volume = 0f;
            Do("set MasterAudio A_Core_MasterAudio.ready false");
            RunSeconds(seconds);
            Assert.Equal(volume, AudioListener.volume, 0.02f);
            Assert.Equal(ready, Master.ready);
        }

        [Theory]
        [InlineData(A_Core_Logic.Biome.DESERT, 12f, "DESERT_DAY", "MUSIC_DESERT", "AMBIENT_DESERT_DAY")]
        [InlineData(A_Core_Logic.Biome.JUNGLE, 23f, "JUNGLE_NIGHT", "MUSIC_JUNGLE", "AMBIENT_JUNGLE_NIGHT")]
        [InlineData(A_Core_Logic.Biome.SNOW, 12f, "WINTER_DAY", "MUSIC_WINTER", "AMBIENT_WINTER_DAY")]
        [InlineData(A_Core_Logic.Biome.DUNGEON, 12f, "DUNGEON", "MUSIC_DUNGEON", "AMBIENT_DUNGEON")]
        [InlineData(A_Core_Logic.Biome.UNDERWATER, 23f, "UNDERWATER", "MUSIC_UNDERWATER", "AMBIENT_UNDERWATER")]
        public void BiomeAndTimeOfDayPickTheSnapshotMusicAndAmbience(A_Core_Logic.Biome biome, float hour, string snapshot, string music, string ambient)
        {
            A_Core_GameBaseLogic game = NewGame();
            RunSeconds(3f);                                              // first in the forest by day
            Do("set A_GameCore A_GameCore.BIOME " + biome);
            game.TOD_SKY.Cycle.Hour = hour;
            RunSeconds(3f);                                              // music and ambience follow 2 s after the snapshot
            A_Core_Audio audio = Master.AUDIO;
            Assert.Equal(snapshot, audio.MIXER.currentSnapshot.name);
            Assert.Equal(new[] { music }, UnpausedMusic(audio));
            Assert.False(((A_Core_Audio_clips)typeof(A_Core_Audio).GetField(ambient).GetValue(audio)).PAUSED);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void ClipPlayerPlaysAClipAfterItsRandomWaitAndStopsWhenPaused()
        {
            NewGame();
            RunSeconds(3f);
            A_Core_Audio_clips forest = Master.AUDIO.MUSIC_FOREST;
            Assert.True(forest.READY);                                    // the scene's player has its clip
            Assert.False(forest.AS.isPlaying);                            // it waits 60 to 120 s
            RunSeconds(120f);
            Assert.True(forest.AS.isPlaying);
            Assert.Same(forest.CLIP[0], forest.AS.clip);

            Do("set A_GameCore A_GameCore.BIOME DESERT");                 // the forest music is paused
            RunSeconds(3f);
            Assert.True(forest.PAUSED);
            Assert.False(forest.AS.isPlaying);
        }
    }
}
