/*
 * Serializable set of colours for drawing a path, its inactive parts, a frustum and handles.
 */
using System;
using UnityEngine;

namespace A_Game
{
    [Serializable]
    public class CPC_Visual
    {
        public Color pathColor = Color.green;

        public Color inactivePathColor = Color.gray;

        public Color frustrumColor = Color.white;

        public Color handleColor = Color.yellow;
    }
}
