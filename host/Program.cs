// The start: does the engine's part for the game's scripts. It registers the scene builders, loads
// scene 0 and runs the player loop, reading a user's actions from standard input, one a line:
//   call [<object>] <Class>.<Method> [args]   click the shown, interactable control wired to that
//                                  method, on the named control or listener object
//   set <object> <value>           drag a shown slider, click a toggle (true/false) or pick a dropdown option
//   set <object> <Class>.<field> <value>  tick or type an inspector field of one of the game's tools
//                                  (A_Core_TranslateExportImport, A_Core_Client.resetStats, A_Dev_*)
//   key <KeyCode>... | button <name>  press for one frame (keys given together: a chord, key LeftShift Q)
//   hold <button name> <N>         hold an input button for N frames
//   axis <axis name> <value>       hold an input axis (0 lets go)
//   look <object> | look           the player steps up to the object and looks at it | looks away
//   enter <object> [<other>] | leave <object> [<other>]  the player (or the other object) comes
//                                  into | goes out of the object's trigger
//   show <object>                  print what the screen shows of the object and its children
//   joystick [name]                connect a joystick of that name (none: unplug)
//   frames <N>                     run N frames
//   quit                           stop reading input
// Objects are named by their name, or by the end of their path in the hierarchy (Parent/Child).
// At the end of input it runs until Application.Quit or the frame limit.
// Usage: dotnet run --project host [-- --data <folder>] [--frames <limit>]
using System;
using System.IO;
using UnityEngine;

namespace GameHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.Combine(Environment.CurrentDirectory, "GameData");
            int limit = 3000;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--frames") limit = int.Parse(args[++i]);
            }
            Application.SetDataFolder(data);
            GameScenes.Start();

            string line;
            while (!EngineLoop.QuitRequested && (line = Console.In.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Commands.Run(line);
            }
            for (int f = 0; f < limit && !EngineLoop.QuitRequested; f++) EngineLoop.Step();
            Console.WriteLine(EngineLoop.QuitRequested ? "Application quit." : "Frame limit reached.");
            return 0;
        }
    }
}
