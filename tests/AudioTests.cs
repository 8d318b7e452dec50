using System.Linq;
using A_Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The master volume, the music and ambience by biome and time of day, the clip players.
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

            Do("key Escape", "call A_Core_Options.BTN_OpenSettings", "set UI_MASTER_VOLUME 80", "set UI_MUSIC_VOLUME 60", "set UI_AMBIENT_VOLUME 40",
                "call A_Core_Options.BTN_Back", "frames 30", "call A_Core_Options.BTN_Resume", "frames 2");
            Assert.Contains("listener volume 0.80", Show("PlayerCamera"));
            Assert.Contains("volume 0.15", Show("MUSIC_FOREST"));                       // 60 / 4 / 100
            Assert.Contains("volume 0.10", Show("BIRDS_DAY"));

            Application.StandInSetFocus(false);
            EngineLoop.Run(2);
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal("DISABLE_ALL", Master.AUDIO.MIXER.currentSnapshot.name);
            Application.StandInSetFocus(true);
            EngineLoop.Run(2);
            Assert.Equal(0.8f, AudioListener.volume, 3);
            Assert.Equal("FOREST_DAY", Master.AUDIO.MIXER.currentSnapshot.name);

            Do("frames 30", "key Escape", "set UI_PAUSE_MUTE true", "call A_Core_Options.BTN_Resume", "frames 40");
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // Muted in the menu's settings, the game's audio is ready once the world is and stays silent.
        [Fact]
        public void ListenerStaysSilentOnceTheGameIsReadyWhenMutedInTheMenu()
        {
            GameHost.GameScenes.Start();
            RunSeconds(6f);
            Do("call A_Core_MainMenu.BTN_OptionsBtnClick", "set UI_GENERAL_MUTE true", "call A_Core_Options.BTN_Back", "frames 36",
                "call A_Core_MainMenu.BTN_MainBtnClick");
            WaitReady();
            Assert.True(Master.ready);
            Assert.Equal(0f, AudioListener.volume);
        }

        // The biome the player walks into and the time of day pick the mixer's snapshot, the music and
        // the ambience: the snow by day, by night after a sleep, the desert by night (the night's music, not the biome's).
        [Fact]
        public void BiomeAndTimeOfDayPickTheSnapshotMusicAndAmbience()
        {
            A_Core_GameBaseLogic game = NewGame();
            RunSeconds(3f);                                              // first in the forest by day
            A_Core_Audio audio = Master.AUDIO;
            bool Playing(string ambient) => !((A_Core_Audio_clips)typeof(A_Core_Audio).GetField(ambient).GetValue(audio)).PAUSED;
            Do("enter SnowBiome");
            RunSeconds(3f);                                              // music and ambience follow 2 s after the snapshot
            Assert.Equal("WINTER_DAY", audio.MIXER.currentSnapshot.name);
            Assert.Equal(new[] { "MUSIC_WINTER" }, UnpausedMusic(audio));
            Assert.True(Playing("AMBIENT_WINTER_DAY"));

            SleepEightHours();
            RunSeconds(2f);
            Assert.Equal("WINTER_NIGHT", audio.MIXER.currentSnapshot.name);
            Assert.True(Playing("AMBIENT_WINTER_NIGHT"));
            Do("enter DesertBiome");
            RunSeconds(3f);
            Assert.Equal("DESERT_NIGHT", audio.MIXER.currentSnapshot.name);
            Assert.Equal(new[] { "MUSIC_NIGHT" }, UnpausedMusic(audio));
            Assert.True(Playing("AMBIENT_DESERT_NIGHT"));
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

            Do("enter DesertBiome");                                      // the forest music is paused
            RunSeconds(3f);
            Assert.True(forest.PAUSED);
            Assert.False(forest.AS.isPlaying);
        }
    }
}
