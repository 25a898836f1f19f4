/*
 * The example player: it plays the engine host's part. It registers the scenes (Scenes*.cs), loads
 * the first one, then reads one command a line from standard input and prints what happens.
 * Commands: frames N, wait SECONDS, click TEXT, tap NAME, touch X Y, key NAME, found TARGET,
 * lost TARGET, offline, online, pause, resume, screen.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The first argument, when given, names the first scene to load; with no argument the string
    /// "0" is passed instead.
    /// </summary>
    public static int Main(string[] args)
    {
        Scenes.RegisterAll();
        Host.LoadFirstScene(args.Length > 0 ? args[0] : "0");
        string line;
        // Reading stops at the end of input or once the host reports a quit request, which is
        // checked before each read. Blank lines are skipped, and the exit code is 0 either way.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }
            Run(line);
        }
        return 0;
    }

    static void Run(string line)
    {
        // The command is the text up to the first space, and the argument is the rest, trimmed. So
        // "click Sign Out" gives the command "click" and the argument "Sign Out", and names with
        // spaces pass whole. A bare word gets an empty argument.
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "frames":
                Host.RunFrames(int.Parse(argument));
                break;
            case "wait":
                // Decimal numbers are parsed with the invariant culture, so "0.5" reads as a half
                // whatever the machine's locale.
                Host.Wait(double.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "click":
                // A missing button is only reported, and the frame still runs.
                if (!Host.Click(argument))
                {
                    Host.Print("no button " + argument);
                }
                Host.RunFrames(1);
                break;
            case "tap":
                if (!Host.Tap(argument))
                {
                    Host.Print("nothing to tap named " + argument);
                }
                Host.RunFrames(2);
                break;
            case "touch":
                // The two coordinates are split on single spaces, so "touch 120 300" gives x 120
                // and y 300.
                string[] xy = argument.Split(' ');
                Host.Touch(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                Host.RunFrames(2);
                break;
            case "key":
                Host.Key(argument);
                Host.RunFrames(2);
                break;
            case "found":
                // found and lost pass the target name to Vuforia.CameraStandIn, and then one frame
                // runs so the handlers can react.
                Vuforia.CameraStandIn.Found(argument);
                Host.RunFrames(1);
                break;
            case "lost":
                Vuforia.CameraStandIn.Lost(argument);
                Host.RunFrames(1);
                break;
            case "offline":
            case "online":
                // offline and online share one case, and the command word itself decides the new
                // state. pause and resume below work the same way.
                Host.Online = command == "online";
                Host.RunFrames(1);
                break;
            case "pause":
            case "resume":
                Host.Pause(command == "pause");
                Host.RunFrames(1);
                break;
            // screen only prints and runs no frame, so it shows the state the last command left.
            case "screen":
                foreach (string shown in Host.ScreenLines())
                {
                    Host.Print("screen " + shown);
                }
                break;
            default:
                Host.Print("unknown command " + command);
                break;
        }
    }
}
