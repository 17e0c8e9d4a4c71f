using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Tests.QuateFen
{
    /// <summary>
    /// QuateFen reads its connection string from its command line, so each QuateFen test runs in a
    /// process of its own: this assembly started with the connection string as its argument, as
    /// QuateFen.exe is, and the test's name in QUATEFEN_SCENARIO.
    /// </summary>
    public static class Scenario
    {
        public static int Main( string[] args )
        {
            var name = Environment.GetEnvironmentVariable( "QUATEFEN_SCENARIO" );
            try {
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo( "de-DE" );
                var method = typeof( Scenario ).Assembly.GetTypes().SelectMany( t => t.GetMethods( BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic ) ).Single( m => m.Name == name );
                Ui.Run( () => {
                    CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo( "de-DE" );
                    method.Invoke( null, null );
                } );
                Console.WriteLine( "SCENARIO OK" );
                return 0;
            } catch( Exception e ) {
                Console.WriteLine( ( e as TargetInvocationException )?.InnerException ?? e );
                return 1;
            }
        }

        /// <summary>
        /// Runs the named scenario against the ERP stand-in whose connection string is in
        /// QUATEFEN_ODBC, with settings of its own.
        /// </summary>
        public static void Run( string name, string connection = null )
        {
            var exe = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Tests.exe" );
            var start = new ProcessStartInfo( "mono", "--debug \"" + exe + "\" \"" + ( connection ?? Environment.GetEnvironmentVariable( "QUATEFEN_ODBC" ) ) + "\"" ) {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName( exe )
            };
            start.EnvironmentVariables["QUATEFEN_SCENARIO"] = name;
            var settings = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) ).FullName;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = start.EnvironmentVariables["XDG_DATA_HOME"] = settings;
            start.EnvironmentVariables["LANG"] = "de_DE.UTF-8";
            using( var process = Process.Start( start ) ) {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True( process.ExitCode == 0, output + error.Result );
            }
        }
    }
}
