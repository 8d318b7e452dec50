/*
 * Holds the scene references for the interaction prompts: a main panel with name labels and two
 * lists of action rows, a bottom panel, and a build panel with its own list of rows. Each row
 * groups a panel, label, icon, follow-up label and hold-progress widgets. Start hides all three
 * panels and resets hold progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_UI_Interact : MonoBehaviour
    {
        [Header("Main Interact")]
        public Text _Name;
        public Text _SpecialNameLabel;
        public Text _NameHandleObject;
        public Text _SpecialNameHandleObject;
        public GameObject InteractMainPanel;

        /// <summary>
        /// Serializable so that lists of these rows can be filled in the inspector, one entry per
        /// on-screen action or slot.
        /// </summary>
        [Serializable]
        public class _a_ui_interact_ui
        {
            public GameObject Panel;
            public Text _Label;
            public Image _Ico;
            public Text _LabelNext;

            [Header("Hold progress")]
            public Image _holdProgress;
            public Text _holdLabel;
        }
        public List<_a_ui_interact_ui> InteractActions = new List<_a_ui_interact_ui>();
        public List<_a_ui_interact_ui> InteractSpecialActions = new List<_a_ui_interact_ui>();

        [Header("Bottom Interact")]
        public GameObject InteractBottomPanel;
        public List<_a_ui_interact_ui> BottomActions = new List<_a_ui_interact_ui>();

        [Header("Build Interact")]
        public GameObject InteractBuildPanel;
        public List<_a_ui_interact_ui> BuildSlots = new List<_a_ui_interact_ui>();

        /// <summary>
        /// Hides every panel and clears the hold bars of the first two InteractActions rows, so
        /// that list must hold at least two entries.
        /// </summary>
        void Start()
        {
            InteractMainPanel.SetActive(false);
            InteractBottomPanel.SetActive(false);
            InteractBuildPanel.SetActive(false);

            InteractActions[0]._holdProgress.gameObject.SetActive(false);
            InteractActions[0]._holdProgress.fillAmount = 0;

            InteractActions[1]._holdProgress.gameObject.SetActive(false);
            InteractActions[1]._holdProgress.fillAmount = 0;
        }
    }

}
