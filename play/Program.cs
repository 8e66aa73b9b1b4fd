using System;
using UnityEngine;

/// <summary>
/// The start: loads scene 0, then one typed command a line until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Game.New());
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Console.WriteLine(Game.Command(line));
            }
        }
    }
}
