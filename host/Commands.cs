// Turns one line of input into what the engine would deliver: a button's inspector call, a key or
// input button pressed for one frame, joystick names, or frames to run.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
    public static class Commands
    {
        public static void Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            switch (words[0])
            {
                case "call": Call(words[1], words.Skip(2).ToArray()); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); EngineLoop.Step(); break;
                case "button": Input.PressButton(words[1]); EngineLoop.Step(); break;
                case "joystick": Input.SetJoystickNames(words.Length > 1 ? new[] { line.Trim().Substring(8).Trim() } : new string[0]); break;
                case "frames": EngineLoop.Run(int.Parse(words[1])); break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }

        // Invokes Class.Method on the scene's object of that class, as a wired button would.
        public static object Call(string target, params string[] args)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            Type type = typeof(A_Core.A_Core_Options).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
            if (type == null) { Console.WriteLine("No class " + typeName); return null; }
            UnityEngine.Object obj = UnityEngine.Object.FindObjectOfType(type, true);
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
    }
}
