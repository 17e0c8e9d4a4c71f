using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Common.Logging;

namespace Bite.Diagnostics
{
    /// <summary>
    /// Static facade over one shared Common.Logging logger. Message overloads that take a plain
    /// object prefix each entry with the caller's file name, line and member. Callback and Format
    /// overloads pass through unchanged and get no prefix.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Holds the logger built on first read of LoggerInstance or the one assigned through the
        /// setter. Null until one of those happens.
        /// </summary>
        private static ILog _log;

        /// <summary>
        /// Every static member of this class goes through this property, so the first log call of
        /// any kind triggers the lazy setup below.
        /// </summary>
        public static ILog LoggerInstance
        {
            get
            {
                // Lazy setup runs only while no logger has been assigned. Assigning a logger
                // before the first log call skips both the ADO.NET check and the per-machine level
                // override.
                if (_log == null)
                {
                    // An ADO.NET appender needs a connection string that the parameterless factory
                    // call cannot supply. The caller must build the logger with
                    // LoggerFactory.GetLogger(applicationVersion, connectionstring) and assign it
                    // here before the first log call.
                    if (LoggerFactory.AdoNetAppendersAreInConfiguration())
                        throw new Exception("Your Loggerconfiguration has an ADO.NET Appender and needs a connectionstring. Please pass the connectionstring to logger using Log.LoggerInstance = LoggerFactory(...)");
                    // The parameterless call sets the "version" context property to an empty
                    // string, so the pattern's version suffix stays blank.
                    _log = LoggerFactory.GetLogger();
                    // Runs after the logger exists so that the level change applies to the
                    // repository the logger belongs to. It runs only on this lazy path.
                    SetLogLevelToALLForCertainComputers();
                }

                return _log;
            }
            // Lets startup code or tests inject a logger built with a connection string, file path
            // or pattern. The assigned value is used as is and may be replaced at any time.
            set
            {
                _log = value; 
            }
        }

        /// <summary>
        /// Raises the root level to All when the app setting "SetLogLevelToAllOn" mentions this
        /// computer, so one workstation can get full output without touching the shared logging
        /// configuration.
        /// </summary>
        private static void SetLogLevelToALLForCertainComputers()
        {
            // A missing key gives null through the null-conditional operator, and the
            // string.IsNullOrEmpty check below then skips the override.
            var appSettingsSetLogLevelToAllOn = System.Configuration.ConfigurationManager.AppSettings["SetLogLevelToAllOn"]?.ToLower();
            // This is a case-insensitive substring test, not a list lookup. With the setting
            // "ws01;ws02", machine "WS01" matches, and so would any machine whose lowercased name
            // appears anywhere in the setting text.
            if (!string.IsNullOrEmpty(appSettingsSetLogLevelToAllOn) && appSettingsSetLogLevelToAllOn.Contains(Environment.MachineName.ToLower()))
            {
                // Applies to the root of the repository, so every logger without its own
                // configured level inherits All.
                LoggerFactory.SetLogLevel(log4net.Core.Level.All);
            }
        }

        #region Tank
        #region IsEnabled properties
        /// <summary>
        /// Determines whether logging is enabled for <see cref="LogLevel.Trace"/>.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the logger instance is enabled for <see cref="LogLevel.Trace"/>; otherwise, <c>false</c>.
        /// </value>
        public static bool IsTraceEnabled
        {
            // Each IsXxxEnabled property forwards to the current logger. Reading any of them can
            // trigger the lazy setup and its ADO.NET exception.
            get { return LoggerInstance.IsTraceEnabled; }
        }

        /// <summary>
        /// Determines whether logging is enabled for <see cref="LogLevel.Debug"/>.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the logger instance is enabled for <see cref="LogLevel.Debug"/>; otherwise, <c>false</c>.
        /// </value>
        public static bool IsDebugEnabled
        {
            get { return LoggerInstance.IsDebugEnabled;  }
        }

        /// <summary>
        /// Determines whether logging is enabled for <see cref="LogLevel.Error"/>.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the logger instance is enabled for <see cref="LogLevel.Error"/>; otherwise, <c>false</c>.
        /// </value>
        public static bool IsErrorEnabled
        {
            get { return LoggerInstance.IsErrorEnabled; }
        }

        /// <summary>
        /// Determines whether logging is enabled for <see cref="LogLevel.Fatal"/>.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the logger instance is enabled for <see cref="LogLevel.Fatal"/>; otherwise, <c>false</c>.
        /// </value>
        public static bool IsFatalEnabled
        {
            get { return LoggerInstance.IsFatalEnabled;  }
        }

        /// <summary>
        /// Determines whether logging is enabled for <see cref="LogLevel.Info"/>.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the logger instance is enabled for <see cref="LogLevel.Info"/>; otherwise, <c>false</c>.
        /// </value>
        public static bool IsInfoEnabled
        {
            get { return LoggerInstance.IsInfoEnabled; }
        }

        /// <summary>
        /// Determines whether logging is enabled for <see cref="LogLevel.Warn"/>.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the logger instance is enabled for <see cref="LogLevel.Warn"/>; otherwise, <c>false</c>.
        /// </value>
        public static bool IsWarnEnabled
        {
            get { return LoggerInstance.IsWarnEnabled; }
        }
        #endregion
        #region Context properties
        /// <summary>
        /// Returns the global context; the key/value pairs in the global context are being appended to every log message.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Beware of thread safety issues when accessing the global context from multiple threads.
        /// </para>
        /// <para>
        /// Using the global context for logging is thread-safe.
        /// </para>
        /// </remarks>
        /// <value>The global context.</value>
        public static IVariablesContext GlobalVariablesContext
        {
            // Values set here go into the context of whichever logger is current, so they must be
            // set again if LoggerInstance is later replaced.
            get { return LoggerInstance.GlobalVariablesContext; }
        }

        /// <summary>
        /// Returns the thread variables context; the key/value pairs in the thread variables context are being appended to every log message.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Beware of thread safety issues when accessing the global context from multiple threads.
        /// </para>
        /// <para>
        /// Using the thread variables context for logging is thread-safe.
        /// </para>
        /// </remarks>
        /// <value>The thread variables context.</value>
        public static IVariablesContext ThreadVariablesContext
        {
            // Forwards to the current logger's per-thread context. Values stay with the thread
            // that set them.
            get { return LoggerInstance.ThreadVariablesContext; }
        }

        /// <summary>
        /// Returns the nested variables context; the key/value pairs in the nested variables context are being appended to every log message.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The nested variables context returned from this property is a separate context from the <see cref="ThreadVariablesContext"/>.
        /// </para>
        /// <para>
        /// Using the nested variables context for logging is thread-safe.
        /// </para>
        /// </remarks>
        /// <value>
        /// A <see cref="INestedVariablesContext"/> instance that represents the current thread's
        /// nested variables context.
        /// </value>
        public static INestedVariablesContext NestedThreadVariablesContext
        {
            // Forwards to the current logger's nested per-thread context. Entries pushed here
            // belong to the calling thread only.
            get { return LoggerInstance.NestedThreadVariablesContext; }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Sends the specified <paramref name="message"/> to the logging system at
        /// the <see cref="LogLevel.Debug"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void Debug(object message, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // The three trailing parameters are filled by the compiler at the call site. A caller
            // that passes its own strings there overrides them. Example: a call from member "Load"
            // at line 42 of "C:\src\App\Main.cs" with message "started" logs "Main.cs(42) - Load -
            // started". A null message interpolates as an empty string.
            LoggerInstance.Debug($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}");
        }

        /// <summary>
        /// Sends the specified message and <see cref="Exception"/> to the logging system at
        /// the <see cref="LogLevel.Debug"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void Debug(object message, Exception exception, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Same prefix as the single-argument overload. The exception goes to the logger
            // separately rather than into the text, so appenders can render its stack trace.
            LoggerInstance.Debug($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}", exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Debug"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Debug(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Debug(Action<FormatMessageHandler> formatMessageCallback)
        {
            // The callback is handed straight to the logger, which calls it only when Debug is
            // enabled. The text gets no file, line or member prefix.
            LoggerInstance.Debug(formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Debug"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Debug(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Debug(Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // The callback is handed on unchanged, so no caller prefix is added. The exception
            // goes along separately.
            LoggerInstance.Debug(formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Debug"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Debug(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Debug(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback)
        {
            // The format provider reaches the callback unchanged, so number and date formatting
            // follows it rather than the current culture.
            LoggerInstance.Debug(formatProvider, formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Debug"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Debug(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Debug(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Provider, callback and exception are passed on unchanged. No caller prefix is added.
            LoggerInstance.Debug(formatProvider, formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Debug"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void DebugFormat(string format, params object[] args)
        {
            // The Format overloads carry no caller information. The format string and arguments
            // reach the logger unchanged, and a mismatch between placeholders and arguments is
            // handled by the logger's formatter.
            LoggerInstance.DebugFormat(format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Debug"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void DebugFormat(string format, Exception exception, params object[] args)
        {
            // No caller prefix. The exception comes before the params array, so it is never
            // swallowed into the arguments.
            LoggerInstance.DebugFormat(format, exception, args);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Debug"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void DebugFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider instead of the current culture.
            LoggerInstance.DebugFormat(formatProvider, format, args);
        }


        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Debug"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void DebugFormat(IFormatProvider formatProvider, string format, Exception exception, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider, and the exception goes
            // separately.
            LoggerInstance.DebugFormat(formatProvider, format, exception, args);
        }

        /// <summary>
        /// Sends the specified <paramref name="message"/> to the logging system at
        /// the <see cref="LogLevel.Error"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void Error(object message, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Same caller prefix as Debug. Error entries pass the level filter under any threshold
            // up to Error.
            LoggerInstance.Error($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}");
        }

        /// <summary>
        /// Sends the specified message and <see cref="Exception"/> to the logging system at
        /// the <see cref="LogLevel.Error"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void Error(object message, Exception exception, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Caller prefix in the text. The exception goes separately for stack-trace output.
            LoggerInstance.Error($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}", exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Error"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Error(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Error(Action<FormatMessageHandler> formatMessageCallback)
        {
            // Error callback without a caller prefix. It is called only when Error is enabled.
            LoggerInstance.Error(formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Error"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Error(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Error(Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Callback and exception are forwarded unchanged, with no caller prefix.
            LoggerInstance.Error(formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Error"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Error(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Error(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback)
        {
            // The provider reaches the callback unchanged. No caller prefix.
            LoggerInstance.Error(formatProvider, formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Error"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Error(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Error(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Provider, callback and exception are forwarded unchanged. No caller prefix.
            LoggerInstance.Error(formatProvider, formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Error"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void ErrorFormat(string format, params object[] args)
        {
            // The format string and arguments are forwarded unchanged. No caller prefix.
            LoggerInstance.ErrorFormat(format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Error"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void ErrorFormat(string format, Exception exception, params object[] args)
        {
            // No caller prefix. The exception is passed apart from the arguments.
            LoggerInstance.ErrorFormat(format, exception, args);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Error"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void ErrorFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider.
            LoggerInstance.ErrorFormat(formatProvider, format, args);
        }


        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Error"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void ErrorFormat(IFormatProvider formatProvider, string format, Exception exception, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider, and the exception goes
            // separately.
            LoggerInstance.ErrorFormat(formatProvider, format, exception, args);
        }

        /// <summary>
        /// Sends the specified <paramref name="message"/> to the logging system at
        /// the <see cref="LogLevel.Fatal"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void Fatal(object message, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Same caller prefix as Debug, at Fatal level.
            LoggerInstance.Fatal($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}");
        }

        /// <summary>
        /// Sends the specified message and <see cref="Exception"/> to the logging system at
        /// the <see cref="LogLevel.Fatal"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void Fatal(object message, Exception exception, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Caller prefix in the text. The exception goes separately.
            LoggerInstance.Fatal($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}", exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Fatal"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Fatal(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Fatal(Action<FormatMessageHandler> formatMessageCallback)
        {
            // Fatal callback without a caller prefix. It is evaluated only when Fatal is enabled.
            LoggerInstance.Fatal(formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Fatal"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Fatal(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Fatal(Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Callback and exception are forwarded unchanged.
            LoggerInstance.Fatal(formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Fatal"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Fatal(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Fatal(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback)
        {
            // The provider reaches the callback unchanged.
            LoggerInstance.Fatal(formatProvider, formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Fatal"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Fatal(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Fatal(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Provider, callback and exception are forwarded unchanged.
            LoggerInstance.Fatal(formatProvider, formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Fatal"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void FatalFormat(string format, params object[] args)
        {
            // The format and arguments are forwarded unchanged. No caller prefix.
            LoggerInstance.FatalFormat(format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Fatal"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void FatalFormat(string format, Exception exception, params object[] args)
        {
            // No caller prefix. The exception is kept apart from the arguments.
            LoggerInstance.FatalFormat(format, exception, args);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Fatal"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void FatalFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider.
            LoggerInstance.FatalFormat(formatProvider, format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Fatal"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void FatalFormat(IFormatProvider formatProvider, string format, Exception exception, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider, and the exception goes
            // separately.
            LoggerInstance.FatalFormat(formatProvider, format, exception, args);
        }

        /// <summary>
        /// Sends the specified <paramref name="message"/> to the logging system at
        /// the <see cref="LogLevel.Info"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void Info(object message, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Same caller prefix as Debug, at Info level.
            LoggerInstance.Info($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}");
        }

        /// <summary>
        /// Sends the specified message and <see cref="Exception"/> to the logging system at
        /// the <see cref="LogLevel.Info"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void Info(object message, Exception exception, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Same caller prefix as the other message overloads; the exception goes separately.
            LoggerInstance.Info($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}", exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Info"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Info(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Info(Action<FormatMessageHandler> formatMessageCallback)
        {
            // Info callback without a caller prefix. It is evaluated only when Info is enabled.
            LoggerInstance.Info(formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Info"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Info(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Info(Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Callback and exception are forwarded unchanged.
            LoggerInstance.Info(formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Info"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Info(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Info(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback)
        {
            // The provider reaches the callback unchanged.
            LoggerInstance.Info(formatProvider, formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Info"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Info(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Info(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Provider, callback and exception are forwarded unchanged.
            LoggerInstance.Info(formatProvider, formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Info"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void InfoFormat(string format, params object[] args)
        {
            // The format and arguments are forwarded unchanged. No caller prefix.
            LoggerInstance.InfoFormat(format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Info"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void InfoFormat(string format, Exception exception, params object[] args)
        {
            // No caller prefix. The exception is kept apart from the arguments.
            LoggerInstance.InfoFormat(format, exception, args);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Info"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void InfoFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider.
            LoggerInstance.InfoFormat(formatProvider, format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Info"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void InfoFormat(IFormatProvider formatProvider, string format, Exception exception, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider, and the exception goes
            // separately.
            LoggerInstance.InfoFormat(formatProvider, format, exception, args);
        }

        /// <summary>
        /// Sends the specified <paramref name="message"/> to the logging system at
        /// the <see cref="LogLevel.Trace"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void Trace(object message, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Same caller prefix as Debug, at Trace level. Trace output appears only when the
            // threshold is Trace or All, for example after the per-machine override.
            LoggerInstance.Trace($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}");
        }

        /// <summary>
        /// Sends the specified message and <see cref="Exception"/> to the logging system at
        /// the <see cref="LogLevel.Trace"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void Trace(object message, Exception exception, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Caller prefix in the text. The exception goes separately.
            LoggerInstance.Trace($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}", exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Trace"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Trace(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Trace(Action<FormatMessageHandler> formatMessageCallback)
        {
            // Trace callback without a caller prefix. Expensive text is built only when Trace is
            // enabled.
            LoggerInstance.Trace(formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Trace"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Trace(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Trace(Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Callback and exception are forwarded unchanged.
            LoggerInstance.Trace(formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Trace"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Trace(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Trace(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback)
        {
            // The provider reaches the callback unchanged.
            LoggerInstance.Trace(formatProvider, formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Trace"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Trace(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Trace(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Provider, callback and exception are forwarded unchanged.
            LoggerInstance.Trace(formatProvider, formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Trace"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void TraceFormat(string format, params object[] args)
        {
            // The format and arguments are forwarded unchanged. No caller prefix.
            LoggerInstance.TraceFormat(format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Trace"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void TraceFormat(string format, Exception exception, params object[] args)
        {
            // No caller prefix. The exception is kept apart from the arguments.
            LoggerInstance.TraceFormat(format, exception, args);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Trace"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void TraceFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider.
            LoggerInstance.TraceFormat(formatProvider, format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Trace"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void TraceFormat(IFormatProvider formatProvider, string format, Exception exception, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider, and the exception goes
            // separately.
            LoggerInstance.TraceFormat(formatProvider, format, exception, args);
        }

        /// <summary>
        /// Sends the specified <paramref name="message"/> to the logging system at
        /// the <see cref="LogLevel.Warn"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void Warn(object message, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Same caller prefix as Debug, at Warn level.
            LoggerInstance.Warn($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}");
        }

        /// <summary>
        /// Sends the specified message and <see cref="Exception"/> to the logging system at
        /// the <see cref="LogLevel.Warn"/> level.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void Warn(object message, Exception exception, [CallerMemberName]string methodname = "", [CallerFilePath]string filename = "", [CallerLineNumber]int linenumber = 0)
        {
            // Caller prefix in the text. The exception goes separately.
            LoggerInstance.Warn($"{ExtractFilename(filename)}({linenumber}) - {methodname} - {message}", exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Warn"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Warn(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Warn(Action<FormatMessageHandler> formatMessageCallback)
        {
            // Warn callback without a caller prefix. It is evaluated only when Warn is enabled.
            LoggerInstance.Warn(formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Warn"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.GetLogger().Warn(m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Warn(Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Callback and exception are forwarded unchanged.
            LoggerInstance.Warn(formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Warn"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Warn(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Warn(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback)
        {
            // The provider reaches the callback unchanged.
            LoggerInstance.Warn(formatProvider, formatMessageCallback);
        }

        /// <summary>
        /// Sends the lambda message callback to the logging system at <see cref="LogLevel.Warn"/> level
        /// </summary>
        /// <remarks>
        /// Use this method only when message creation is considered to be expensive
        /// </remarks>
        /// <param name="formatProvider">Format provider passed to the callback method</param>
        /// <param name="formatMessageCallback">Callback that formats message</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <example>
        /// <code>
        /// LogManager.Adapter.GetLogger().Warn(CultureInfo.InvariantCulture, m => m("message {0}", a);
        /// </code>
        /// </example>
        public static void Warn(IFormatProvider formatProvider, Action<FormatMessageHandler> formatMessageCallback, Exception exception)
        {
            // Provider, callback and exception are forwarded unchanged.
            LoggerInstance.Warn(formatProvider, formatMessageCallback, exception);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Warn"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void WarnFormat(string format, params object[] args)
        {
            // The format and arguments are forwarded unchanged. No caller prefix.
            LoggerInstance.WarnFormat(format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Warn"/> level.
        /// </summary>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void WarnFormat(string format, Exception exception, params object[] args)
        {
            // No caller prefix. The exception is kept apart from the arguments.
            LoggerInstance.WarnFormat(format, exception, args);
        }

        /// <summary>
        /// Sends the specified formatted message to the logging system at
        /// the <see cref="LogLevel.Warn"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        public static void WarnFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider.
            LoggerInstance.WarnFormat(formatProvider, format, args);
        }

        /// <summary>
        /// Sends the specified formatted message and exception to the logging system at
        /// the <see cref="LogLevel.Warn"/> level.
        /// </summary>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="format">The format of the message to log.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or more objects to format.</param>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        public static void WarnFormat(IFormatProvider formatProvider, string format, Exception exception, params object[] args)
        {
            // No caller prefix. Formatting uses the given provider, and the exception goes
            // separately.
            LoggerInstance.WarnFormat(formatProvider, format, exception, args);
        }
        #endregion

        /// <summary>
        /// Reduces a compile-time caller path to its last backslash-separated segment, which keeps
        /// log lines short.
        /// </summary>
        private static string ExtractFilename(string filepathAndName)
        {
            // Matches the last run of characters without a backslash that sits at the end of the
            // string, optionally before a trailing "/". "C:\src\App\Main.cs" gives "Main.cs". A
            // path with only forward slashes, such as "/src/Main.cs", contains no backslash and
            // comes back whole. The Regex object is built anew on every call.
            var r = new Regex(@"[^\\]+(?=/$|$)");
            var mch = r.Match(filepathAndName);
            // With no match, for example on an empty path, the input itself is returned, so the
            // prefix starts directly with "(".
            return mch.Success ? mch.Groups[0].Value : filepathAndName;
        }
        #endregion
    }
}
