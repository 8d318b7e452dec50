/*
 * Downloads Steam leaderboard entries and hands them on with per-board lists of A_Core_LeaderBoard
 * rows. ReloadLeaderboards sets the friends filter and the Load flag; the next Update clears it
 * and calls LoadAllLeaderboards, which asks Steam to find a board by its enum name. When the find
 * result arrives, its handle is matched against the stored ID strings and kept, and a download of
 * entries is requested. The download result is matched the same way and passed to FillLeaderboard
 * with its list and week flag. Everything needs the CallResults created in OnEnable, which is
 * skipped when DISABLE_STEAM is set.
 */
using System.Collections.Generic;
using UnityEngine;

using Steamworks;
using System;

/// <summary>
/// Serializable so rows appear in the inspector lists below.
/// </summary>
[System.Serializable]
public class A_Core_LeaderBoard
{
    public int N;
    public string Player;
    public int Score;
    public CSteamID SteamID;
}
public class A_Core_SteamLeaderboards : MonoBehaviour
{
    /// <summary>
    /// Must be assigned: OnEnable and Update read its DISABLE_STEAM flag with no null check.
    /// </summary>
    public A_Core_Client STEAM;
    public A_Core_SteamStatsAndAchievements STATandACHI;

    [Header("Runtime")]
    public int Number = 1000;

    /// <summary>
    /// Chooses friends-only instead of global entries for the next download.
    /// </summary>
    public bool OnlyMeFriends;
    public bool Refill;
    /// <summary>
    /// Polled by Update and cleared before acting, so each setting triggers one run; Save is
    /// handled before Load in the same frame.
    /// </summary>
    public bool Save;
    public bool Load;

    /// <summary>
    /// Hold default handles until the matching find result arrives.
    /// </summary>
    SteamLeaderboard_t
        A_Core_SteamLeaderboard_STAT_SURVIVE_DAYS_GLOBAL,
        A_Core_SteamLeaderboard_STAT_KILL_ANIMALS_GLOBAL,
        A_Core_SteamLeaderboard_STAT_GET_COINS_GLOBAL,
        A_Core_SteamLeaderboard_STAT_CUT_TREES_GLOBAL,
        // Weeks Rank
        A_Core_SteamLeaderboard_STAT_WEEK_GET_COINS,
        A_Core_SteamLeaderboard_STAT_WEEK_SURVIVE_DAYS,
        A_Core_SteamLeaderboard_STAT_WEEK_KILL_ANIMALS,
        A_Core_SteamLeaderboard_STAT_WEEK_CUT_TREES;

    [Header("Leaderboards Data")]
    public List<A_Core_LeaderBoard> LB_SURVIVE_DAYS_GLOBAL = new List<A_Core_LeaderBoard>();
    public List<A_Core_LeaderBoard> LB_KILL_ANIMALS_GLOBAL = new List<A_Core_LeaderBoard>();
    public List<A_Core_LeaderBoard> LB_GET_COINS_GLOBAL = new List<A_Core_LeaderBoard>();
    public List<A_Core_LeaderBoard> LB_CUT_TREES_GLOBAL = new List<A_Core_LeaderBoard>();

    [Header("Leaderboards Data (Weeks)")]
    public List<A_Core_LeaderBoard> LB_WEEK_GET_COINS = new List<A_Core_LeaderBoard>();
    public List<A_Core_LeaderBoard> LB_WEEK_SURVIVE_DAYS = new List<A_Core_LeaderBoard>();
    public List<A_Core_LeaderBoard> LB_WEEK_KILL_ANIMALS = new List<A_Core_LeaderBoard>();
    public List<A_Core_LeaderBoard> LB_WEEK_CUT_TREES = new List<A_Core_LeaderBoard>();

    /// <summary>
    /// Compared against the text of each returned handle to tell which board a result belongs to; a
    /// handle matching none of them is ignored.
    /// </summary>
    private string
        A_Core_SteamLeaderboard_STAT_SURVIVE_DAYS_GLOBAL_ID = "3054062",
        A_Core_SteamLeaderboard_STAT_KILL_ANIMALS_GLOBAL_ID = "3056873",
        A_Core_SteamLeaderboard_STAT_GET_COINS_GLOBAL_ID = "3056972",
        A_Core_SteamLeaderboard_STAT_CUT_TREES_GLOBAL_ID = "3056974",

        A_Core_SteamLeaderboard_STAT_WEEK_GET_COINS_ID = "3203739",
        A_Core_SteamLeaderboard_STAT_WEEK_SURVIVE_DAYS_ID = "3230257",
        A_Core_SteamLeaderboard_STAT_WEEK_KILL_ANIMALS_ID = "3230256",
        A_Core_SteamLeaderboard_STAT_WEEK_CUT_TREES_ID = "3230255";

    /// <summary>
    /// Each CallResult tracks one pending call, so a second Set before the first result arrives
    /// replaces it; only one find and one download can be awaited at a time.
    /// </summary>
    CallResult<LeaderboardFindResult_t>
        OnLeaderboardFindResultCallResult;
    CallResult<LeaderboardScoresDownloaded_t>
        OnLeaderboardScoresDownloadedCallResult;
    CallResult<LeaderboardScoreUploaded_t>
        OnLeaderboardScoreUploadedCallResult;

    /// <summary>
    /// If DISABLE_STEAM is set at enable time the CallResults stay null, and clearing the flag
    /// later does not create them.
    /// </summary>
    void OnEnable()
    {
        if (STEAM.DISABLE_STEAM) return;
        STATandACHI = gameObject.GetComponent<A_Core_SteamStatsAndAchievements>();
        OnLeaderboardFindResultCallResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
        OnLeaderboardScoresDownloadedCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);
        OnLeaderboardScoreUploadedCallResult = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);
    }
    void Start()
    {

    }
    void Update()
    {
        if (STEAM.DISABLE_STEAM) return;

        if (Save)
        {
            Save = false;
            SaveLeaderboards();
        }
        if (Load)
        {
            Load = false;
            Refill = true;
            LoadAllLeaderboards();
        }
    }

    /// <summary>
    /// Only sets flags, so the load happens on the next Update with this filter.
    /// </summary>
    public void ReloadLeaderboards(bool FrindsOnly)
    {
        OnlyMeFriends = FrindsOnly;
        Load = true;
    }

    public void LoadAllLeaderboards()
    {
        if (!SteamManager.Initialized) { return; }
        // This guard also keeps FindLeaderboards from using CallResults that OnEnable never
        // created.
        if (STEAM.DISABLE_STEAM) return;

        // Only the STAT_SURVIVE_DAYS_GLOBAL board is looked up here; each list is filled only
        // after a find for its own board returns, and FillLeaderboard then looks up the next board.
        Refill = true;
        FindLeaderboards(SteamLeaderBoard.STAT_SURVIVE_DAYS_GLOBAL);
    }
    public void SaveLeaderboards()
    {
        if (!SteamManager.Initialized) { return; }
        if (STEAM.DISABLE_STEAM) return;
        // Boards not found by a load yet keep their default handles, and Steam refuses those uploads.
        int days = STEAM.CreateOrGetAchiStat(SteamState.STAT_DAY)._value, kills = STEAM.CreateOrGetAchiStat(SteamState.STAT_KILL)._value;
        int coins = STATandACHI.SAVED_VARS.SAVE_PlayerCoins, trees = STEAM.CreateOrGetAchiStat(SteamState.STAT_GATHER)._value;
        UploadLeaderboards(A_Core_SteamLeaderboard_STAT_SURVIVE_DAYS_GLOBAL, days);
        UploadLeaderboards(A_Core_SteamLeaderboard_STAT_KILL_ANIMALS_GLOBAL, kills);
        UploadLeaderboards(A_Core_SteamLeaderboard_STAT_GET_COINS_GLOBAL, coins);
        UploadLeaderboards(A_Core_SteamLeaderboard_STAT_CUT_TREES_GLOBAL, trees);
        UploadLeaderboards(A_Core_SteamLeaderboard_STAT_WEEK_SURVIVE_DAYS, days, true);
        UploadLeaderboards(A_Core_SteamLeaderboard_STAT_WEEK_KILL_ANIMALS, kills, true);
        UploadLeaderboards(A_Core_SteamLeaderboard_STAT_WEEK_GET_COINS, coins, true);
        UploadLeaderboards(A_Core_SteamLeaderboard_STAT_WEEK_CUT_TREES, trees, true);
    }
    /// <summary>
    /// Receives a download result with the list and board type it belongs to; itsWeek is true for
    /// the four weekly boards.
    /// </summary>
    public void FillLeaderboard(LeaderboardScoresDownloaded_t pCallback, List<A_Core_LeaderBoard> LB, SteamLeaderBoard LB_TYPE, bool itsWeek = false)
    {
        LB.Clear();
        for (int i = 0; i < pCallback.m_cEntryCount; i++)
        {
            SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, i, out LeaderboardEntry_t entry, null, 0);
            LB.Add(new A_Core_LeaderBoard { N = entry.m_nGlobalRank, Player = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser), Score = entry.m_nScore, SteamID = entry.m_steamIDUser });
        }
        // One find is awaited at a time, so the boards are loaded in enum order; after the last
        // one the panels are filled again while the leaderboards are open.
        if (LB_TYPE + 1 < SteamLeaderBoard.NONE) { FindLeaderboards(LB_TYPE + 1); return; }
        Refill = false;
        if (STATandACHI.OPTIONS.LB_CONTAINER.activeSelf)
            STATandACHI.OPTIONS.RefillLeaderboards();
    }
    private void FindLeaderboards(SteamLeaderBoard LB)
    {
        SteamAPICall_t hSteamAPICall = new SteamAPICall_t();
        // The enum name is sent as the leaderboard name, so each SteamLeaderBoard member must
        // match a board's name on Steam exactly.
        hSteamAPICall = SteamUserStats.FindLeaderboard(LB.ToString());
        OnLeaderboardFindResultCallResult.Set(hSteamAPICall);
    }
    private void LoadLeaderboards(SteamLeaderboard_t Cur_LB)
    {
        // Global by default, friends when OnlyMeFriends is set; the range asks for entries 0 to
        // Number.
        ELeaderboardDataRequest _OnlyMeFriends = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
        if (OnlyMeFriends) _OnlyMeFriends = ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends;

        SteamAPICall_t hSteamAPICall = new SteamAPICall_t();
        hSteamAPICall = SteamUserStats.DownloadLeaderboardEntries(
            Cur_LB,
            _OnlyMeFriends,
            0,
            Number
        );
        OnLeaderboardScoresDownloadedCallResult.Set(hSteamAPICall);
    }
    private void UploadLeaderboards(SteamLeaderboard_t Cur_LB, int value, bool itsWeekData = false)
    {
        // Steam keeps the best score of each board.
        OnLeaderboardScoreUploadedCallResult.Set(SteamUserStats.UploadLeaderboardScore(Cur_LB, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, value, null, 0));
    }
    private void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        // m_bLeaderboardFound is 0 when no board has that name, and the result is then dropped.
        if (pCallback.m_bLeaderboardFound != 0)
        {
            // Plain ifs, not else-if, so every ID is checked, but with distinct IDs at most one
            // branch runs; it keeps the handle and starts the download.
            if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_SURVIVE_DAYS_GLOBAL_ID)
            {
                A_Core_SteamLeaderboard_STAT_SURVIVE_DAYS_GLOBAL = pCallback.m_hSteamLeaderboard;
                LoadLeaderboards(pCallback.m_hSteamLeaderboard);
            }
            if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_KILL_ANIMALS_GLOBAL_ID)
            {
                A_Core_SteamLeaderboard_STAT_KILL_ANIMALS_GLOBAL = pCallback.m_hSteamLeaderboard;
                LoadLeaderboards(pCallback.m_hSteamLeaderboard);
            }
            if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_GET_COINS_GLOBAL_ID)
            {
                A_Core_SteamLeaderboard_STAT_GET_COINS_GLOBAL = pCallback.m_hSteamLeaderboard;
                LoadLeaderboards(pCallback.m_hSteamLeaderboard);
            }
            if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_CUT_TREES_GLOBAL_ID)
            {
                A_Core_SteamLeaderboard_STAT_CUT_TREES_GLOBAL = pCallback.m_hSteamLeaderboard;
                LoadLeaderboards(pCallback.m_hSteamLeaderboard);
            }

            if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_WEEK_GET_COINS_ID)
            {
                A_Core_SteamLeaderboard_STAT_WEEK_GET_COINS = pCallback.m_hSteamLeaderboard;
                LoadLeaderboards(pCallback.m_hSteamLeaderboard);
            }
            if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_WEEK_SURVIVE_DAYS_ID)
            {
                A_Core_SteamLeaderboard_STAT_WEEK_SURVIVE_DAYS = pCallback.m_hSteamLeaderboard;
                LoadLeaderboards(pCallback.m_hSteamLeaderboard);
            }
            if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_WEEK_KILL_ANIMALS_ID)
            {
                A_Core_SteamLeaderboard_STAT_WEEK_KILL_ANIMALS = pCallback.m_hSteamLeaderboard;
                LoadLeaderboards(pCallback.m_hSteamLeaderboard);
            }
            if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_WEEK_CUT_TREES_ID)
            {
                A_Core_SteamLeaderboard_STAT_WEEK_CUT_TREES = pCallback.m_hSteamLeaderboard;
                LoadLeaderboards(pCallback.m_hSteamLeaderboard);
            }
        }
    }
    private void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        // Routed the same way as find results; the four weekly boards pass itsWeek as true.
        if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_SURVIVE_DAYS_GLOBAL_ID)
        {
            FillLeaderboard(pCallback, LB_SURVIVE_DAYS_GLOBAL, SteamLeaderBoard.STAT_SURVIVE_DAYS_GLOBAL);
        }
        if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_KILL_ANIMALS_GLOBAL_ID)
        {
            FillLeaderboard(pCallback, LB_KILL_ANIMALS_GLOBAL, SteamLeaderBoard.STAT_KILL_ANIMALS_GLOBAL);
        }
        if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_GET_COINS_GLOBAL_ID)
        {
            FillLeaderboard(pCallback, LB_GET_COINS_GLOBAL, SteamLeaderBoard.STAT_GET_COINS_GLOBAL);
        }
        if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_CUT_TREES_GLOBAL_ID)
        {
            FillLeaderboard(pCallback, LB_CUT_TREES_GLOBAL, SteamLeaderBoard.STAT_CUT_TREES_GLOBAL);
        }

        if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_WEEK_GET_COINS_ID)
        {
            FillLeaderboard(pCallback, LB_WEEK_GET_COINS, SteamLeaderBoard.STAT_WEEK_GET_COINS, true);
        }
        if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_WEEK_SURVIVE_DAYS_ID)
        {
            FillLeaderboard(pCallback, LB_WEEK_SURVIVE_DAYS, SteamLeaderBoard.STAT_WEEK_SURVIVE_DAYS, true);
        }
        if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_WEEK_KILL_ANIMALS_ID)
        {
            FillLeaderboard(pCallback, LB_WEEK_KILL_ANIMALS, SteamLeaderBoard.STAT_WEEK_KILL_ANIMALS, true);
        }
        if (pCallback.m_hSteamLeaderboard.ToString() == A_Core_SteamLeaderboard_STAT_WEEK_CUT_TREES_ID)
        {
            FillLeaderboard(pCallback, LB_WEEK_CUT_TREES, SteamLeaderBoard.STAT_WEEK_CUT_TREES, true);
        }
    }
    private void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t pCallback, bool bIOFailure)
    {

    }
    private void OnLeaderboardUGCSet(LeaderboardUGCSet_t pCallback, bool bIOFailure)
    {

    }
}
