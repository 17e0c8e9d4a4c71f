// Stand-in for the Common.Logging adapter for log4net (Common.Logging.Log4Net*), which no registry
// here serves: Common.Logging creates this factory adapter from the common/logging section of the
// application's config, and its loggers hand every entry to the log4net package.
using System;
using Common.Logging;
using Common.Logging.Factory;
using log4net.Config;
using log4net.Core;

namespace Common.Logging.Log4Net
{
    /// <summary>
    /// Configures log4net from the log4net section of the application's config once, then hands out
    /// one logger per name.
    /// </summary>
    public class Log4NetLoggerFactoryAdapter : AbstractCachingLoggerFactoryAdapter
    {
        public Log4NetLoggerFactoryAdapter()
        {
            XmlConfigurator.Configure();
        }

        protected override ILog CreateLogger( string name )
        {
            return new Log4NetLogger( log4net.LogManager.GetLogger( typeof( Log4NetLoggerFactoryAdapter ).Assembly, name ).Logger );
        }
    }

    /// <summary>
    /// Writes each entry with its level and exception through log4net.
    /// </summary>
    public class Log4NetLogger : AbstractLogger
    {
        private readonly ILogger _logger;

        public Log4NetLogger( ILogger logger )
        {
            _logger = logger;
        }

        private static Level ToLevel( LogLevel level )
        {
            switch( level ) {
                case LogLevel.All:
                case LogLevel.Trace: return Level.Trace;
                case LogLevel.Debug: return Level.Debug;
                case LogLevel.Info: return Level.Info;
                case LogLevel.Warn: return Level.Warn;
                case LogLevel.Error: return Level.Error;
                case LogLevel.Fatal: return Level.Fatal;
                default: return Level.Off;
            }
        }

        protected override void WriteInternal( LogLevel level, object message, Exception exception )
        {
            _logger.Log( typeof( AbstractLogger ), ToLevel( level ), message, exception );
        }

        public override bool IsTraceEnabled { get { return _logger.IsEnabledFor( Level.Trace ); } }
        public override bool IsDebugEnabled { get { return _logger.IsEnabledFor( Level.Debug ); } }
        public override bool IsInfoEnabled { get { return _logger.IsEnabledFor( Level.Info ); } }
        public override bool IsWarnEnabled { get { return _logger.IsEnabledFor( Level.Warn ); } }
        public override bool IsErrorEnabled { get { return _logger.IsEnabledFor( Level.Error ); } }
        public override bool IsFatalEnabled { get { return _logger.IsEnabledFor( Level.Fatal ); } }
    }
}
