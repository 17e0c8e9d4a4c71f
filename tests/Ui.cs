using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs window tests on a UI thread of their own and answers the modal windows they open.
    /// </summary>
    public static class Ui
    {
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> Work = new System.Collections.Concurrent.BlockingCollection<Action>();
        private static Thread _thread;

        /// <summary>
        /// All window tests share one UI thread: Mono binds the Windows Forms synchronisation
        /// context to the first thread that uses it.
        /// </summary>
        public static void Run( Action body )
        {
            lock( Work ) {
                if( _thread == null ) {
                    _thread = new Thread( () => {
                        SynchronizationContext.SetSynchronizationContext( new WindowsFormsSynchronizationContext() );
                        foreach( var work in Work.GetConsumingEnumerable() ) work();
                    } ) { IsBackground = true };
                    _thread.SetApartmentState( ApartmentState.STA );
                    _thread.Start();
                }
            }
            Exception error = null;
            using( var done = new ManualResetEventSlim() ) {
                Work.Add( () => {
                    try { body(); } catch( Exception e ) { error = e; }
                    done.Set();
                } );
                if( !done.Wait( 180000 ) ) throw new TimeoutException( "UI test hangs" );
            }
            if( error != null ) ExceptionDispatchInfo.Capture( error ).Throw();
        }

        public static void WaitFor( Func<bool> condition, int milliseconds = 30000 )
        {
            var watch = Stopwatch.StartNew();
            while( !condition() ) {
                if( watch.ElapsedMilliseconds > milliseconds ) throw new TimeoutException( "condition not met" );
                Application.DoEvents();
                Thread.Sleep( 20 );
            }
        }

        public static T Find<T>( Control root, string name ) where T : Control
        {
            return (T) root.Controls.Find( name, true ).Single();
        }

        public static T FindText<T>( Control root, string text ) where T : Control
        {
            return All( root ).OfType<T>().First( c => c.Text == text );
        }

        public static IEnumerable<Control> All( Control root )
        {
            foreach( Control c in root.Controls ) {
                yield return c;
                foreach( var child in All( c ) ) yield return child;
            }
        }

        /// <summary>
        /// Runs action; each time another modal window comes to the top, it gets the next answer
        /// (none or null closes it) and its message is returned. Answers run after the timer's
        /// tick, so the windows they open are answered in turn.
        /// </summary>
        public static List<string> Answer( Action action, params Action<Form>[] answers )
        {
            var before = new HashSet<Form>( Application.OpenForms.Cast<Form>() );
            var messages = new List<string>();
            Form last = null;
            int next = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += ( s, e ) => {
                var top = Application.OpenForms.Cast<Form>().LastOrDefault( f => f.Visible && f.Modal && !before.Contains( f ) );
                if( top == null || top == last ) return;
                last = top;
                messages.Add( MessageOf( top ) );
                var answer = next < answers.Length ? answers[next++] : null;
                top.BeginInvoke( (Action) ( () => { if( answer != null ) answer( top ); else top.Close(); } ) );
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); }
            return messages;
        }

        public static Action<Form> Press( string button )
        {
            return form => All( form ).OfType<Button>().First( b => b.Text == button ).PerformClick();
        }

        /// <summary>
        /// Answers a file dialog: types the path into its file name box and opens it.
        /// </summary>
        public static Action<Form> ChooseFile( string path )
        {
            return form => {
                All( form ).OfType<ComboBox>().First( c => c.GetType() == typeof( ComboBox ) && c.DropDownStyle == ComboBoxStyle.DropDown ).Text = path;
                Press( "Open" )( form );
            };
        }

        /// <summary>
        /// Raises a control's protected event method, as Windows does for a click or a drop.
        /// </summary>
        public static void Raise( Control control, string method, EventArgs args )
        {
            typeof( Control ).GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( control, new object[] { args } );
        }

        private static string MessageOf( Form form )
        {
            var field = form.GetType().GetField( "msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic );
            return field != null ? (string) field.GetValue( form ) : form.Text;
        }
    }
}
