using System.Linq;
using A_Core;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 9 and 10: leaderboards, Steam stats and achievements, from the menu scene of the start
    // (and the world scene where the job needs play), through the Steam stand-in.
    public class SteamTests : EngineTest
    {
        const ulong Me = 76561190000000100UL;

        static A_Core_Options Options => Object.FindObjectOfType<A_Core_Options>();
        static A_Core_Client Client => Object.FindObjectOfType<A_Core_Client>();
        static string N(int score) => RenroRix_tool_vars.ConvertIntToCultireInfo(score);

        // Scene 0 as the start builds it; its boards load on the first frames.
        static void StartMenu()
        {
            GameHost.GameScenes.Start();
            EngineLoop.Run(30);
        }

        static void OpenBoards() => Do("call A_Core_MainMenu.BTN_LeaderbosradsBtnClick", "frames 30");

        static void AddPlayers(string board, int count, int topScore)
        {
            for (int i = 0; i < count; i++)
                SteamUserStats.StandInAddEntry(board, 1000 + (ulong)i, "P" + i, topScore - i);
        }

        [Fact]
        public void MenuLeaderboardsShowDownloadedRowsWithWeeklyBonusAndOwnRow()
        {
            AddPlayers("STAT_WEEK_SURVIVE_DAYS", 11, 100);
            SteamUserStats.StandInAddEntry("STAT_WEEK_SURVIVE_DAYS", Me, "", 50);
            AddPlayers("STAT_SURVIVE_DAYS_GLOBAL", 2, 40);
            StartMenu();
            OpenBoards();

            A_Core_LB_Data week = Options.LB_SURVIVE_Data_Week, global = Options.LB_SURVIVE_Data, empty = Options.LB_COINS_Data;
            Assert.True(Options.LB_CONTAINER.activeSelf);
            Assert.Contains("LNG_LB_P_01 \"EN LEADERBOARDS 6\"", Show("LB_PERSONAL"));    // the first page, the player's own
            Assert.Equal(Enumerable.Range(0, 10).Select(i => "P" + i), week.VALUES.Select(v => v.UI_Player.text));
            Assert.Equal(N(100), week.VALUES[0].UI_Score.text);
            Assert.Equal(A_Core_Logic.LB_WeekBonusGetAsString(SteamLeaderBoard.STAT_WEEK_SURVIVE_DAYS, 1), week.VALUES[0].UI_Bonus.text);
            Assert.Equal("20", week.VALUES[0].UI_Bonus.text);
            Assert.True(week.PlayerContainer.activeSelf);
            Assert.Equal("12.", week.PlayerN.text);
            Assert.Equal(SteamFriends.GetPersonaName(), week.PlayerName.text);

            Assert.Equal(new[] { "P0", "P1", "" }, global.VALUES.Take(3).Select(v => v.UI_Player.text));
            Assert.False(global.VALUES[0].UI_Bonus.gameObject.activeSelf);
            Assert.Equal("-", global.PlayerN.text);
            Assert.Equal("< " + N(39), global.PlayerScore.text);

            Assert.All(empty.VALUES, v => Assert.Equal("", v.UI_Player.text));
            Assert.Equal("< 0", empty.PlayerScore.text);
            Assert.False(Options.LB_LOADING.activeSelf);
            Assert.False(Client.STEM_LB.Refill);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void FriendsToggleReloadsWithoutBonusAndCanReloadAgain()
        {
            SteamUserStats.StandInAddEntry("STAT_WEEK_GET_COINS", 2001, "Stranger", 900);
            SteamUserStats.StandInAddEntry("STAT_WEEK_GET_COINS", 2002, "Friend", 800, true);
            StartMenu();
            OpenBoards();
            A_Core_LB_Data panel = Options.LB_COINS_Data_Week;
            Assert.Equal("Stranger", panel.VALUES[0].UI_Player.text);
            Do("call A_Core_Options.BTN_NextLeaderboards");     // the toggle shows over the boards

            Do("set LB_ONLY_FRIEND true");
            Assert.True(Options.LB_LOADING.activeSelf);
            Assert.False(Options.LB_ONLY_FRIEND.interactable);
            Do("frames 30");
            Assert.Equal(new[] { "Friend", "" }, panel.VALUES.Take(2).Select(v => v.UI_Player.text));
            Assert.Equal("", panel.VALUES[0].UI_Bonus.text);
            Assert.False(Options.LB_LOADING.activeSelf);
            Assert.True(Options.LB_ONLY_FRIEND.interactable);

            Do("set LB_ONLY_FRIEND false", "frames 30");
            Assert.Equal("Stranger", panel.VALUES[0].UI_Player.text);
            Assert.Equal(A_Core_Logic.LB_WeekBonusGetAsString(SteamLeaderBoard.STAT_WEEK_GET_COINS, 1), panel.VALUES[0].UI_Bonus.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The boards that finish loading behind the menu, back from a game, leave its selection (the saved
        // game's continue) alone.
        [Fact]
        public void BoardsLoadedWhileClosedLeaveTheMenusSelection()
        {
            NewGame();
            Do("key Escape", "call A_Core_Options.BTN_BackToMainMenuBtnClick", "frames 600");
            Assert.Same(Object.FindObjectOfType<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
        }

        [Fact]
        public void PagingCyclesTheBoardsAndCloseHidesThem()
        {
            StartMenu();
            OpenBoards();
            A_Core_Options o = Options;
            var order = new[] { o.LB_SURVIVE_WEEK, o.LB_SURVIVE, o.LB_COINS_WEEK, o.LB_COINS, o.LB_ANIMALS_WEEK, o.LB_ANIMALS, o.LB_TREE_WEEK, o.LB_TREE, o.LB_PERSONAL };
            Assert.True(o.LB_PERSONAL.activeSelf);
            foreach (GameObject page in order)
            {
                Do("call A_Core_Options.BTN_NextLeaderboards");
                Assert.Equal(new[] { page }, order.Where(p => p.activeSelf));
            }
            Do("call A_Core_Options.BTN_PrevLeaderboards");
            Assert.True(o.LB_TREE.activeSelf);
            Do("call A_Core_Options.BTN_CloseLeaderboards");
            Assert.False(o.LB_CONTAINER.activeSelf);
            Assert.DoesNotContain(order, p => p.activeSelf);
        }

        // A new day raises the day stat on Steam and its autosave uploads the progress, which the pause
        // menu's leaderboards show with the player's own row. Steam's servers keep them: a second run of
        // the start reads them back, until the client's reset zeroes them.
        [Fact]
        public void NewDayRaisesTheDayStatAndUploadsTheBoardsWhichTheNextRunReadsBackUntilReset()
        {
            NewGame();
            SleepTillTheNextDay();
            Do("frames 5", "key Escape", "call A_Core_Options.BTN_Leaderboards", "frames 30");
            SteamUserStats.GetStat("STAT_DAY", out int days);
            Assert.Equal(1, days);
            Assert.Equal(SteamFriends.GetPersonaName(), Options.LB_SURVIVE_Data.VALUES[0].UI_Player.text);
            Assert.Equal(N(1), Options.LB_SURVIVE_Data.VALUES[0].UI_Score.text);
            Assert.Equal(N(1), Options.LB_SURVIVE_Data_Week.VALUES[0].UI_Score.text);
            Assert.False(Options.LB_SURVIVE_Data.PlayerContainer.activeSelf);    // the own row is in the top ten

            EngineLoop.Reset();
            Application.SetDataFolder(DataFolder);
            StartMenu();
            A_Core_Client client = Client;
            Assert.Equal(1, client.CreateOrGetAchiStat(SteamState.STAT_DAY)._value);
            OpenBoards();
            Assert.Equal(N(1), Options.LB_SURVIVE_Data.VALUES[0].UI_Score.text);

            Do("set SteamClient A_Core_Client.resetStats true", "frames 1");
            SteamUserStats.GetStat("STAT_DAY", out days);
            Assert.Equal(0, days);
            Assert.All(client.STATandACHI.SAVED_VARS.SAVE_ACHI_STATS, s => Assert.Equal(0, s._value));
            Assert.Equal(7, client.STATandACHI.SAVED_VARS.SAVE_ACHI_STATS.Count);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // A social link opens Steam's overlay on its page, which in the menu pauses nothing; during play
        // Shift+Tab opens the overlay, which calls the pause menu once, and closes it.
        [Fact]
        public void SocialLinkOpensTheOverlayAndShiftTabDuringPlayOpensThePauseMenu()
        {
            StartMenu();
            Do("call A_Core_MainMenu.ClickTwitter", "frames 2");
            Assert.True(SteamFriends.StandInOverlayOpen);
            Assert.Contains("https://twitter.com/ExampleStudio", SteamFriends.StandInOverlayPages);
            Assert.True(Client.STATandACHI.CanCallPause);
            Do("key LeftShift Tab", "frames 2");
            Assert.False(SteamFriends.StandInOverlayOpen);

            Do("call A_Core_MainMenu.BTN_MainBtnClick");
            WaitReady();
            Assert.False(Options.PAUSE_CONTAINER.activeSelf);
            Do("key LeftShift Tab", "frames 2");
            Assert.True(Options.PAUSE_CONTAINER.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Object.FindObjectOfType<A_Game.A_GameCore>().PlayerController._input._showUI);
            Assert.False(Client.STATandACHI.CanCallPause);
            Do("key LeftShift Tab", "frames 2");
            Assert.True(Client.STATandACHI.CanCallPause);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The local user is no admin: in play the admin keys switch nothing on (F9 would add credits).
        [Fact]
        public void TheAdminKeysDoNothingForTheLocalUser()
        {
            A_Game.A_PlayerStats stats = NewGame().GAME_CORE.PlayerStats;
            int credits = stats.Credits;
            Do("key LeftAlt F3", "frames 1", "key F9", "frames 1");
            Assert.False(stats.CORE.GetAdmin());
            Assert.Equal(credits, stats.Credits);
        }
    }
}
