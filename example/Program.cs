/*
 * Starts the game as the player would: builds scene 0 and runs the frame loop at real-time pace
 * until Application.Quit(), or for the number of seconds given as the argument.
 */
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        double seconds = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : double.PositiveInfinity;
        Scenes.Start();
        Stopwatch clock = Stopwatch.StartNew();
        double played = 0;
        while (!Engine.QuitRequested && played < seconds)
        {
            Engine.Frame(Engine.FrameTime);
            played += Engine.FrameTime;
            int ahead = (int)(played * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
    }
}
