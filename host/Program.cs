// The start: does the engine's part for the game's scripts. It registers the scene builders, loads
// scene 0 and runs the player loop, reading a user's actions from standard input, one a line:
//   call <Class>.<Method> [args]   invoke a public method on the scene's object of that class
//   key <KeyCode> | button <name>  press for one frame
//   joystick [name]                connect a joystick of that name (none: unplug)
//   frames <N>                     run N frames
//   quit                           stop reading input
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
