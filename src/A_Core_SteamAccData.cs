/*
 * When Steam is initialised at start, caches the player's display name and Steam ID; otherwise
 * both keep their defaults.
 */
using UnityEngine;

using Steamworks;

public class A_Core_SteamAccData : MonoBehaviour
{
    public string steamName = "";
    public CSteamID steamID;
    void Start()
    {
        if (SteamManager.Initialized)
        {
            steamName = SteamFriends.GetPersonaName();
            steamID = SteamUser.GetSteamID();
        }
    }
    void Update()
    {

    }
}
