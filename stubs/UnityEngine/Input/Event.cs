// Stand-in for UnityEngine.Event and EventType (engine, not rebuilt): the GUI event that OnGUI reads as
// Event.current. Input.PressKey queues one; the player loop takes the queue each frame (TakePending) and
// runs OnGUI once per event with Event.current set to it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }

    public class Event
    {
        private static readonly List<Event> pending = new List<Event>();

        public static Event current { get; set; }
        public static void Queue(Event e) { if (e != null) pending.Add(e); }
        public static List<Event> TakePending() { List<Event> l = new List<Event>(pending); pending.Clear(); return l; }

        public EventType type { get; set; } = EventType.Layout;
        public KeyCode keyCode { get; set; }
        public int button { get; set; }
        public Vector2 mousePosition { get; set; }
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag;
        public void Use() { type = EventType.Used; }
    }
}
