// The start: the Unity player's part for the game in src/. Loads the first scene, runs frames at a
// fixed step and reads one command a line from standard input.
using System;
using PririLix.Host;
using UnityEngine;

foreach (var arg in args)
{
    switch (arg)
    {
        case "--develop": Scenes.DevelopMode = true; break;
        case "--sounds": Scenes.SoundsOn = true; break;
        case "--log": Scenes.LogOn = true; break;
        case "--fps": Scenes.ShowFPS = true; break;
        default: Console.WriteLine("Unknown option " + arg + " (options: --develop --sounds --log --fps)"); return 2;
    }
}

Scenes.Start();
EngineLoop.Run(1f);
var commands = new Commands(Console.Out);
string line;
while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    commands.Execute(line);
}
Application.Quit();
return 0;
