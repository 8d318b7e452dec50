/*
 * One sail of the raft: the object shown with the sail up and the one shown with it down.
 * A_RaftMovement.SailsUpDown switches them for every sail it knows.
 */
using UnityEngine;

namespace A_Game
{
    public class A_RaftSail : MonoBehaviour
    {
        public GameObject SailOn;
        public GameObject SailOff;
    }
}
