// The start: does the engine's part for the game's one scene (see README, "The start"): builds the
// scene, then takes typed commands from standard input, one a line, until `quit` or the end of the
// input. `--save DIR` puts the saves in DIR (otherwise GAME_SAVE_DIR, or "saves" in the current
// folder).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--save")
            {
                Engine.SaveFolder = Path.GetFullPath(args[i + 1]);
            }
        }
        Directory.CreateDirectory(Engine.SaveFolder);
        Scene scene = Scene.Load();
        new Commands(scene, Console.Out).Run(Console.In);
        return 0;
    }
}
