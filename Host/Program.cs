// The console start: builds the scene, then does the commands of standard input, or of the file named as the
// argument, one a line (see GameHost), until the input ends or the game quits.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        GameHost.Start();
        TextReader commands = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        for (string line; !Engine.QuitRequested && (line = commands.ReadLine()) != null; )
        {
            string shown = GameHost.Run(line);
            if (shown.Length > 0) Console.WriteLine(shown);
        }
    }
}
