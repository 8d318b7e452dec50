/*
 * Holds a UNET message id set above MsgType.Highest, the range UNET keeps for its own messages.
 */
using UnityEngine;
using UnityEngine.Networking;

public static class NetworkMessages
{
    public const short SpawnRequestMsg = 1001;
}
