// The start: does Unity's part. It creates the scene's one object, GameLauncher, then runs frames of 1/60 s
// and reads commands from standard input, one a line: wait S, tap, quit.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    const float Frame = 1f / 60f;

    static int Main()
    {
        new GameObject("GameLauncher").AddComponent<GameLauncher>();
        PlayerLoop.Tick(Frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "wait":
                    float seconds;
                    if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        Console.WriteLine("usage: wait SECONDS");
                        break;
                    }
                    PlayerLoop.Run(seconds);
                    break;
                case "tap":
                    Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                    break;
                case "quit":
                    return 0;
                default:
                    Console.WriteLine("commands: wait S, tap, quit");
                    break;
            }
        }
        return 0;
    }
}
