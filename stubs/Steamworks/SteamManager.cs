// Stand-in for the Steamworks.NET sample SteamManager (Steam client not rebuilt): a singleton
// MonoBehaviour made on first access, kept across scenes, that inits the local Steam
// (Steamworks/SteamAPI.cs) and runs its callbacks once a frame. Shift+Tab opens and closes Steam's
// overlay, as the Steam client does over a game, and does not reach the game.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    protected static SteamManager s_instance;
    protected bool m_bInitialized;
    bool m_setUp;

    public static SteamManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                var go = new GameObject("SteamManager");
                s_instance = go.AddComponent<SteamManager>();
                s_instance.SetUp();
            }
            return s_instance;
        }
    }

    public static bool Initialized { get { return Instance.m_bInitialized; } }

    void SetUp()
    {
        if (m_setUp) return;
        m_setUp = true;
        DontDestroyOnLoad(gameObject);
        m_bInitialized = SteamAPI.Init();
        if (m_bInitialized) Input.OverlayTakes = ShiftTab;
    }

    static bool ShiftTab(KeyCode key)
    {
        if (key != KeyCode.Tab || !(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))) return false;
        if (SteamFriends.StandInOverlayOpen) SteamFriends.StandInCloseOverlay();
        else SteamFriends.StandInOpenOverlay();
        return true;
    }

    protected virtual void Awake()
    {
        if (s_instance != null && !ReferenceEquals(s_instance, this)) { Destroy(gameObject); return; }
        s_instance = this;
        SetUp();
    }

    protected virtual void OnDestroy()
    {
        if (!ReferenceEquals(s_instance, this)) return;
        s_instance = null;
        if (m_bInitialized) SteamAPI.Shutdown();
    }

    protected virtual void Update()
    {
        if (m_bInitialized) SteamAPI.RunCallbacks();
    }
}
