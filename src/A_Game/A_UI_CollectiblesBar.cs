/*
 * Draws one collectible challenge as a fill bar and, on hover or selection, fills a shared info
 * panel with its icon, name, description, perk reward and completion state. Progress comes from
 * DATA, which may be null and then counts as zero, while the labels and the goal come from
 * COLLECTIBLES. OnSelect also moves the scrolling root so that a bar selected by navigation stays
 * inside a vertical window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace A_Game
{
    public class A_UI_CollectiblesBar : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        [Header("SetUp")]
        public RectTransform _rect;
        public A_UI_FillBar FillBar;
        public Sprite _cleanIco;
        public Image _lem;

        [Header("Runtime")]
        public RectTransform _myRoot;
        /// <summary>
        /// Player progress; null means no progress is recorded and the bar shows zero.
        /// </summary>
        public A_PlayerCollectiblesData DATA;
        public SO_Collectibles COLLECTIBLES;

        public void FillData()
        {
            float _dataB = 0f;
            if(DATA != null)
            {
                _dataB = DATA.PROGRESS;
            }

            // Completion is checked against the goal of DATA's own collectibles object, while the
            // unfinished branch divides by the goal of COLLECTIBLES.
            if (DATA != null && DATA.PROGRESS >= DATA.COLLECTIBLES_OBJECT.CollectiblesNeed)
            {
                // A finished challenge swaps the bar for the special object and shows the progress
                // without the goal. If FillBar has _anySpecial set, UpdateFillBar toggles
                // _specialObject again by value after this.
                FillBar.wholeBar.SetActive(false);
                FillBar._specialObject.SetActive(true);

                FillBar.UpdateFillBar(0, true, "<color=#" + RenroRix_tool_vars.StringColorGRAYLight + ">" + COLLECTIBLES.GetName() + "</color>", true, "<color=#" + RenroRix_tool_vars.StringColorORANGE + ">" + _dataB.ToString("F0") + "</color>");
            } else
            {
                FillBar.wholeBar.SetActive(true);
                FillBar._specialObject.SetActive(false);

                // Converts progress to the 0-100 scale that UpdateFillBar expects: progress 3 with
                // a goal of 12 gives 3 / 0.12 = 25, a quarter-full bar labelled "3 | 12".
                FillBar.UpdateFillBar(_dataB / (COLLECTIBLES.CollectiblesNeed / 100f), true, COLLECTIBLES.GetName(), true, "<color=#" + RenroRix_tool_vars.StringColorORANGE + ">" + _dataB.ToString("F0") + "</color>" + " | " + COLLECTIBLES.CollectiblesNeed.ToString("F0"));
            }

        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Select();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            DeSelect();
        }

        //------------------------------------------------ CONTROLLERS

        public void OnSelect(BaseEventData eventData)
        {
            Select();

            // Vertical offset of the bar inside the scrolled view, found as the root offset plus
            // the bar offset.
            float _calcBonos = _myRoot.anchoredPosition.y + _rect.anchoredPosition.y;

            // Near the top (at or above -40) the root moves 60 down, and near the bottom (at or
            // below -500) it moves 60 up; x is reset to 0 either way. E.g. root 0 and bar -20 give
            // -20, so the root moves to -60.
            if(_calcBonos >= -40)
            {
                _myRoot.anchoredPosition = new Vector2(0, _myRoot.anchoredPosition.y - 60);
            }
            if (_calcBonos <= -500)
            {
                _myRoot.anchoredPosition = new Vector2(0, _myRoot.anchoredPosition.y + 60);
            }
        }

        public void OnDeselect(BaseEventData eventData)
        {
            DeSelect();
        }

        public void Select()
        {
            _lem.enabled = true;
            A_UI_ItemInfoPanel _panel = RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_PanelInfo;

            // Panel fields are written only while the shared panel reports that it is in
            // collectibles mode, but the panel is shown either way.
            if (_panel.ImCollectiblesInfoPanel())
            {
                if (COLLECTIBLES.ExistIco())
                {
                    _panel._itemPanel_Ico.sprite = COLLECTIBLES.GetIco();
                }
                else
                {
                    // Fallback icon for a collectible that has none.
                    _panel._itemPanel_Ico.sprite = _cleanIco;
                }
                _panel._itemPanel_itemName.text = COLLECTIBLES.GetName();
                _panel._itemPanel_itemInfo.text = COLLECTIBLES.COLLECTIBLES_Description;

                _panel.CollectiblesPerkValue.text = COLLECTIBLES.PerkPointsReward.ToString();

                bool _Done = false;
                if(DATA != null)
                {
                    if(DATA.PROGRESS >= DATA.COLLECTIBLES_OBJECT.CollectiblesNeed)
                    {
                        _Done = true;
                    }
                }

                if (_Done)
                {
                    _panel.CollectiblesPerkInfoText.text = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">Challenge completed</color>";
                    _panel.CollectiblesDone.SetActive(true);
                }
                else
                {
                    _panel.CollectiblesPerkInfoText.text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.white) + ">Perk Points will be Awarded</color>";
                    _panel.CollectiblesDone.SetActive(false);
                }
            }

            RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_PanelInfo.gameObject.SetActive(true);
        }

        public void DeSelect()
        {
            // Hides the shared panel, whichever bar opened it.
            _lem.enabled = false;
            RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_PanelInfo.gameObject.SetActive(false);
        }

         
    }
}
