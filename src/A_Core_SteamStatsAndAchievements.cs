/*
 * Registers for the platform's overlay callback and opens the game's pause menu when the overlay
 * appears during active play. Public calls unlock achievements by enum name, or set a stat to a
 * base plus an increment, upload it, then copy the integer total into the matching saved progress
 * entry. Everything returns early when Steam is not initialized.
 */
using A_Core;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class A_Core_SteamStatsAndAchievements : MonoBehaviour
{
    public A_Core_SavedVars SAVED_VARS;
    public A_Core_Options OPTIONS;

    private void Start()
    {
        if (!SteamManager.Initialized) { return; }
   
    }
    
    private void OnEnable()
    {
        if (!SteamManager.Initialized) { return; }

        // Kept in a field so the registration stays alive with this component.
        m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);


    }

    /// <summary>
    /// Allows one pause request per overlay opening; cleared when the pause is called and set again
    /// when the overlay closes.
    /// </summary>
    public bool CanCallPause = true;

    void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
        if (OPTIONS.GAME_UI != null)
        {
            if (pCallback.m_bActive != 0)
            {

                // Pauses only when the game core reports ready and not waiting, so opening the
                // overlay while loading does nothing.
                if (OPTIONS.GAME_UI.GAME_CORE.READY == true && OPTIONS.GAME_UI.GAME_CORE.READY_Waiting == false)
                {
                    if (CanCallPause == true)
                    {
                        CanCallPause = false;
                        OPTIONS.ShowPauseCall();
                    }

                }

            }
            else
            {
                CanCallPause = true;
            }
        }



    }




    private void Update()
    {
        if (!SteamManager.Initialized)
        {
            return;
        }






    }

    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;


    public void SteamStaticAchiActive(SteamAchi achi)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }
        SteamUserStats.SetAchievement(achi.ToString().Trim());

       






    }

    public void SteamStateUpInt(SteamState state, int co , int value)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }
        // Sets the absolute total rather than an increment: a current 5 plus a value of 1 stores
        // 6.
        SteamUserStats.SetStat(state.ToString(), co + value);
        SteamUserStats.StoreStats();
        UpdateInGameStat(state, co + value, 0);
     


    }
    public void SteamStateUpFloat(SteamState state, float  co, float value)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }
        SteamUserStats.SetStat(state.ToString(), co + value);
        SteamUserStats.StoreStats();
        UpdateInGameStat(state, (int)(co + value), co + value);
    }
    

    private void UpdateInGameStat(SteamState state, int valueInt , float valueFloat)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }
        // Only the first saved entry whose stat matches is updated; with no match nothing is
        // saved.
        foreach (A_SavedVarsAchi A_r in SAVED_VARS.SAVE_ACHI_STATS)
        {
            
            if (A_r._achi == state)
            {
                A_r._value = valueInt;

                return;
            }
        }
      



    }
    public void CheckSteamAchiWhenGetNewItem()
    {
    }



}
