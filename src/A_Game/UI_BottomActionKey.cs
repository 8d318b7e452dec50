/*
 * Pairs a GameObject with its Text label for Inspector setup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    [System.Serializable]
    public class UI_BottomActionKey
    {
        public GameObject _object;
        public Text _text;
    }
}
