// Stand-in for UnityEngine.EventSystems (engine, not rebuilt): the EventSystem that keeps the current
// selection (and tells ISelectHandler/IDeselectHandler components), event data, handler interfaces
// (IPointerClickHandler among them), the EventTrigger whose entries call their events on a click,
// select, deselect or submit, and the input modules; StandaloneInputModule sends Submit to the selected
// object and a move (once for each new direction of the Input axes it names) to the selected Selectable.
// No pointer raycasting (nothing is drawn).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Imitates selection and keyboard navigation only: the current EventSystem's Update runs the
    /// input module on its own object, which turns axis and button input into a move on the
    /// selected Selectable or a Submit on the selected object's handlers, and a selection change
    /// calls deselect then select handlers directly.
    /// </summary>
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public enum MoveDirection { Left, Up, Right, Down, None }

    public abstract class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem != null ? eventSystem.currentInputModule : null; }
        public BaseInputModule currentInputModule { get; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();
        private GameObject selected;
        private bool selecting;

        public static EventSystem current
        {
            get => systems.Count > 0 ? systems[0] : null;
            set { if (value == null) return; systems.Remove(value); systems.Insert(0, value); }
        }
        public GameObject currentSelectedGameObject => selected;
        public bool sendNavigationEvents = true;
        public BaseInputModule currentInputModule => GetComponent<BaseInputModule>();

        protected virtual void OnEnable() { if (!systems.Contains(this)) systems.Add(this); }
        protected virtual void OnDisable() { systems.Remove(this); }

        public void SetSelectedGameObject(GameObject obj) { SetSelectedGameObject(obj, new BaseEventData(this)); }
        public void SetSelectedGameObject(GameObject obj, BaseEventData data)
        {
            // A call made while a selection change is still running is dropped silently here,
            // whereas Unity logs an error for it.
            if (selecting || obj == selected) return;
            selecting = true;
            GameObject old = selected;
            // Handlers here run on every component, disabled ones included, whereas Unity's event
            // dispatch skips components that are not active and enabled.
            if (old != null) foreach (Component c in old.GetComponents<Component>()) if (c is IDeselectHandler d) d.OnDeselect(data);
            selected = obj;
            if (obj != null) foreach (Component c in obj.GetComponents<Component>()) if (c is ISelectHandler s) s.OnSelect(data);
            selecting = false;
        }

        protected virtual void Update()
        {
            if (current != this) return;
            BaseInputModule module = currentInputModule;
            if (module != null && module.enabled && module.gameObject.activeInHierarchy) module.Process();
        }
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerClick = 4, Select = 9, Deselect = 10, Submit = 15 }

    // The inspector's per-event listeners of an object: a pointer click, select, deselect or submit calls
    // the entries of its kind.
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, ISelectHandler, IDeselectHandler, ISubmitHandler
    {
        [System.Serializable] public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData> { }
        [System.Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        [SerializeField] private List<Entry> m_Delegates = new List<Entry>();
        public List<Entry> triggers { get => m_Delegates; set => m_Delegates = value; }

        void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (Entry e in m_Delegates.ToArray()) if (e.eventID == id) e.callback.Invoke(data);
        }
        public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
        public virtual void OnSelect(BaseEventData eventData) => Execute(EventTriggerType.Select, eventData);
        public virtual void OnDeselect(BaseEventData eventData) => Execute(EventTriggerType.Deselect, eventData);
        public virtual void OnSubmit(BaseEventData eventData) => Execute(EventTriggerType.Submit, eventData);
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem => GetComponent<EventSystem>();
        public abstract void Process();
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        public const int kMouseLeftId = -1;
        protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();
    }

    public class StandaloneInputModule : PointerInputModule
    {
        public string horizontalAxis { get; set; } = "Horizontal";
        public string verticalAxis { get; set; } = "Vertical";
        public string submitButton { get; set; } = "Submit";
        public string cancelButton { get; set; } = "Cancel";
        private MoveDirection held = MoveDirection.None;

        public override void Process()
        {
            EventSystem es = eventSystem;
            if (es == null || !es.sendNavigationEvents) return;
            GameObject sel = es.currentSelectedGameObject;
            if (sel == null) { held = MoveDirection.None; return; }
            float x = Input.GetAxisRaw(horizontalAxis), y = Input.GetAxisRaw(verticalAxis);
            MoveDirection dir = MoveDirection.None;
            if (Mathf.Abs(x) > 0.5f || Mathf.Abs(y) > 0.5f)
                dir = Mathf.Abs(x) > Mathf.Abs(y) ? (x > 0 ? MoveDirection.Right : MoveDirection.Left) : (y > 0 ? MoveDirection.Up : MoveDirection.Down);
            // A held direction moves only once here, whereas Unity's module repeats the move after
            // a delay while the axis stays held; the cancel button is never read here.
            if (dir != MoveDirection.None && dir != held && sel.GetComponent<Selectable>() is Selectable from) from.Move(dir);
            held = dir;
            if (Input.GetButtonDown(submitButton))
            {
                BaseEventData data = new BaseEventData(es);
                foreach (Component c in es.currentSelectedGameObject.GetComponents<Component>()) if (c is ISubmitHandler h) h.OnSubmit(data);
            }
        }
    }
}
