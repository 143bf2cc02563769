using System;
using System.IO;
using System.Reflection;
using DataConversionBridge;
using DataConversionBridge.FCINTF.DataStructure;

namespace Example
{
    /// <summary>
    /// Plays the host's part: calls a driver's operations in the order of a session file and prints each answer.
    /// A session line is an operation name, optionally followed by its argument: JSON text, @file for JSON read
    /// from a file beside the session, or a TempStandard name for SetTempStandard.
    /// </summary>
    internal class Program
    {
        private static int Main(string[] args)
        {
            Type type = null;
            if (args.Length == 2)
            {
                type = args[0] == "APC2" ? typeof(APC2) : args[0] == "DPC2" ? typeof(DPC2) : args[0] == "HPC" ? typeof(HPCDevice) : null;
            }
            if (type == null)
            {
                Console.Error.WriteLine("usage: Example.exe APC2|DPC2|HPC session.txt");
                return 2;
            }

            // Each driver type needs a public static Entity property; without one, GetProperty
            // gives null and this line throws.
            object driver = type.GetProperty("Entity").GetValue(null);
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[1]));
            foreach (string line in File.ReadAllLines(args[1]))
            {
                string text = line.Trim();
                if (text.Length == 0)
                {
                    continue;
                }
                int space = text.IndexOf(' ');
                string operation = space < 0 ? text : text.Substring(0, space);
                // The line is split at the first space only, so the argument may itself contain
                // spaces.
                string argument = space < 0 ? null : text.Substring(space + 1).Trim();
                if (argument != null && argument.StartsWith("@"))
                {
                    // The file is read relative to the session file's folder, not the working
                    // directory.
                    argument = File.ReadAllText(Path.Combine(folder, argument.Substring(1)));
                }

                // The lookup is by name only, so an overloaded operation makes GetMethod throw
                // AmbiguousMatchException.
                MethodInfo method = type.GetMethod(operation);
                if (method == null)
                {
                    Console.WriteLine("{0}: {1} has no such operation", operation, args[0]);
                    continue;
                }
                object[] parameters = new object[method.GetParameters().Length];
                // Other parameter counts pass all nulls; with no argument, a TempStandard
                // parameter makes Enum.Parse throw.
                if (parameters.Length == 1)
                {
                    parameters[0] = method.GetParameters()[0].ParameterType == typeof(TempStandard)
                        ? Enum.Parse(typeof(TempStandard), argument) : argument;
                }
                Console.WriteLine("{0}: {1}", operation, method.Invoke(driver, parameters));
            }
            return 0;
        }
    }
}
