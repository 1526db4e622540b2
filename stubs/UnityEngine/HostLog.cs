// Stand-in plumbing, not a Unity type: every line the stand-ins print (logs, sounds, URLs,
// analytics events, ads, Android calls) goes to the console and to a list that tests read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class HostLog
    {
        public static List<string> Lines { get; } = new List<string>();

        /// <summary>
        /// False keeps the lines off the console (the tests turn it off).
        /// </summary>
        public static bool Echo { get; set; } = true;

        public static void Write(string line)
        {
            Lines.Add(line);
            if (Echo)
            {
                Console.WriteLine(line);
            }
        }

        public static void Clear()
        {
            Lines.Clear();
        }
    }
}
