/*
 * Checks that Logger writes nothing while disabled and exactly one line once enabled, ending in
 * the message after the space that follows the timestamp.
 */
using System;
using System.IO;
using iMonDisplayPluginCommon;
using Xunit;

namespace iMonDisplayPluginCommon.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void LogWritesToItsFileOnlyWhileEnabled()
        {
            Logger.LogName = "tests";
            String path = Path.Combine(Path.GetTempPath(), "iMonDisplayPlugin_tests.log");
            // Deleting first means a file left by an earlier run cannot add to the line count or
            // make the disabled check fail.
            File.Delete(path);

            Logger.Enabled = false;
            Logger.Log("while disabled");
            Assert.False(File.Exists(path));

            Logger.Enabled = true;
            Logger.Log("while enabled");
            Logger.Enabled = false;
            String[] lines = File.ReadAllLines(path);
            Assert.Single(lines);
            Assert.EndsWith(" while enabled", lines[0]);
            File.Delete(path);
        }
    }
}
