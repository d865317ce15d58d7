using System;
using InControl;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds what the boot scene holds, then runs the loop, driven
/// a line at a time by standard input: a number runs that many frames, a control's name runs one
/// frame with that control held on the input device. At the end of input it runs 600 more frames and
/// exits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        InputDevice device = new InputDevice();
        InputManager.AttachDevice(device);

        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            int frames;
            InputControlType control;
            if (int.TryParse(line, out frames))
            {
                Host.Run(frames);
            }
            else if (Enum.TryParse(line, out control))
            {
                device.GetControl(control).UpdateWithState(true);
                Host.Frame();
                device.GetControl(control).UpdateWithState(false);
            }
            else if (line.Length > 0)
            {
                Debug.LogWarning("No control is named " + line);
            }
        }
        Host.Run(600);
        Debug.Log("Ran " + Time.realtimeSinceStartup + " s of game.");
    }
}
