// The game's start: boots like the game (a GameManager kept across scenes, then the scene given,
// Menu by default) and reads the host's commands from standard input, one a line.
using System;
using System.Globalization;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Boot(args.Length > 0 ? args[0] : "Menu", Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt"));
        Console.Write(Host.Output());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Host.Do(line);
            Console.Write(Host.Output());
        }
    }
}
