/*
 * Runs RalsaNex logging end to end. A LogCreated handler echoes each raised event's time, type and
 * message, and one message is logged per level. log4net is then shut down and the last lines of
 * RalsaNex.log in the application folder are printed.
 */
using System;
using System.IO;
using RalsaNex;

namespace NORREFEN.Examples
{
    /// <summary>logging: RalsaNex writes through its embedded configuration and announces each message.</summary>
    public static class LoggingExample
    {
        public static int Run(string[] args)
        {
            Logger.LogCreated += (sender, e) =>
                Console.WriteLine("LogCreated: {0} {1} {2}", e.LogObject.Time, e.LogObject.Type, e.LogObject.Message);

            Logger logger = Logger.GetLogger();
            logger.Info("example started");
            logger.Status("connected");
            logger.Warn("temperature high");
            logger.Error("not announced, written with its exception", new InvalidOperationException("sensor lost"));
            // Shutdown flushes and closes log4net's appenders, so the file read next holds every
            // line written above.
            log4net.LogManager.Shutdown();

            Console.WriteLine("RalsaNex.log now ends with:");
            string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RalsaNex.log"));
            // The loop starts five lines before the end, or at 0 for a shorter file, so a
            // three-line log prints all three.
            for (int i = Math.Max(0, lines.Length - 5); i < lines.Length; i++)
                Console.WriteLine("  " + lines[i]);
            return 0;
        }
    }
}
