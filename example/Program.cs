// The start: does the host's part that Unity plays for the game. It registers the scene builders,
// loads scene 0 (or, with --inventory, the inventory example scene) and reads typed commands from
// standard input, one a line, each followed by one frame (--seed N: repeatable random draws):
//   click PATH, dclick PATH, press PATH, release PATH, touch PATH, key escape, wait SECONDS, show, quit
// PATH is an object's name or a "/" path of names; the first active match is taken.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        int seed = Array.IndexOf(args, "--seed");
        if (seed >= 0) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        if (Array.IndexOf(args, "--inventory") >= 0) Host.Build(Scenes.Inventory);
        else Host.Load(0);
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
            Host.Frame();
        }
        if (!Host.HasQuit)
        {
            Application.Quit();
            Host.Frame();
        }
    }

    public static void Run(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 2);
        string command = parts[0];
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (command)
        {
            case "":
                break;
            case "show":
                foreach (string label in Host.Show()) Console.WriteLine(label);
                break;
            case "wait":
                Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "key":
                if (arg == "escape") Host.Key(KeyCode.Escape);
                else Console.WriteLine("unknown key: " + arg);
                break;
            case "quit":
                Application.Quit();
                break;
            case "click":
            case "dclick":
            case "press":
            case "release":
            case "touch":
                GameObject go = Host.Find(arg);
                bool done = go != null && (command == "touch" ? Host.Touch(go)
                    : command == "press" || command == "release" ? Host.Press(go, command == "press")
                    : Host.Click(go, command == "dclick"));
                if (!done) Console.WriteLine("no active object: " + arg);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
}
