using System;
using UnityEngine;

/// <summary>
/// Starts the game: builds the scene, runs its first frame, then carries out the player's actions
/// read from standard input. End of input is the player leaving the app, which sends it to the
/// background (and so saves) before the run ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Run(line, Console.Out))
                return;
        }
        EngineHost.SendApplicationPause(true);
    }
}
