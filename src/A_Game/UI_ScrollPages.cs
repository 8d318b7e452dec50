/*
 * Pairs a page GameObject with the Button that selects it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    [System.Serializable]
    public class UI_ScrollPages
    {
        public GameObject _page;
        public Button _select;
    }
}
