/*
 * Plays the game from console lines through Game.Apply, printing replies, until input ends or
 * quit.
 */
using System;
using UnityEngine;

Game.Start();
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    string output = Game.Apply(line);
    if (output != null)
    {
        Console.WriteLine(output);
    }
}
if (Engine.QuitRequested)
{
    Console.WriteLine("Application.Quit: the game closes");
}
