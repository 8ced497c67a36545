namespace Tordadex.Common.Logging.Tests
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Tests of <c>LogConfig</c> and <c>Logger</c>; <c>Logger</c> starts once per process, so all stay in this class
    /// </summary>
    public class LoggerTests
    {
        /// <summary>
        /// Fresh log folder, set before any Log call
        /// </summary>
        private static readonly string LogFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        /// <summary>
        /// Runs before any test's first Log call, so the logger starts with this folder.
        /// </summary>
        static LoggerTests()
        {
            LogConfig.PathToLog = LogFolder;
        }

        [Fact]
        public void LogGoesToTheFolderSetBeforeTheFirstLogCall()
        {
            Logger.Log(LogLevel.Info, "folder {0}", "check");

            Assert.True(Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "MSI Editor", "logs")));
            Assert.Equal(LogFolder, log4net.GlobalContext.Properties["PathToLog"]);
            // Levels are padded to five characters, which gives two spaces after INFO and one
            // after ERROR.
            Assert.Contains("INFO  folder check", ReadLog());
        }

        [Fact]
        public void MessageIsWrittenAtLevelsTheConfigLetsThroughInTheGivenCulture()
        {
            Logger.Log(LogLevel.Debug, "level {0}", "debug");
            Logger.Log(LogLevel.Info, "level {0}", "info");
            Logger.Log(LogLevel.Warn, "level {0}", "warn");
            Logger.Log(LogLevel.Error, "level {0}", "error");
            Logger.Log(LogLevel.Fatal, "level {0}", "fatal");
            // Without a culture the format is invariant, where 1234.5 becomes "1,234.50".
            Logger.Log(LogLevel.Info, "invariant {0:N2}", 1234.5);
            Logger.Log(LogLevel.Info, new CultureInfo("de-DE"), "german {0:N2}", 1234.5);

            string log = ReadLog();
            // Debug is below the INFO threshold the config lets through.
            Assert.DoesNotContain("level debug", log);
            Assert.Contains("INFO  level info", log);
            Assert.Contains("WARN  level warn", log);
            Assert.Contains("ERROR level error", log);
            Assert.Contains("FATAL level fatal", log);
            Assert.Contains("invariant 1,234.50", log);
            Assert.Contains("german 1.234,50", log);
        }

        [Fact]
        public void ExceptionIsWrittenWithItsMessageUnderTheLevelGate()
        {
            Logger.Log(LogLevel.Debug, new InvalidOperationException("hidden"), "debug failure");
            Logger.Log(LogLevel.Error, new InvalidOperationException("boom"), "operation failed");

            string log = ReadLog();
            Assert.DoesNotContain("debug failure", log);
            // The exception follows the message on its own line, as its type and message.
            Assert.Contains("ERROR operation failed" + Environment.NewLine + "System.InvalidOperationException: boom", log);
        }

        [Fact]
        public void FailedStartIsReportedToTheEventLogAndDoesNotCrashTheCaller()
        {
            // With an empty file as HOME, the log folder under the profile cannot be created, so
            // starting the logger fails.
            string profile = Path.GetTempFileName();
            string eventLog = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            // Exit code 0 shows that the failed start did not crash the example.
            Assert.Equal(0, RunExampleWithProfileAndEventLog(profile, eventLog));
            Assert.Contains("Failed to initialize logger", File.ReadAllText(Path.Combine(eventLog, "Msi Editor", "1.log")));

            // The event source cannot be registered under a file, as for a user without the rights to register it
            Assert.Equal(0, RunExampleWithProfileAndEventLog(profile, Path.Combine(profile, "eventlog")));
        }

        /// <summary>
        /// Runs the example without arguments, so its first Log call starts the logger in a profile that cannot hold the log folder
        /// </summary>
        /// <param name="profile">The user profile, a file here</param>
        /// <param name="eventLog">The folder of Mono's local event log</param>
        /// <returns>The example's exit code</returns>
        private static int RunExampleWithProfileAndEventLog(string profile, string eventLog)
        {
            // UseShellExecute must be false for EnvironmentVariables to apply.
            var startInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoggingExample.exe")) { UseShellExecute = false };
            startInfo.EnvironmentVariables["HOME"] = profile;
            // Sends Mono's event log to files under this folder.
            startInfo.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + eventLog;
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Reads the log while log4net keeps it open
        /// </summary>
        /// <returns>The log's text</returns>
        private static string ReadLog()
        {
            // FileShare.ReadWrite lets this open succeed while log4net holds the file for writing.
            using (var stream = new FileStream(Path.Combine(LogFolder, "msiEditor.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
