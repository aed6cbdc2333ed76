/*
 * Reads option pairs from the command line, starts Player with them, then hands each
 * standard-input line to Player.Execute.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project player [--prefs FILE] [--screen WIDTHxHEIGHT] [--seed N], then
/// one command a line on standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = Player.DefaultPrefsFile;
        // Without --seed, each run takes its seed from the tick count.
        int width = 1080, height = 1920, seed = Environment.TickCount;
        // Options come in pairs: a last option without a value is ignored, and an unknown one
        // prints usage and exits with 2.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--prefs":
                    prefs = args[i + 1];
                    break;
                case "--screen":
                    string[] size = args[i + 1].Split('x');
                    width = int.Parse(size[0]);
                    height = int.Parse(size[1]);
                    break;
                case "--seed":
                    seed = int.Parse(args[i + 1]);
                    break;
                default:
                    Console.Error.WriteLine("usage: player [--prefs FILE] [--screen WIDTHxHEIGHT] [--seed N]");
                    return 2;
            }
        }
        Player.Start(prefs, width, height, seed);
        string line;
        // quitRequested is checked before each read, so a quit ends the loop without waiting for
        // more input.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            Player.Execute(line);
        return 0;
    }
}
