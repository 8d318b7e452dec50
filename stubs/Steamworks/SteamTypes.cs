// Stand-in for Steamworks.NET (Steam client and servers are not rebuilt): the handle, enum and
// callback-data types that src/ and the local in-memory Steam (SteamAPI.cs) use.
using System;

namespace Steamworks
{
    public struct CSteamID : IEquatable<CSteamID>
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public static readonly CSteamID Nil = new CSteamID();
        public override string ToString() { return m_SteamID.ToString(); }
        public bool Equals(CSteamID other) { return m_SteamID == other.m_SteamID; }
        public override bool Equals(object obj) { return obj is CSteamID o && Equals(o); }
        public override int GetHashCode() { return m_SteamID.GetHashCode(); }
        public static bool operator ==(CSteamID a, CSteamID b) { return a.m_SteamID == b.m_SteamID; }
        public static bool operator !=(CSteamID a, CSteamID b) { return a.m_SteamID != b.m_SteamID; }
        public static explicit operator ulong(CSteamID id) { return id.m_SteamID; }
    }

    /// <summary>
    /// AppId_t defines no == or != in this stub, so two ids compare only through Equals, which
    /// checks the field by value. Steamworks.NET defines both operators on it.
    /// </summary>
    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint id) { m_AppId = id; }
        public override string ToString() { return m_AppId.ToString(); }
    }

    public struct SteamAPICall_t : IEquatable<SteamAPICall_t>
    {
        public ulong m_SteamAPICall;
        public SteamAPICall_t(ulong id) { m_SteamAPICall = id; }
        public static readonly SteamAPICall_t Invalid = new SteamAPICall_t(0);
        public override string ToString() { return m_SteamAPICall.ToString(); }
        public bool Equals(SteamAPICall_t other) { return m_SteamAPICall == other.m_SteamAPICall; }
        public override bool Equals(object obj) { return obj is SteamAPICall_t o && Equals(o); }
        public override int GetHashCode() { return m_SteamAPICall.GetHashCode(); }
        public static bool operator ==(SteamAPICall_t a, SteamAPICall_t b) { return a.m_SteamAPICall == b.m_SteamAPICall; }
        public static bool operator !=(SteamAPICall_t a, SteamAPICall_t b) { return a.m_SteamAPICall != b.m_SteamAPICall; }
    }

    public struct SteamLeaderboard_t : IEquatable<SteamLeaderboard_t>
    {
        public ulong m_SteamLeaderboard;
        public SteamLeaderboard_t(ulong id) { m_SteamLeaderboard = id; }
        public override string ToString() { return m_SteamLeaderboard.ToString(); }
        public bool Equals(SteamLeaderboard_t other) { return m_SteamLeaderboard == other.m_SteamLeaderboard; }
        public override bool Equals(object obj) { return obj is SteamLeaderboard_t o && Equals(o); }
        public override int GetHashCode() { return m_SteamLeaderboard.GetHashCode(); }
        public static bool operator ==(SteamLeaderboard_t a, SteamLeaderboard_t b) { return a.m_SteamLeaderboard == b.m_SteamLeaderboard; }
        public static bool operator !=(SteamLeaderboard_t a, SteamLeaderboard_t b) { return a.m_SteamLeaderboard != b.m_SteamLeaderboard; }
    }

    /// <summary>
    /// Like AppId_t, this handle has no == or != here, unlike Steamworks.NET, so code that compares
    /// two handles with those operators does not build against this stub.
    /// </summary>
    public struct SteamLeaderboardEntries_t
    {
        public ulong m_SteamLeaderboardEntries;
        public SteamLeaderboardEntries_t(ulong id) { m_SteamLeaderboardEntries = id; }
        public override string ToString() { return m_SteamLeaderboardEntries.ToString(); }
    }

    public enum EResult { k_EResultOK = 1, k_EResultFail = 2, k_EResultInvalidParam = 8, k_EResultFileNotFound = 9 }
    public enum ELeaderboardDataRequest
    {
        k_ELeaderboardDataRequestGlobal = 0, k_ELeaderboardDataRequestGlobalAroundUser = 1, k_ELeaderboardDataRequestFriends = 2
    }
    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodNone = 0, k_ELeaderboardUploadScoreMethodKeepBest = 1, k_ELeaderboardUploadScoreMethodForceUpdate = 2
    }
    public enum ELeaderboardSortMethod
    {
        k_ELeaderboardSortMethodNone = 0, k_ELeaderboardSortMethodAscending = 1, k_ELeaderboardSortMethodDescending = 2
    }
    public enum ELeaderboardDisplayType
    {
        k_ELeaderboardDisplayTypeNone = 0, k_ELeaderboardDisplayTypeNumeric = 1,
        k_ELeaderboardDisplayTypeTimeSeconds = 2, k_ELeaderboardDisplayTypeTimeMilliSeconds = 3
    }

    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
        public int m_cDetails;
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public struct LeaderboardScoresDownloaded_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
        public int m_cEntryCount;
    }

    public struct LeaderboardScoreUploaded_t
    {
        public byte m_bSuccess;
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public int m_nScore;
        public byte m_bScoreChanged;
        public int m_nGlobalRankNew;
        public int m_nGlobalRankPrevious;
    }

    public struct LeaderboardUGCSet_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public EResult m_eResult;
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
        public CSteamID m_steamIDUser;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }
}
