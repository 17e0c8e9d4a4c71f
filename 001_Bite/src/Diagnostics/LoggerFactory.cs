/*
 * Builds and reconfigures the log4net-backed Common.Logging logger that Log uses. GetLogger sets
 * the global version property and obtains a logger. It then pushes an optional connection string,
 * log file path and pattern layout onto the matching appenders in the executing assembly's log4net
 * repository. These helpers change the shared appenders rather than the returned logger, so each
 * call affects every logger writing through that repository. AdoNetAppendersAreInConfiguration is
 * checked before a logger is first obtained, as Log.LoggerInstance does.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Common.Logging;
using log4net.Core;
using log4net.Repository;

namespace Bite.Diagnostics
{
    public class LoggerFactory
    {
        /// <summary>
        /// Default layout text; %property{version} is filled from the global "version" property
        /// that GetLogger sets, so an applicationVersion X gives " vX" and no version gives an
        /// empty string.
        /// </summary>
        public static string PatternLayoutForNonStaticLoggers = "%date %-5level %class - %method [%property{log4net:HostName}]%property{version} - %message%newline";


        /// <summary>
        /// Each optional argument is applied only when non-empty, so null or empty leaves the
        /// loaded configuration as it was. The database, file and layout steps run in that order,
        /// and each re-activates the appenders it touches.
        /// </summary>
        public static ILog GetLogger(
            string applicationVersion = null,
            string connectionstring = null, 
            Logger loggerImplementation = Logger.log4net,
            string logFilepathAndName = null,
            string patternLayout = null)

        {
            ILog ret = null;
            if (loggerImplementation == Logger.log4net)
            {
                // Set here so that layouts using %property{version} see it; the leading space
                // keeps the prefix apart from the text before it.
                log4net.GlobalContext.Properties["version"] = (!string.IsNullOrEmpty(applicationVersion)) ? " v"+ applicationVersion : ""; 
                log4net.Repository.ILoggerRepository loggerRepository = log4net.LogManager.GetRepository(Assembly.GetExecutingAssembly());
                // The logger is named after LoggerFactory rather than the caller, so every caller
                // gets the same logger name.
                ret = LogManager.GetLogger(typeof(LoggerFactory));
                if (!string.IsNullOrEmpty(connectionstring)) InitLoggingToDatabase(connectionstring);
                if (!string.IsNullOrEmpty(logFilepathAndName)) ChangeLogfileLocation(logFilepathAndName);
                if (!string.IsNullOrEmpty(patternLayout)) ChangePatternLayout(patternLayout);
            }
            else
            {
                // Reached only for a Logger value other than log4net, which the enum can hold only
                // through a cast.
                throw new NotImplementedException();
            }
            return ret;
        }

        public static ILog GetLogger(string logFilepathAndName)
        {
            // Shorthand that changes only the rolling file location.
            return GetLogger(null, null, Logger.log4net, logFilepathAndName);
        }

        private static void ChangeLogfileLocation(string logFilepathAndName)
        {
            var loggerRepo = log4net.LogManager.GetRepository(Assembly.GetExecutingAssembly());
            var repo = loggerRepo as Hierarchy;
            if (repo == null) return;
            // Only RollingFileAppender instances are redirected. ActivateOptions makes log4net
            // reopen each appender with the new File value.
            var rollingFileAppenders = repo.GetAppenders().OfType<RollingFileAppender>().ToList();
            foreach (var appender in rollingFileAppenders)
            {
                appender.File = logFilepathAndName;
                appender.ActivateOptions();
            }
        }

        private static void ChangePatternLayout(string patternlayout)
        {
            var loggerRepo = log4net.LogManager.GetRepository(Assembly.GetExecutingAssembly());
            var repo = loggerRepo as Hierarchy;
            if (repo == null) return;
            var rollingFileAppenders = repo.GetAppenders().OfType<RollingFileAppender>().ToList();
            foreach (var appender in rollingFileAppenders)
            {
                // Each appender gets its own PatternLayout built from the same string.
                appender.Layout = new PatternLayout(patternlayout);
                appender.ActivateOptions();
            }
        }


        private static void InitLoggingToDatabase(string connectionString)
        {
            ILoggerRepository loggerRepo = log4net.LogManager.GetRepository(Assembly.GetExecutingAssembly());
            var repo = loggerRepo as Hierarchy;
            if (repo != null)
            {
                // Every AdoNetAppender receives the same connection string; when the repository
                // has none, nothing changes.
                var adoNetAppenders = repo.GetAppenders().OfType<AdoNetAppender>().ToList();
                foreach (var appender in adoNetAppenders)
                {
                    appender.ConnectionString = connectionString;
                    appender.ActivateOptions();
                }
            }

        }

        /// <summary>
        /// this Methods sets the logLevel
        /// please use log4net.Core.Level to provide the one you want
        /// </summary>
        /// <param name="logLevel">log4net.Core.Level e.g. log4net.Core.Level.Debug or log4net.Core.Level.All</param>
        public static void SetLogLevel(Level logLevel)
        {
            ILoggerRepository loggerRepo = log4net.LogManager.GetRepository(Assembly.GetExecutingAssembly());
            var repo = loggerRepo as Hierarchy;
            if (repo != null)
            {
                // Sets the root logger's level, which loggers without a level of their own
                // inherit; Log passes Level.All here for the machines listed in its setting.
                repo.Root.Level = logLevel;
            }
        }

        /// <summary>
        /// Please Note: use this method before initializing a LogInstance because Logger does
        /// need a connectionstring at init when there is an ADO.NET appender inside the logger configuration
        /// </summary>
        /// <returns>returns true if there is an ADO.NET appender in Logger configuration. This appender must be initialized with a connectionstring</returns>
        public static bool AdoNetAppendersAreInConfiguration()
        {
            ILoggerRepository loggerRepo = log4net.LogManager.GetRepository(Assembly.GetExecutingAssembly());
            var repo = loggerRepo as Hierarchy;
            if (repo != null)
            {
                var adoNetAppenders = repo.GetAppenders().OfType<AdoNetAppender>().ToList();
                // One ADO.NET appender is enough to return true; a repository that is not a
                // Hierarchy yields false.
                if (adoNetAppenders.Count > 0) return true;
            }
            return false;
        }

        public enum Logger
        {
            log4net
        }
    }
}
