using UnityEngine;

/// <summary>
/// The start: does what the engine host does. Builds the scene, loads a returning player's saved game, drives the
/// loop for some simulated minutes (the first argument, 3 by default), then ends the run.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float minutes = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 3;
        Engine.Reset();
        Scene.SaveReturningPlayer();
        Scene.Build();
        Engine.Run(minutes * 60);
        Engine.Quit();
    }
}
