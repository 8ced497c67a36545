namespace Tordadex.Examples.LoggingExample
{
    using System;
    using System.Globalization;
    using Tordadex.Common.Logging;

    /// <summary>
    /// Logs its arguments through <c>Logger</c>
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Entry point
        /// </summary>
        /// <param name="args">
        /// Log folder, then the messages to log
        /// <c>string[]</c>
        /// </param>
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // Set before the first Log call so that the log goes to this folder.
                LogConfig.PathToLog = args[0];
            }

            // Starts at 1 because args[0] is the folder, so with fewer than two arguments no
            // message is logged.
            for (int i = 1; i < args.Length; i++)
            {
                Logger.Log(LogLevel.Info, "{0}", args[i]);
            }

            Logger.Log(LogLevel.Debug, "Debug line, dropped at level INFO");
            // Formats in de-DE, where 1234.5 becomes "1.234,50".
            Logger.Log(LogLevel.Info, new CultureInfo("de-DE"), "de-DE number: {0:N2}", 1234.5);

            try
            {
                throw new InvalidOperationException("Example failure");
            }
            catch (InvalidOperationException ex)
            {
                Logger.Log(LogLevel.Error, ex, "Caught an exception");
            }
        }
    }
}
