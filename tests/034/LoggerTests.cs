/*
 * Checks the RalsaNex Logger end to end. Its static LogCreated event announces logged entries, and
 * its log4net output lands in RalsaNex.log beside the test binaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RalsaNex;
using Xunit;

namespace NORREFEN.Tests.RalsaNexTests
{
    public class LoggerTests
    {
        [Fact]
        public void LogsThroughItsConfigurationAndAnnouncesLevelAndText()
        {
            var seen = new List<Log>();
            EventHandler<LogEvent> handler = (s, e) => seen.Add(e.LogObject);
            Logger.LogCreated += handler;
            // A fresh GUID makes the Info message unique, so the file checks cannot match text
            // left by earlier runs.
            string tag = Guid.NewGuid().ToString("N");
            try
            {
                Logger logger = Logger.GetLogger();
                logger.Warn("disk almost full");
                logger.Info(tag);
                logger.Error("written only", new InvalidOperationException("boom"));
                logger.Debug("not announced while debugs are off");
                logger.AllowDebugs(true);
                logger.Debug("now announced");
                logger.AllowDebugs(false);
                logger.Status("ready");
            }
            finally
            {
                // The static handler is removed even if logging throws, so it cannot collect
                // entries from other tests.
                Logger.LogCreated -= handler;
            }

            // Error is written to the file but not announced, and the first Debug, sent while
            // debugs were off, appears nowhere.
            Assert.Equal("Warn Info Debug Status", string.Join(" ", seen.ConvertAll(l => l.Type.ToString())));
            Assert.Equal(new[] { "disk almost full", tag, "now announced", "ready" }, seen.ConvertAll(l => l.Message));
            // The time is a two-two-four digit date, then hours, minutes, seconds and four more
            // digits, all colon-separated.
            Assert.Matches(@"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d:\d{4}$", seen[0].Time);

            // Shutting log4net down closes its appenders, which flushes buffered output so the
            // file is read complete.
            log4net.LogManager.Shutdown();
            string written = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RalsaNex.log"));
            Assert.Contains("WARN  LoggerTests.LogsThroughItsConfigurationAndAnnouncesLevelAndText", written);
            Assert.Contains(tag + Environment.NewLine, written);
            Assert.Contains("written only", written);
            Assert.Contains("boom", written);
            Assert.DoesNotContain("not announced while debugs are off", written);
        }
    }
}
