/*
 * Logs two errors through Logger into a fresh temporary data root, shuts it down, and checks the
 * one .log file left behind: it opens with "{ begin log", holds the message and contains "end log
 * (".
 */
using System.IO;
using UnityEngine;
using Xunit;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Tests
{
    /// <summary>
    /// Being in the "InProcess" collection means xunit does not run this test at the same time as
    /// the other tests in that collection.
    /// </summary>
    [Collection("InProcess")]
    public class LoggerTests
    {
        [Fact]
        public void ErrorReachesTheLogFileBetweenItsBraces()
        {
            string root = Path.Combine(Path.GetTempPath(), "welvavex-logtest-" + System.Guid.NewGuid().ToString("N"));
            Application.SetDataRoot(root);
            Logger.Start();
            Logger.LogError("boom in a test");
            Logger.LogError("boom in a test");
            Logger.Shutdown();

            string text = File.ReadAllText(Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.log")));
            Assert.StartsWith("{ begin log", text);
            Assert.Contains("boom in a test", text);
            Assert.Contains("end log (", text);
        }
    }
}
