// Turns one line of input into what the engine would deliver: a button's inspector call, a UI control
// or an inspector field changed, a key or input button pressed, an axis held, the player's view and walk
// (the start's part of physics), what the screen shows of an object (the start's part of rendering),
// joystick names, or frames.
// Objects are named by their name or by the end of their path in the hierarchy ("Backpack/Slot0").
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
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
                if (t.name != name && !("/" + PathOf(t)).EndsWith("/" + name)) continue;
                if (t.gameObject.activeInHierarchy) return t.gameObject;
                if (found == null) found = t.gameObject;
            }
            if (found == null) Console.WriteLine("No object " + name);
            return found;
        }

        static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        // Invokes Class.Method on the scene's object of that class, as a wired button would.
        public static object Call(string target, params string[] args) => Invoke(null, target, args);

        // Invokes Class.Method on that component of the named object.
        public static object CallOn(string objectName, string target, params string[] args)
        {
            GameObject go = Find(objectName);
            return go == null ? null : Invoke(go, target, args);
        }

        static object Invoke(GameObject on, string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            Type type = typeof(A_Core.A_Core_Options).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
            if (type == null) { Console.WriteLine("No class " + typeName); return null; }
            UnityEngine.Object obj = on != null ? on.GetComponent(type) : UnityEngine.Object.FindObjectOfType(type, true);
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length);
            if (m == null || (obj == null && !m.IsStatic)) { Console.WriteLine("Cannot call " + target); return null; }
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                values[i] = i < args.Length ? Parse(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
            try { return m.Invoke(m.IsStatic ? null : obj, values); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static object Parse(string s, Type t)
        {
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(string)) return s;
            if (t == typeof(bool)) return bool.Parse(s);
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        // What a user's drag, click or pick does to a slider, toggle or dropdown: its value changes and
        // its onValueChanged fires.
        public static void Set(string objectName, string value)
        {
            GameObject go = Find(objectName);
            if (go == null) return;
            if (go.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            else if (go.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = bool.Parse(value);
            else if (go.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = int.Parse(value);
            else Console.WriteLine(objectName + " has no slider, toggle or dropdown");
        }

        // A developer's change of an inspector field of that component of the object while the game runs:
        // a flag ticked or a value picked, for the tools that read their flags in Update.
        public static void SetField(string objectName, string target, string value)
        {
            GameObject go = Find(objectName);
            int dot = target.LastIndexOf('.');
            Component c = go == null ? null : Array.Find(go.GetComponents<Component>(), x => x.GetType().Name == target.Substring(0, dot));
            FieldInfo f = c == null ? null : c.GetType().GetField(target.Substring(dot + 1));
            if (f == null) { Console.WriteLine("No field " + target + " on " + objectName); return; }
            f.SetValue(c, Parse(value, f.FieldType));
        }

        // The player's view rests on the object: the player steps up to it (within reach of the interact
        // manager) and the camera turns to its collider, so the rays from the camera hit it. Without an
        // object the camera looks up at the sky.
        public static void Look(string objectName)
        {
            Camera camera = Camera.main;
            if (camera == null) { Console.WriteLine("No player camera"); return; }
            if (objectName == null) { camera.transform.rotation = Quaternion.LookRotation(Vector3.up, Vector3.forward); return; }
            GameObject go = Find(objectName);
            Collider collider = go == null ? null : go.GetComponentInChildren<Collider>();
            if (collider == null) { if (go != null) Console.WriteLine(objectName + " has no collider"); return; }
            Bounds b = collider.bounds;
            Vector3 from = camera.transform.position;
            if ((b.ClosestPoint(from) - from).magnitude > 1.5f)
            {
                Vector3 away = from - b.center;
                away.y = 0f;
                if (away.sqrMagnitude < 0.0001f) away = Vector3.back;
                Vector3 stand = b.ClosestPoint(b.center + away.normalized * 1000f) + away.normalized;
                Transform body = camera.transform.root;
                body.position += stand - from;
            }
            camera.transform.rotation = Quaternion.LookRotation(b.center - camera.transform.position);
        }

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
            {
                if (own == null) continue;
                trigger.gameObject.SendMessage(message, own, SendMessageOptions.DontRequireReceiver);
                own.gameObject.SendMessage(message, trigger, SendMessageOptions.DontRequireReceiver);
            }
        }

        // What the screen shows of the object and its children: active texts, fills, slider and toggle
        // values, and which parts are hidden.
        public static string Show(string objectName)
        {
            GameObject go = Find(objectName);
            var text = new StringBuilder();
            if (go != null) Show(go.transform, 0, text);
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
                    case Image image when image.enabled && image.fillAmount < 1f: own.Append(" fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)); break;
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
