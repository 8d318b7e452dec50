/*
 * Holds one map icon's state: its UI elements, position, type and done flag, plus three flags
 * saying which payload (POI, other icon, quest) the entry carries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    [Serializable]
    public class A_ActiveMapIconsData
    {
        public RectTransform _rect;
        public Vector2 POS;
        public _worldMapIconType TYPE;
        public bool DONE;
        public Image ICO;
        public bool itsPOi = false;
        public A_WorldPOIDataForSave DATA_POI;
        public bool itsOther = false;
        public A_WorldMapIconsSaveData DATA_OTHER;
        public bool itsQuest = false;
        public A_QuestData DATA_QUEST;
        public A_WorldMapIcon_UI UI;
    }
}
