/*
 * Toggles one entry of a building menu. An entry is either a category, whose child element panel
 * opens and closes, or a single element, whose name panel shows and whose background is tinted by
 * whether the player's craft level reaches _fromLv. Activate and DeActivate mirror each other and
 * both drive _lem. The tint colours come from the shared core's building system.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_BuildingSystemUISlot : MonoBehaviour
    {
        [Header("Base")]
        public bool _imCategory = true;
        public GameObject _namePanel;
        public Text _name;
        public Image _BG;
        public Image _ico;
        public GameObject _lem;

        [Header("Category setUp")]
        public GameObject ElementsHandler;
        public GameObject UI_ElementSlotPrefab;
        public List<A_BuildingSystemUISlot> UI_Slots = new List<A_BuildingSystemUISlot>();

        [Header("RuntimeData")]
        public A_GameCore CORE;
        /// <summary>
        /// Lowest craft level this element needs. With Craft_LV 2 and _fromLv 3 the background gets
        /// IcoNOTOK, and with Craft_LV 3 it gets IcoOK.
        /// </summary>
        public int _fromLv = 1;

        public void Activate()
        {
            _lem.SetActive(true);
            if (!_imCategory)
            {
                _namePanel.SetActive(true);
                // The same level test runs in DeActivate, so the tint matches the level whether
                // the entry is selected or not.
                if(CORE.PlayerStats.SKILLS.Craft_LV < _fromLv)
                {
                    _BG.color = CORE.BUILDING_SYSTEM.IcoNOTOK;
                } else
                {
                    _BG.color = CORE.BUILDING_SYSTEM.IcoOK;
                }
            }
            if (_imCategory)
            {
                ElementsHandler.SetActive(true);
            }
        }

        public void DeActivate()
        {
            _lem.SetActive(false);
            if (!_imCategory)
            {
                _namePanel.SetActive(false);
                if (CORE.PlayerStats.SKILLS.Craft_LV < _fromLv)
                {
                    _BG.color = CORE.BUILDING_SYSTEM.IcoNOTOK;
                }
                else
                {
                    _BG.color = CORE.BUILDING_SYSTEM.IcoOK;
                }
            }
            if (_imCategory)
            {
                ElementsHandler.SetActive(false);
            }
        }

    }
}
