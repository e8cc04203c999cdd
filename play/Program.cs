using System;
using UnityEngine;

namespace Play
{
    /// <summary>The start: `play GAME [SEED]` builds GAME's scene, loads it and reads commands
    /// from standard input, one a line.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !Scenes.Has(args[0]))
            {
                Console.WriteLine("unknown game" + (args.Length > 0 ? " '" + args[0] + "'" : "") + "; known: " + string.Join(", ", Scenes.Names));
                return 2;
            }
            Host.Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
            string line;
            while (!Engine.Ended && (line = Console.ReadLine()) != null)
            {
                string message = Host.Execute(line);
                if (message != null) Console.WriteLine(message);
            }
            return 0;
        }
    }
}
