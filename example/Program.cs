// The host program: stands in for Unity loading the game's scene on a phone, then plays it from typed
// commands (one a line on standard input: taps, settings, input, contacts, waits, show), as a player would.
// Usage: dotnet run --project example [-- --data <folder for the save file and screenshots>] < session.txt
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
            }

            SceneBuilder.Build(data);
            string line;
            while (!Commands.Finished && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    Console.WriteLine("> " + line);
                }
                Commands.Execute(line);
            }
            if (!Commands.Finished)
            {
                Commands.Execute("quit");
            }
            return 0;
        }
    }
}
