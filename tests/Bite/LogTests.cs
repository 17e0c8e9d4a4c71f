/*
 * Checks that the Log facade writes through log4net into a fresh file under the temp folder. The
 * output must show level, version, global, thread and nested context values, the caller location,
 * messages with their exceptions, and level filtering. The assembly attribute turns off parallel
 * test runs for the whole test assembly, because Log and SessionData keep static state.
 */
using System;
using System.IO;
using Bite.Diagnostics;
using log4net.Core;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Tests.Bite
{
    public class LogTests
    {
        [Fact]
        public void LogWritesThroughLog4NetIntoTheRollingFile()
        {
            var file = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".log" );
            // The %property values in the pattern are filled from the contexts set below. %ndc
            // prints the pushed value inside the using block and (null) outside it, as the WARN
            // line expects.
            Log.LoggerInstance = LoggerFactory.GetLogger( "4.5.6", null, LoggerFactory.Logger.log4net, file, "%-5level%property{version} %property{auftrag} %property{nutzer} %ndc %message %exception%newline" );
            Log.GlobalVariablesContext.Set( "auftrag", "AU-42" );
            Log.ThreadVariablesContext.Set( "nutzer", "anna" );
            using( Log.NestedThreadVariablesContext.Push( "Import" ) )
                Log.Info( "Programm gestartet" );
            Log.Warn( "Vorsicht" );
            Log.Error( "Fehlgeschlagen", new InvalidOperationException( "kaputt" ) );
            Log.Info( "Hinweis", new TimeoutException( "langsam" ) );
            // Raising the threshold to Error drops the Info call that follows, and the level is
            // then set back to Info.
            LoggerFactory.SetLogLevel( Level.Error );
            Log.Info( "nicht geschrieben" );
            LoggerFactory.SetLogLevel( Level.Info );
            LoggerFactory.GetLogger( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "TestLogs", "Tests.log" ) );

            var text = File.ReadAllText( file );
            Assert.Contains( "INFO  v4.5.6 AU-42 anna Import ", text );
            // The pattern is expected to put the caller's source file, its location and the method
            // name before the message. Moving the logging call therefore changes this text.
            Assert.Contains( "LogTests.cs(21) - LogWritesThroughLog4NetIntoTheRollingFile - Programm gestartet", text );
            Assert.Contains( "WARN  v4.5.6 AU-42 anna (null) ", text );
            Assert.Contains( "Vorsicht", text );
            Assert.Contains( "Fehlgeschlagen System.InvalidOperationException: kaputt", text );
            Assert.DoesNotContain( "nicht geschrieben", text );
            Assert.Contains( "Hinweis System.TimeoutException: langsam", text );
        }
    }
}
