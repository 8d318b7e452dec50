// Turns one line of input into what the engine would deliver: a click on a wired control, a UI control
// or a tool's inspector field changed, a key or input button pressed, an axis held, the player's view
// and walk (the start's part of physics), what the screen shows of an object (the start's part of
// rendering), joystick names, or frames.
// Objects are named by their name or by the end of their path in the hierarchy ("Backpack/Slot0").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameHost
{
    public static class Commands
    {
        public static void Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            string rest = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "call":
                    if (words.Length > 2 && !words[1].Contains('.')) CallOn(words[1], words[2], words.Skip(3).ToArray());
                    else Call(words[1], words.Skip(2).ToArray());
                    break;
                case "set":
                    if (words.Length > 3 && words[2].Contains('.')) SetField(words[1], words[2], words[3]);
                    else Set(LastWordOff(rest), words[words.Length - 1]);
                    EngineLoop.Step();
                    break;
                case "key": foreach (string key in words.Skip(1)) Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key)); EngineLoop.Step(); break;
                case "button": Input.PressButton(rest); EngineLoop.Step(); break;
                case "hold":
                    for (int f = int.Parse(words[words.Length - 1]); f > 0; f--) { Input.PressButton(LastWordOff(rest)); EngineLoop.Step(); }
                    break;
                case "axis": Input.SetAxis(LastWordOff(rest), float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture)); break;
                case "joystick": Input.SetJoystickNames(words.Length > 1 ? new[] { rest } : new string[0]); break;
                case "look": Look(words.Length > 1 ? rest : null); EngineLoop.Step(); break;
                case "enter": Trigger(rest, "OnTriggerEnter"); EngineLoop.Step(); break;
                case "leave": Trigger(rest, "OnTriggerExit"); EngineLoop.Step(); break;
                case "show": Console.Write(Show(rest)); break;
                case "frames": EngineLoop.Run(int.Parse(words[1])); break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }

        static string LastWordOff(string s) => s.Substring(0, Math.Max(0, s.LastIndexOf(' '))).Trim();

        // The loaded object of that name, or whose path in the hierarchy ends with it; active ones first.
        public static GameObject Find(string name)
        {
            GameObject found = null;
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
            {
                if (!Named(t.gameObject, name)) continue;
                if (t.gameObject.activeInHierarchy) return t.gameObject;
                if (found == null) found = t.gameObject;
            }
            if (found == null) Console.WriteLine("No object " + name);
            return found;
        }

        static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        // Clicks the control of the loaded scenes that is wired to Class.Method (see Click).
        public static void Call(string target, params string[] args) => Click(null, target, args);

        // The same, where the control or the component whose method it calls is the named object.
        public static void CallOn(string objectName, string target, params string[] args) => Click(objectName, target, args);

        // A player's click on the active control whose event the scene wires to Class.Method on a component
        // of that class (a Button clicks, a Toggle flips, a Slider or Dropdown takes the value given, an
        // EventTrigger gets its kind of event). Nothing else: a method that no control calls is not reached.
        static void Click(string objectName, string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            foreach (MonoBehaviour c in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!c.isActiveAndEnabled || !(c is Selectable || c is EventTrigger)) continue;
                foreach (var (ev, kind) in Events(c))
                    for (int i = 0; i < ev.GetPersistentEventCount(); i++)
                    {
                        UnityEngine.Object to = ev.GetPersistentTarget(i);
                        if (to == null || ev.GetPersistentMethodName(i) != method || !IsA(to.GetType(), typeName)) continue;
                        if (objectName != null && !Named(c.gameObject, objectName) && !(to is Component own && Named(own.gameObject, objectName))) continue;
                        Fire(c, kind, args);
                        return;
                    }
            }
            Console.WriteLine("Nothing wired to " + target + (objectName == null ? "" : " on " + objectName));
        }

        static bool IsA(Type t, string name) => t != null && (t.Name == name || IsA(t.BaseType, name));
        static bool Named(GameObject go, string name) => go.name == name || ("/" + PathOf(go.transform)).EndsWith("/" + name);

        // The events that a component holds, with the kind of event of an EventTrigger's entry.
        static IEnumerable<(UnityEventBase, EventTriggerType)> Events(MonoBehaviour c)
        {
            if (c is EventTrigger trigger) { foreach (EventTrigger.Entry e in trigger.triggers) yield return (e.callback, e.eventID); yield break; }
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(c) is UnityEventBase ev) yield return (ev, EventTriggerType.PointerClick);
        }

        static void Fire(MonoBehaviour c, EventTriggerType kind, string[] args)
        {
            var data = new PointerEventData(EventSystem.current);
            if (c is Selectable s && !s.IsInteractable()) { Console.WriteLine(c.name + " is not interactable"); return; }
            // The value that a slider or a dropdown takes.
            Type takes = c is Slider ? typeof(float) : c is Dropdown ? typeof(int) : null;
            object value = null;
            if (takes != null && !TryParse(args.FirstOrDefault(), takes, out value)) { Console.WriteLine(c.name + " takes a value"); return; }
            try
            {
                // A pointer press selects what it presses, as the event system does.
                if (c is Selectable && !(c is Slider)) EventSystem.current?.SetSelectedGameObject(c.gameObject);
                switch (c)
                {
                    case Button button: button.onClick.Invoke(); break;
                    case Toggle toggle: toggle.isOn = !toggle.isOn; break;
                    case Slider slider: slider.value = (float)value; break;
                    case Dropdown dropdown: dropdown.value = (int)value; break;
                    case EventTrigger trigger:
                        if (kind == EventTriggerType.Select) EventSystem.current?.SetSelectedGameObject(c.gameObject);
                        else if (kind == EventTriggerType.Deselect) EventSystem.current?.SetSelectedGameObject(null);
                        else foreach (Component h in c.GetComponents<Component>())
                        {
                            if (kind == EventTriggerType.Submit && h is ISubmitHandler submit) submit.OnSubmit(data);
                            else if (kind == EventTriggerType.PointerClick && h is IPointerClickHandler click) click.OnPointerClick(data);
                        }
                        break;
                }
            }
            // A script's exception in a click is logged, as the engine logs it, and the game goes on.
            catch (Exception e) { EngineLoop.Report(e); }
        }

        // The value typed, in the type that the control or field takes; false where it is missing or of
        // another type.
        static bool TryParse(string s, Type t, out object value)
        {
            value = null;
            try { value = t.IsEnum ? Enum.Parse(t, s) : t == typeof(string) ? s : Convert.ChangeType(s, t, CultureInfo.InvariantCulture); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException) { }
            return value != null;
        }

        // What a user's drag, click or pick does to a slider, toggle or dropdown that is shown and
        // interactable: its value changes and its onValueChanged fires.
        public static void Set(string objectName, string value)
        {
            GameObject go = Find(objectName);
            if (go == null) return;
            Selectable control = go.GetComponent<Selectable>();
            if (!(control is Slider || control is Toggle || control is Dropdown)) { Console.WriteLine(objectName + " has no slider, toggle or dropdown"); return; }
            if (!go.activeInHierarchy || !control.IsInteractable()) { Console.WriteLine(objectName + " is hidden or not interactable"); return; }
            if (control is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            else if (control is Toggle toggle) toggle.isOn = bool.Parse(value);
            else ((Dropdown)control).value = int.Parse(value);
        }

        // A developer's change of an inspector field of one of the game's tools while the game runs, which
        // the tool reads in Update: the translation tool's, the Steam client's resetStats, the dev zone's tools.
        public static void SetField(string objectName, string target, string value)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), field = target.Substring(dot + 1);
            if (!(typeName == "A_Core_TranslateExportImport" || typeName == "A_Core_Client" && field == "resetStats" || typeName.StartsWith("A_Dev_")))
            { Console.WriteLine(target + " is not a tool's inspector field"); return; }
            GameObject go = Find(objectName);
            if (go == null) return;
            Component c = Array.Find(go.GetComponents<Component>(), x => x.GetType().Name == typeName);
            FieldInfo f = c == null ? null : c.GetType().GetField(field);
            if (f == null) { Console.WriteLine("No field " + target + " on " + objectName); return; }
            if (TryParse(value, f.FieldType, out object typed)) f.SetValue(c, typed);
            else Console.WriteLine(target + " takes a value");
        }

        // The player's view rests on the object: the player steps up to it (within reach of the interact
        // manager) and the camera turns to its collider, so the rays from the camera hit it first. Where
        // the camera stands too far, inside the object or behind another collider, the player steps to
        // the side he comes from, or else round the object (by eighths of a turn) to the first side that
        // sees it. Without an object the camera looks up at the sky.
        public static void Look(string objectName)
        {
            Camera camera = Camera.main;
            if (camera == null) { Console.WriteLine("No player camera"); return; }
            if (objectName == null) { camera.transform.rotation = Quaternion.LookRotation(Vector3.up, Vector3.forward); return; }
            GameObject go = Find(objectName);
            Collider collider = go == null ? null : go.GetComponentInChildren<Collider>();
            if (collider == null) { if (go != null) Console.WriteLine(objectName + " has no collider"); return; }
            Bounds b = collider.bounds;
            Vector3 away = camera.transform.position - b.center;
            away.y = 0f;
            if (away.sqrMagnitude < 0.0001f) away = Vector3.back;
            for (int turn = 0; turn <= 8 && !Sees(camera.transform.position, collider); turn++)
            {
                Vector3 side = Quaternion.Euler(0f, 45f * (turn % 8), 0f) * away.normalized;
                Vector3 stand = b.ClosestPoint(b.center + side * 1000f) + side;
                camera.transform.root.position += stand - camera.transform.position;
            }
            camera.transform.rotation = Quaternion.LookRotation(b.center - camera.transform.position);
        }

        // Within reach of the collider, with nothing before it on the ray to its centre.
        static bool Sees(Vector3 from, Collider collider) =>
            (collider.bounds.ClosestPoint(from) - from).magnitude <= 1.5f && Physics.Raycast(from, collider.bounds.center - from, out RaycastHit hit) && hit.collider == collider;

        // The player walks into or out of the object's trigger: the message goes to the trigger's object
        // with each of the player's colliders, and to each of those with the trigger, as physics sends it.
        // With a second object ("enter SellZone FoundCar", "enter Hull TerrainChunk") that object's
        // collider meets the trigger instead: a car the player drives, the raft's hull on the ground.
        public static void Trigger(string names, string message)
        {
            string[] both = names.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string objectName = both[0];
            GameObject go = Find(objectName);
            Collider trigger = go == null ? null : go.GetComponentInChildren<Collider>();
            GameObject other = both.Length > 1 ? Find(both[1]) : GameObject.FindGameObjectWithTag("Player");
            if (trigger == null || other == null) { Console.WriteLine(go == null ? "" : objectName + " has no trigger"); return; }
            Collider[] touching = both.Length > 1 ? new[] { other.GetComponentInChildren<Collider>() } : other.GetComponentsInChildren<Collider>();
            foreach (Collider own in touching)
                if (own != null) Physics.StandInTrigger(trigger, own, message == "OnTriggerEnter");
        }

        // What the screen shows of the object and its children: active texts, images' sprites, colours
        // and fills, slider and toggle values, audio sources, the listener's volume, and which parts are hidden.
        public static string Show(string objectName)
        {
            GameObject go = Find(objectName);
            var text = new StringBuilder();
            if (go != null && !go.activeInHierarchy) text.AppendLine(objectName + " (hidden)");
            else if (go != null) Show(go.transform, 0, text);
            return text.ToString();
        }

        static bool Show(Transform t, int depth, StringBuilder text)
        {
            string pad = new string(' ', depth * 2);
            if (!t.gameObject.activeSelf)
            {
                // A hidden part is named where it holds a text to show.
                if (!Array.Exists(t.GetComponentsInChildren<Text>(true), x => x.text != "")) return false;
                text.AppendLine(pad + t.name + " (hidden)");
                return true;
            }
            var own = new StringBuilder();
            foreach (Component c in t.GetComponents<Component>())
                switch (c)
                {
                    case Text label when label.enabled && label.text != "": own.Append(" \"" + label.text + "\""); break;
                    case Image image when image.enabled:
                        if (image.sprite != null && image.sprite.name != "") own.Append(" sprite " + image.sprite.name);
                        if (image.color != Color.white) own.Append(" colour " + image.color);
                        if (image.fillAmount < 1f) own.Append(" fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                        break;
                    case AudioSource source: own.Append(" clip " + (source.clip == null ? "none" : source.clip.name) + " volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture) + (source.isPlaying ? " playing" : " stopped")); break;
                    case AudioListener _: own.Append(" listener volume " + AudioListener.volume.ToString("0.00", CultureInfo.InvariantCulture)); break;
                    case Slider slider: own.Append(" " + slider.value.ToString(CultureInfo.InvariantCulture) + " of " + slider.maxValue.ToString(CultureInfo.InvariantCulture)); break;
                    case Toggle toggle: own.Append(toggle.isOn ? " on" : " off"); break;
                    case Dropdown dropdown: own.Append(" option " + dropdown.value); break;
                }
            var children = new StringBuilder();
            for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, children);
            if (own.Length == 0 && children.Length == 0 && depth > 0) return false;
            text.AppendLine(pad + t.name + own);
            text.Append(children);
            return true;
        }
    }
}
