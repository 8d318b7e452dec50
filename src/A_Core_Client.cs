/*
 * Once Steam is initialised, records the local Steam ID and current week, then reads seven stats
 * from Steam into the saved achievement-stat entries each frame until the reads report success.
 * Setting resetStats zeroes those stats locally and on Steam, achievements included, and asks
 * Steam to send them again. CreateOrGetAchiStat is the lookup both paths depend on: it returns the
 * entry for a stat, appending a new one the first time.
 */
using System;
using System.Globalization;
using Steamworks;
using UnityEngine;
using A_Core;

public class A_Core_Client : MonoBehaviour
{
    public readonly AppId_t GAME_AppID = new AppId_t(0u); //ID tvojej hry v Steam Workse

    public bool
        DISABLE_STEAM,
        STEAM_ready;
    public A_Core_SteamStatsAndAchievements STATandACHI;
    public A_Core_SteamLeaderboards STEM_LB;
    public A_Core.A_Core_MainMenu MAIN_MENU;
    public CSteamID steamID;

    public int CurentWeek;

    public bool statsReceived = false; // Zajistí aby se všechny stats stihly načíst ze Steamu a přepsat zároveň s tím aby Update() zbytečně nečekal.

    [Header("LB Week Bonuses")]
    public int LB_WeekDaysN;
    /// <summary>
    /// Default-initialised SafeFloat fields read 0 until a value is assigned.
    /// </summary>
    public SafeFloat LB_WeekDaysBonus;

    public int LB_WeekCoinsN;
    public SafeFloat LB_WeekCoinsBonus;

    public int LB_WeekAnimalsN;
    public SafeFloat LB_WeekAnimalsBonus;

    public int LB_WeekTreesN;
    public SafeFloat LB_WeekTreesBonus;

    public bool resetStats;

    void OnEnable()
    {
        STATandACHI = gameObject.GetComponent<A_Core_SteamStatsAndAchievements>();
    }

    private int P_STAT_WEEK_COINS = 0;
    private int P_STAT_WEEK_TREES = 0;
    private int P_STAT_WEEK_ANIMALS = 0;
    private int P_STAT_WEEK_DAYS = 0;
    /// <summary>
    /// ResetAllStats(true) also clears achievements, and RequestCurrentStats asks Steam to resend
    /// the now-zeroed stats.
    /// </summary>
    public void resetAll()
    {
        STATandACHI.SteamStateUpInt(SteamState.STAT_DAY, 0, 0);
        STATandACHI.SteamStateUpInt(SteamState.STAT_KILL, 0, 0);
        STATandACHI.SteamStateUpInt(SteamState.STAT_GATHER, 0, 0);
        STATandACHI.SteamStateUpInt(SteamState.STAT_CRAFT, 0, 0);
        STATandACHI.SteamStateUpInt(SteamState.STAT_PLAYER_LEVEL, 0, 0);
        STATandACHI.SteamStateUpInt(SteamState.STAT_TRAVEL_CAR, 0, 0);
        STATandACHI.SteamStateUpInt(SteamState.STAT_TRAVEL_FOOT, 0, 0);
        SteamUserStats.ResetAllStats(true);
        SteamUserStats.RequestCurrentStats();
    }


    void Update()
    {
        // pokud nemá SteamManager níc inicializováno, nespouštěj STEAM
        if (!SteamManager.Initialized) { return; }
        // Returns right after the reset, so the stat reads begin on a later frame.
        if (resetStats)
        {
            resetStats = false;
            resetAll();
            return;
        }
        // Runs once, on the first frame Steam is initialised.
        if (STEAM_ready == false)
        {
            steamID = SteamUser.GetSteamID();
            STEAM_ready = true;

            CurentWeek = GetActualWeek();
        }
        // The out arguments write straight into the stored entries, which works because they are
        // class instances; only the last call's result, for STAT_TRAVEL_CAR, decides whether the
        // reads stop.
        if (!statsReceived)//Načítání Statů ze Steamu pokud je mají.
        {
            bool _ = false;
            _ = SteamUserStats.GetStat(SteamState.STAT_DAY.ToString(), out CreateOrGetAchiStat(SteamState.STAT_DAY)._value);
            _ = SteamUserStats.GetStat(SteamState.STAT_KILL.ToString(), out CreateOrGetAchiStat(SteamState.STAT_KILL)._value);
            _ = SteamUserStats.GetStat(SteamState.STAT_GATHER.ToString(), out CreateOrGetAchiStat(SteamState.STAT_GATHER)._value);
            _ = SteamUserStats.GetStat(SteamState.STAT_CRAFT.ToString(), out CreateOrGetAchiStat(SteamState.STAT_CRAFT)._value);
            _ = SteamUserStats.GetStat(SteamState.STAT_PLAYER_LEVEL.ToString(), out CreateOrGetAchiStat(SteamState.STAT_PLAYER_LEVEL)._value);
            _ = SteamUserStats.GetStat(SteamState.STAT_TRAVEL_FOOT.ToString(), out CreateOrGetAchiStat(SteamState.STAT_TRAVEL_FOOT)._value);
            _ = SteamUserStats.GetStat(SteamState.STAT_TRAVEL_CAR.ToString(), out CreateOrGetAchiStat(SteamState.STAT_TRAVEL_CAR)._value);
            statsReceived = _;
        }
    }
    /// <summary>
    /// Always uses the en-US rule, with weeks starting on Sunday and the week holding 1 January as
    /// week 1, on the local clock, whatever the player's culture.
    /// </summary>
    private int GetActualWeek()
    {
        CultureInfo ci = new CultureInfo("en-US");
        Calendar cal = ci.Calendar;
        CalendarWeekRule cwr = ci.DateTimeFormat.CalendarWeekRule;
        DayOfWeek fdw = ci.DateTimeFormat.FirstDayOfWeek;
        return cal.GetWeekOfYear(DateTime.Now, cwr, fdw);
    }
    public A_Core.A_SavedVarsAchi CreateOrGetAchiStat(SteamState _achi)
    {
        // A linear search over the saved list; a stat with no entry gets one added with only _achi
        // set.
        foreach (var _stat in STATandACHI.SAVED_VARS.SAVE_ACHI_STATS) if (_stat._achi == _achi) return _stat;
        A_Core.A_SavedVarsAchi _newAchiStat = new A_Core.A_SavedVarsAchi();
        _newAchiStat._achi = _achi;
        STATandACHI.SAVED_VARS.SAVE_ACHI_STATS.Add(_newAchiStat);
        return _newAchiStat;
    }
}
