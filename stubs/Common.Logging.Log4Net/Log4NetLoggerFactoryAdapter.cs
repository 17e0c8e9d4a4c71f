// Stand-in for the Common.Logging adapter for log4net (Common.Logging.Log4Net*), which no registry
// here serves: Common.Logging creates this factory adapter from the common/logging section of the
// application's config, and its loggers hand every entry, and their contexts' values, to the log4net package.
using System;
using Common.Logging;
using Common.Logging.Factory;
using log4net.Config;
using log4net.Core;
using log4net.Util;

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

        public override IVariablesContext GlobalVariablesContext { get { return new Log4NetVariablesContext( log4net.GlobalContext.Properties, log4net.GlobalContext.Properties.Remove, log4net.GlobalContext.Properties.Clear ); } }
        public override IVariablesContext ThreadVariablesContext { get { return new Log4NetVariablesContext( log4net.ThreadContext.Properties, log4net.ThreadContext.Properties.Remove, log4net.ThreadContext.Properties.Clear ); } }
        public override INestedVariablesContext NestedThreadVariablesContext { get { return new Log4NetNestedVariablesContext(); } }

        public override bool IsTraceEnabled { get { return _logger.IsEnabledFor( Level.Trace ); } }
        public override bool IsDebugEnabled { get { return _logger.IsEnabledFor( Level.Debug ); } }
        public override bool IsInfoEnabled { get { return _logger.IsEnabledFor( Level.Info ); } }
        public override bool IsWarnEnabled { get { return _logger.IsEnabledFor( Level.Warn ); } }
        public override bool IsErrorEnabled { get { return _logger.IsEnabledFor( Level.Error ); } }
        public override bool IsFatalEnabled { get { return _logger.IsEnabledFor( Level.Fatal ); } }
    }

    /// <summary>
    /// Keeps its values in log4net's global or thread context properties, so %property{key} prints them.
    /// </summary>
    public class Log4NetVariablesContext : IVariablesContext
    {
        private readonly ContextPropertiesBase _properties;
        private readonly Action<string> _remove;
        private readonly Action _clear;

        public Log4NetVariablesContext( ContextPropertiesBase properties, Action<string> remove, Action clear )
        {
            _properties = properties;
            _remove = remove;
            _clear = clear;
        }

        public void Set( string key, object value ) { _properties[key] = value; }
        public object Get( string key ) { return _properties[key]; }
        public bool Contains( string key ) { return _properties[key] != null; }
        public void Remove( string key ) { _remove( key ); }
        public void Clear() { _clear(); }
    }

    /// <summary>
    /// Keeps its texts on log4net's thread context stack "NDC", so %ndc prints them.
    /// </summary>
    public class Log4NetNestedVariablesContext : INestedVariablesContext
    {
        private static ThreadContextStack Stack { get { return log4net.ThreadContext.Stacks["NDC"]; } }

        public IDisposable Push( string text ) { return Stack.Push( text ); }
        public string Pop() { return Stack.Pop(); }
        public void Clear() { Stack.Clear(); }
        public bool HasItems { get { return Stack.Count > 0; } }
    }
}
