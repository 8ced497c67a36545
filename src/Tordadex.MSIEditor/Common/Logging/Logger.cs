namespace Tordadex.Common.Logging
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using log4net;
    using log4net.Config;

    /// <summary>
    /// Log Level
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// All out logging output.
        /// </summary>
        Debug,

        /// <summary>
        /// Informational logging output.
        /// </summary>
        Info,

        /// <summary>
        /// Logging output warnings and errors.
        /// </summary>
        Warn,

        /// <summary>
        /// Logging output errors.
        /// </summary>
        Error,

        /// <summary>
        /// Logging fatal output.
        /// </summary>
        Fatal
    }

    /// <summary>
    /// Logger
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Event Log Source Name
        /// </summary>
        private const string EventLogSourceName = "Msi Editor";

        /// <summary>
        /// Logger Field
        /// </summary>
        private static readonly ILog LoggerInstance;

        /// <summary>
        /// Debug Mode
        /// </summary>
        private static readonly bool IsDebugEnabled;

        /// <summary>
        /// Info Mode
        /// </summary>
        private static readonly bool IsInfoEnabled;

        /// <summary>
        /// Warning Mode
        /// </summary>
        private static readonly bool IsWarnEnabled;

        /// <summary>
        /// Error Mode
        /// </summary>
        private static readonly bool IsErrorEnabled;

        /// <summary>
        /// Fatal Mode
        /// </summary>
        private static readonly bool IsFatalEnabled;

        /// <summary>
        /// Static constructor for Logger class
        /// </summary>
        static Logger()
        {
            try
            {
                // Stored before Configure() so the configuration can read this property while it
                // builds its appenders.
                GlobalContext.Properties["PathToLog"] = LogConfig.PathToLog;
                // With no arguments this reads the log4net section of the application
                // configuration file.
                XmlConfigurator.Configure();
                LoggerInstance = LogManager.GetLogger("msiEditor");

                // Level flags are read once here, so a later change to the log4net configuration
                // does not change which levels these methods pass on.
                IsDebugEnabled = LoggerInstance.IsDebugEnabled;
                IsInfoEnabled = LoggerInstance.IsInfoEnabled;
                IsWarnEnabled = LoggerInstance.IsWarnEnabled;
                IsErrorEnabled = LoggerInstance.IsErrorEnabled;
                IsFatalEnabled = LoggerInstance.IsFatalEnabled;
            }
            catch (Exception)
            {
                // On failure every flag not yet set stays false, so Log skips those levels instead
                // of calling a LoggerInstance that may be null.
                try
                {
                    var eventLog = new EventLog(EventLogSourceName) { Source = EventLogSourceName };
                    eventLog.WriteEntry("Failed to initialize logger", EventLogEntryType.Error, 1000);
                }
                catch (Exception)
                {
                    // Without the rights to register the event source, the report is dropped and Log calls do nothing
                }
            }
        }

        /// <summary>
        /// Log
        /// </summary>
        /// <param name="level">
        /// Level parameter
        /// <c>LogLevel</c>
        /// </param>
        /// <param name="provider">
        /// Provider parameter
        /// <c>IFormatProvider</c>
        /// </param>
        /// <param name="format">
        /// Format parameter
        /// <c>string</c>
        /// </param>
        /// <param name="args">
        /// Args parameter
        /// <c>object[]</c>
        /// </param>
        public static void Log(LogLevel level, IFormatProvider provider, string format, params object[] args)
        {
            // A LogLevel value outside the named members reaches the default branch and is dropped
            // without an error.
            switch (level)
            {
                case LogLevel.Debug:
                    if (IsDebugEnabled)
                    {
                        LoggerInstance.DebugFormat(provider, format, args);
                    }
                    
                    break;
                case LogLevel.Info:
                    if (IsInfoEnabled)
                    {
                        LoggerInstance.InfoFormat(provider, format, args);
                    }
                    
                    break;
                case LogLevel.Warn:
                    if (IsWarnEnabled)
                    {
                        LoggerInstance.WarnFormat(provider, format, args);
                    }
                    
                    break;
                case LogLevel.Error:
                    if (IsErrorEnabled)
                    {
                        LoggerInstance.ErrorFormat(provider, format, args);
                    }
                    
                    break;
                case LogLevel.Fatal:
                    if (IsFatalEnabled)
                    {
                        LoggerInstance.FatalFormat(provider, format, args);
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Log
        /// </summary>
        /// <param name="level">
        /// Level parameter
        /// <c>LogLevel</c>
        /// </param>
        /// <param name="format">
        /// Format parameter
        /// <c>string</c>
        /// </param>
        /// <param name="args">
        /// Args parameter
        /// <c>object[]</c>
        /// </param>
        public static void Log(LogLevel level, string format, params object[] args)
        {
            // InvariantCulture keeps numbers and dates in the same format on every machine,
            // whatever the user's regional settings.
            Log(level, CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Log
        /// </summary>
        /// <param name="level">
        /// Level parameter
        /// <c>LogLevel</c>
        /// </param>
        /// <param name="exception">
        /// Exception parameter
        /// <c>Exception</c>
        /// </param>
        /// <param name="message">
        /// Message parameter
        /// <c>string</c>
        /// </param>
        public static void Log(LogLevel level, Exception exception, string message)
        {
            // Unlike the format overloads, the message is written as given, so braces in it need
            // no escaping.
            switch (level)
            {
                case LogLevel.Debug:
                    if (IsDebugEnabled)
                    {
                        LoggerInstance.Debug(message, exception);
                    }

                    break;
                case LogLevel.Info:
                    if (IsInfoEnabled)
                    {
                        LoggerInstance.Info(message, exception);
                    }

                    break;
                case LogLevel.Warn:
                    if (IsWarnEnabled)
                    {
                        LoggerInstance.Warn(message, exception);
                    }

                    break;
                case LogLevel.Error:
                    if (IsErrorEnabled)
                    {
                        LoggerInstance.Error(message, exception);
                    }

                    break;
                case LogLevel.Fatal:
                    if (IsFatalEnabled)
                    {
                        LoggerInstance.Fatal(message, exception);
                    }

                    break;
                default:
                    break;
            }
        }
    }
}
