// The host's part: what the Unity player does for this game. Loads TitleScreen, then turns each line of
// standard input into the player's input (see Player.Run); end of input quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Player.Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
            Player.Run(line);
        if (!Host.quit) Application.Quit();
    }
}
