/*
 * Shows notifications in two stacked UI columns: a small right column, and a large left column
 * used for perk, challenge, collectible, exploration, supply drop and POI attack events. Skill
 * experience gains are summed per skill and only produce a notification once the total reaches the
 * configured threshold. Each shown notification is a clone of a hidden template, filled with the
 * event data and offset vertically by a running counter for its column.
 */
using UnityEngine;

namespace A_Game
{
    public class A_ItemNotifyInfo : MonoBehaviour
    {
        [Header("Setup")]
        public A_UI UI;
        [Header(" - small right")]
        [Header("UI")]
        public RectTransform UI_NotifyHandler;
        public GameObject UI_Notify_prefab;
        [Header(" - big Left")]
        public RectTransform UI_NotifyHandlerLEFT;
        public GameObject UI_Notify_prefabLEFT;

        [Header("Runtime")]
        public int _countR;
        /// <summary>
        /// When a column counter equals its cache value, both are reset to 0, so the next
        /// notification starts at the bottom of that column again.
        /// </summary>
        public int _countRCache;
        public int _countL;
        public int _countLCache;
        /// <summary>
        /// Vertical spacing per notification in each column. For example, the third right-hand
        /// notice sits at y = 2 * 40 = 80.
        /// </summary>
        private float RightVyska = 40;
        private float LeftVyska = 100;

        private float PlayerExp;
        private float GatherExp;
        private float CraftExp;
        private float CombatExp;
        private float DriveExp;
        /// <summary>
        /// The templates are hidden so that they stay out of view. Clones made from an inactive
        /// template are also inactive until they are filled.
        /// </summary>
        void Start()
        {
            UI_Notify_prefab.SetActive(false);
            UI_Notify_prefabLEFT.SetActive(false);
        }

        /// <summary>
        /// Nothing is shown or accumulated while a cutscene is running. Exp events for any
        /// subfamily other than the five skills never set _canCreate, so they produce no
        /// notification.
        /// </summary>
        public void AddToNotify(A_notifyType _TYPE, SO_Item_Data _SO_ITEM, A_ItemData _itemData, A_Item _item, float _VALUE, bool _plus = true, A_PlayerCollectiblesData _collectibles = null, A_WorldPOIProgress _poiData = null, _worldMapIconType _MAP_ICOTYPE = _worldMapIconType.Default, A_notifyTypePerkType _fromPerkType = A_notifyTypePerkType.none, SO_POIs _poi = null)
        {

            if (UI.CORE.CUT_SCENE._run) return;

            // Gains that keep a skill's total below the threshold are only added and then return
            // early. For example, with threshold 10, gains of 4 and 4 store 8 silently.
            if (_TYPE == A_notifyType.Exp)
            {
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillPlayerLV && PlayerExp + _VALUE < UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom) { PlayerExp += _VALUE; return; }
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillGather && GatherExp + _VALUE < UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom) { GatherExp += _VALUE; return; }
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillCraft && CraftExp + _VALUE < UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom) { CraftExp += _VALUE; return; }
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillCombat && CombatExp + _VALUE < UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom) { CombatExp += _VALUE; return; }
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillDrive && DriveExp + _VALUE < UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom) { DriveExp += _VALUE; return; }
            }

            bool _canCreate = false;

            bool _right = true;
            if (_TYPE == A_notifyType.AquirePerks) _right = false;
            if (_TYPE == A_notifyType.Challenge) _right = false;
            if (_TYPE == A_notifyType.Collectibles) _right = false;
            if (_TYPE == A_notifyType.Explore) _right = false;
            if (_TYPE == A_notifyType.SupplyDrop) _right = false;
            if (_TYPE == A_notifyType.POI_AttackStart) _right = false;
            if (_TYPE == A_notifyType.POI_AttackEnd) _right = false;

            // A gain that reaches the threshold is added, the total is reset to 0, and a
            // notification is created. It carries only this last gain as its value: the third gain
            // of 4 brings the total to 12 and shows 4.
            if (_TYPE == A_notifyType.Exp)
            {
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillPlayerLV)
                {
                    PlayerExp += _VALUE;
                    if (PlayerExp >= UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom)
                    {
                        PlayerExp = 0;
                        _canCreate = true;
                    }
                }
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillGather)
                {
                    GatherExp += _VALUE;
                    if (GatherExp >= UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom)
                    {
                        GatherExp = 0;
                        _canCreate = true;
                    }
                }
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillCraft)
                {
                    CraftExp += _VALUE;
                    if (CraftExp >= UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom)
                    {
                        CraftExp = 0;
                        _canCreate = true;
                    }
                }
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillCombat)
                {
                    CombatExp += _VALUE;
                    if (CombatExp >= UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom)
                    {
                        CombatExp = 0;
                        _canCreate = true;
                    }
                }
                if (_SO_ITEM._itemSubFamily == _item_subFamily.skillDrive)
                {
                    DriveExp += _VALUE;
                    if (DriveExp >= UI.CORE.GAME_SETUP.Notify_SkillexpNotifyFrom)
                    {
                        DriveExp = 0;
                        _canCreate = true;
                    }
                }
            }
            else
            {
                _canCreate = true;
            }


            if (!_canCreate) return;

            GameObject neobj = Instantiate(_right ? UI_Notify_prefab : UI_Notify_prefabLEFT, _right ? UI_NotifyHandler : UI_NotifyHandlerLEFT) as GameObject;
            RectTransform rectTransform = neobj.GetComponent<RectTransform>();
            A_ItemNotifyInfoData MEDATA = neobj.GetComponent<A_ItemNotifyInfoData>();

            MEDATA._right = _right;
            MEDATA._showed = false;
            MEDATA._type = _TYPE;
            MEDATA._SOitem = _SO_ITEM;
            MEDATA._itemData = _itemData;
            MEDATA._item = _item;
            MEDATA._value = _VALUE;
            MEDATA._plusValue = _plus;
            MEDATA.NOTIFY = this;
            MEDATA._collectibles = _collectibles;
            MEDATA._poiData = _poiData;
            MEDATA._MAP_ICOTYPE = _MAP_ICOTYPE;
            MEDATA._fromPerkType = _fromPerkType;
            MEDATA._poi = _poi;
            // Counters that have gone negative are clamped back to 0 before they are used as stack
            // positions.
            if (_countR < 0) _countR = 0;
            if (_countL < 0) _countL = 0;

            if (_countR == _countRCache) { _countR = 0; _countRCache = 0; }
            if (_countL == _countLCache) { _countL = 0; _countLCache = 0; }


            if (_right)
            {
                rectTransform.anchoredPosition = new Vector2(0, _countR * RightVyska);
                _countR += 1;
            }
            else
            {
                rectTransform.anchoredPosition = new Vector2(0, _countL * LeftVyska);
                _countL += 1;
            }

            // The clone is activated only after every field and its position are set. _start then
            // marks it ready to run.
            neobj.SetActive(true);
            MEDATA._start = true;
        }
    }
}
