using System;
using System.Linq;
using System.Reflection;

namespace NORREFEN.Examples
{
    /// <summary>
    /// Starts one example by name: "license-wrapper" runs the class LicenseWrapperExample, and so on.
    /// Each example is a class in this namespace whose name ends in "Example", with a static Run(string[]) that returns the exit code.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var examples = typeof(Program).Assembly.GetTypes()
                .Where(t => t.Name.EndsWith("Example") && t.GetMethod("Run", BindingFlags.Public | BindingFlags.Static) != null)
                .ToDictionary(t => t.Name.Substring(0, t.Name.Length - "Example".Length).ToLowerInvariant());
            string name = args.Length > 0 ? args[0].Replace("-", "").ToLowerInvariant() : "";
            Type example;
            if (!examples.TryGetValue(name, out example))
            {
                Console.WriteLine("usage: NORREFEN.Examples.exe NAME [arguments]");
                Console.WriteLine("examples: " + string.Join(", ", examples.Values.Select(t => t.Name.Substring(0, t.Name.Length - 7)).OrderBy(n => n)));
                return 2;
            }
            return (int)example.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() });
        }
    }
}
