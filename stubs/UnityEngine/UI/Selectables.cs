// Stand-in for UnityEngine.UI's Selectable, Navigation, ColorBlock, Button, Toggle, Slider and Dropdown
// (engine, not rebuilt): they keep their state, Select() makes the object the EventSystem's selection, and
// a value change (Toggle.isOn, Slider.value clamped/rounded, Dropdown.value) calls onValueChanged as Unity
// does; a move from the input module selects the explicit navigation's neighbour, but a Slider with none
// on that side takes a horizontal move as one step (1 for whole numbers, a tenth of its range otherwise);
// Submit from the input module clicks a Button or flips a Toggle; a click or Submit on a Dropdown opens
// its list (a "Dropdown List" child with its Canvas), which a pick closes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct Navigation
    {
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Navigation m_Navigation;
        [SerializeField] private ColorBlock m_Colors;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Navigation navigation { get => m_Navigation; set => m_Navigation = value; }
        public ColorBlock colors { get => m_Colors; set => m_Colors = value; }

        public virtual bool IsInteractable() => m_Interactable;

        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es == null) return;
            es.SetSelectedGameObject(gameObject);
        }

        // Explicit navigation only: no layout exists to search for the nearest neighbour.
        internal Selectable FindSelectable(MoveDirection dir)
        {
            Selectable s = dir == MoveDirection.Up ? m_Navigation.selectOnUp : dir == MoveDirection.Down ? m_Navigation.selectOnDown
                : dir == MoveDirection.Left ? m_Navigation.selectOnLeft : dir == MoveDirection.Right ? m_Navigation.selectOnRight : null;
            return s != null && s.isActiveAndEnabled && s.IsInteractable() ? s : null;
        }

        // A move while selected (Unity's OnMove): the selection goes to the neighbour that way.
        internal virtual void Move(MoveDirection dir)
        {
            Selectable to = FindSelectable(dir);
            if (to != null) to.Select();
        }
    }

    public class Button : Selectable, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, ISubmitHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float minValue { get => m_MinValue; set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); } }
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value); }

        // A horizontal move with no neighbour set on that side steps the value, as Unity's slider does.
        internal override void Move(MoveDirection dir)
        {
            bool step = dir == MoveDirection.Left ? navigation.selectOnLeft == null : dir == MoveDirection.Right && navigation.selectOnRight == null;
            if (step && IsInteractable()) Set(value + (dir == MoveDirection.Left ? -1f : 1f) * (m_WholeNumbers ? 1f : (m_MaxValue - m_MinValue) * 0.1f));
            else base.Move(dir);
        }

        private void Set(float v)
        {
            v = Mathf.Clamp(v, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options { get => m_Options; set => m_Options = value; }
        public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public int value
        {
            get => m_Value;
            set
            {
                Hide();
                if (value == m_Value || m_Options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) => Show();
        public virtual void OnSubmit(BaseEventData eventData) => Show();

        public void Show()
        {
            if (!isActiveAndEnabled || !IsInteractable() || transform.Find("Dropdown List") != null) return;
            var list = new GameObject("Dropdown List");
            list.transform.SetParent(transform, false);
            list.AddComponent<Canvas>();
        }

        public void Hide()
        {
            Transform list = transform.Find("Dropdown List");
            if (list != null) Destroy(list.gameObject);
        }
    }
}
