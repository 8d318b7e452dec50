/*
 * Leaderboard, achievement and stat identifiers. NONE is last in SteamLeaderBoard, at 8, but
 * first, at 0, in SteamAchi and SteamState.
 */
using UnityEngine;
using A_Core;
using A_Game;

public enum SteamLeaderBoard
{
    STAT_SURVIVE_DAYS_GLOBAL, STAT_KILL_ANIMALS_GLOBAL, STAT_GET_COINS_GLOBAL,
    STAT_CUT_TREES_GLOBAL, STAT_WEEK_GET_COINS, STAT_WEEK_CUT_TREES, STAT_WEEK_KILL_ANIMALS,
    STAT_WEEK_SURVIVE_DAYS, NONE
}

public enum SteamAchi
{
    NONE, ACHI_FIRST_IGNITE, ACHI_FIRST_DIE,
    ACHI_GAME_TRIPLE, ACHI_UNFAIR_TRADE_FOREST
}
public enum SteamState
{
    NONE, STAT_DAY, STAT_KILL, STAT_GATHER, STAT_CRAFT,
    STAT_PLAYER_LEVEL, STAT_TRAVEL_FOOT,STAT_TRAVEL_CAR
}
