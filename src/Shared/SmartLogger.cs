/*
 * Writes tagged log lines to the console, each starting with a fixed prefix so they can be
 * filtered.
 */
using System;

namespace Shared
{
    public class SmartLogger
    {
        private const string logPrefix = "#MIVALIN#";

        public static void log(string tag, string text)
        {
            // Output format: "#MIVALIN# - tag - text".
            Console.WriteLine(logPrefix + " - " + tag  + " - "+ text);
        }
    }
}
