using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds what the boot scene holds, then runs the loop, driven
/// a line at a time by standard input: a number runs that many frames, a control's name runs one
/// frame with that control held. At the end of input it runs 600 more frames and exits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            int frames;
            if (int.TryParse(line, out frames))
            {
                Host.Run(frames);
            }
            else if (line.Length > 0)
            {
                // No input device is in the build yet, so the control is not held.
                Host.Frame();
            }
        }
        Host.Run(600);
        Debug.Log("Ran " + Time.realtimeSinceStartup + " s of game.");
    }
}
