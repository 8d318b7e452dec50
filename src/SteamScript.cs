/*
 * Logs the signed-in player's name and ID at start, and registers an overlay callback that logs
 * each time the overlay opens or closes.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SteamScript : MonoBehaviour
{
    void Start()
    {
        if (SteamManager.Initialized)
        {
            Debug.Log(SteamFriends.GetPersonaName() + " " + SteamUser.GetSteamID());
        }

    }
 
    // Update is called once per frame
    void Update()
    {
       
    }

    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;


    void OnEnable()
    {
        if (SteamManager.Initialized)
        {
            // Kept in a field so the registration stays alive; skipped when Steam failed to
            // initialize.
            m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }
    }
  
    public void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {

        Debug.Log("call");
        // m_bActive is nonzero while the overlay is shown and zero once it closes.
        if (pCallback.m_bActive != 0)
        {
            Debug.Log("Steam Overlay has been activated");
        }
        else
        {
            Debug.Log("Steam Overlay has been closed");
        }
    }

}
