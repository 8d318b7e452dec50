/*
 * Drives a UI Image fill bar from a value on a 0-100 scale. It can also update up to four text
 * labels, tint the bar by thresholds and show a special object when the value is low. Callers pass
 * percentages, which GetCorrectCurValue can produce from a current and a maximum.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


namespace A_Game
{
    public class A_UI_FillBar : MonoBehaviour
    {
        public Image FillBar;
        /// <summary>
        /// Fill fraction reached at value 100, because fillAmount is MaxField / 100 * value.
        /// </summary>
        [Range(0, 1)]
        public float MaxField = 1;
        public bool _changeColor = false;

        [Range(0, 100)]
        public float C_BadFrom = 75;
        [Range(0, 100)]
        public float C_NotOKFrom = 50;

        public A_CanvasAlpha _group;

        [Header(" - Next vars")]
        public Text ValueA, ValueB, ValueC, ValueD;

        [Header(" - Colors")]
        public Color C_Bad, C_NotOK, C_OK;
        [Range(0,100)]
        public float C_OKFrom;

        [Header(" - Special")]
        public bool _anySpecial = false;
        [Range(0, 100)]
        public float _specialFrom = 20;
        public GameObject _specialObject;

        [Header(" - Special next")]
        public GameObject wholeBar;

        public void UpdateFillBar(float value, bool _vAshow = false, string _valueA = "", bool _vBshow = false, string _valueB = "", bool _vCshow = false, string _valueC = "", bool _vDshow = false, string _valueD = "")
        {
            // E.g. MaxField 1 and value 25 give 0.25, while MaxField 0.5 gives 0.125; the fill is
            // written only when it differs.
            if (FillBar.fillAmount != MaxField / 100 * value)
            {
                FillBar.fillAmount = MaxField / 100 * value;
            }


            // Labels whose show flag is false keep their previous text rather than being cleared.
            if (_vAshow)
            {
                if (ValueA.text != _valueA)
                {
                    ValueA.text = _valueA;
                }
            }
            if (_vBshow)
            {
                if (ValueB.text != _valueB)
                {
                    ValueB.text = _valueB;
                }
            }
            if (_vCshow)
            {
                if (ValueC.text != _valueC)
                {
                    ValueC.text = _valueC;
                }
            }
            if (_vDshow)
            {
                if (ValueD.text != _valueD)
                {
                    ValueD.text = _valueD;
                }
            }

            if (_changeColor)
            {
                // Higher values count as worse: with the defaults 75 and 50, value 80 turns C_Bad,
                // 60 turns C_NotOK and 40 turns C_OK.
                if (value >= C_BadFrom)
                {
                    FillBar.color = C_Bad;
                }
                if (value >= C_NotOKFrom && value < C_BadFrom)
                {
                    FillBar.color = C_NotOK;
                }
                if (value < C_NotOKFrom)
                {
                    FillBar.color = C_OK;
                }
            }

            if (_anySpecial)
            {
                // The special object shows at or below _specialFrom, e.g. at 20 or less with the
                // default.
                if (value <= _specialFrom)
                {
                    RenroRix_tool_vars.ActiveObject(_specialObject, true);
                } else
                {
                    RenroRix_tool_vars.ActiveObject(_specialObject, false);
                }
            }
        }

        public float GetCorrectCurValue(float _cur, float _max)
        {
            // Current as a percentage of max: 30 of 120 gives 25. A max of zero yields infinity or
            // NaN instead of an exception.
            float _calc = _cur / (_max / 100);
            return _calc;
        }
    }
}
