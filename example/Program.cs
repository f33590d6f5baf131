/*
 * Feeds input lines to Game.Do from the loading screen until input ends or Engine.Quit is set.
 */
using System;
using UnityEngine;

Game.Start(0);
Console.WriteLine("Project Planty. Commands: aim NAME, press KEY, click NAME, wait SECONDS, show.");
string line;
while (!Engine.Quit && (line = Console.ReadLine()) != null)
{
    string output = Game.Do(line);
    if (output.Length > 0)
    {
        Console.WriteLine(output);
    }
}
