using System;
using UnityEngine;

/// <summary>
/// The start: builds the first scene, then reads one command a line from standard input (see README).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (!Commands.Run(line, Console.Out)) break;
        }
    }
}
