/*
 * Each frame, turns the assigned transform to the raft's wind-flag rotation. The core reference is
 * fetched lazily and retried until it exists, and the flag stays still while there is no raft.
 */
using _Functions;
using Aura2API;
using UnityEngine;
using UnityEngine.Rendering;

namespace A_Game
{
    public class A_WindFlag : MonoBehaviour
    {
        A_GameCore CORE;
        public Transform _transform;

        private void Start()
        {
            CORE = RenroRix_tool_vars.GetCore();
        }

        private void Update()
        {
            if (CORE == null) CORE = RenroRix_tool_vars.GetCore();
            else
            {
                if (CORE.Raft != null) _transform.rotation = CORE.Raft.WindFlagRotation;
            }
        }
    }
}
