using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using XRechnung.Viewer;
using XRechnungCore;
using Xunit;

namespace Tests.Viewer
{
    /// <summary>
    /// The viewer's jobs, run in its window from its output folder. Needs MONO_IOMAP=all and the
    /// stand-in explorer.exe on PATH, as the README's test command sets them.
    /// </summary>
    public class ViewerTests
    {
        private static readonly string ExplorerLog = Path.Combine( Path.GetTempPath(), "explorer.exe.log" );

        /// <summary>
        /// The file is named after name, or after a new GUID, so tests never share a copy. A test
        /// can pass a known name to predict output names: name "abc" gives &lt;temp&gt;/abc.xml,
        /// and later ViewXRechnung_abc.xml.html. The contents default to those of Data/invoice.xml.
        /// </summary>
        private static string CopyOfInvoice( string name = null, string text = null )
        {
            var file = Path.Combine( Path.GetTempPath(), ( name ?? Guid.NewGuid().ToString() ) + ".xml" );
            File.WriteAllText( file, text ?? File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Data", "invoice.xml" ) ) );
            return file;
        }

        /// <summary>
        /// The current directory is set before the viewer is constructed because relative paths
        /// such as ReleaseNotes.txt are resolved against it. The test that starts in a folder
        /// holding only ReleaseNotes.txt relies on this to make validation fail.
        /// </summary>
        private static XRechnungsViewer Start( string folder = null )
        {
            Environment.CurrentDirectory = folder ?? AppDomain.CurrentDomain.BaseDirectory;
            var viewer = new XRechnungsViewer();
            viewer.Show();
            Ui.WaitFor( () => viewer.Visible );
            return viewer;
        }

        /// <summary>
        /// Wraps a single path in a FileDrop data object and calls the protected OnDragDrop through
        /// reflection. The viewer's drop handler therefore runs at once on this thread without a
        /// real drag. Key state and coordinates are zero.
        /// </summary>
        private static void Drop( XRechnungsViewer viewer, string file )
        {
            var data = new DataObject( DataFormats.FileDrop, new[] { file } );
            Ui.Raise( viewer, "OnDragDrop", new DragEventArgs( data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All ) );
        }

        /// <summary>
        /// Validation finishes later than the drop, so this polls until the label is visible and
        /// its text matches exactly. It times out after WaitFor's default of 30 seconds.
        /// </summary>
        private static Label WaitForValidation( Control viewer, string text )
        {
            var label = Ui.Find<Label>( viewer, "labelValidationResult" );
            Ui.WaitFor( () => label.Visible && label.Text == text );
            return label;
        }

        /// <summary>
        /// Despite the name, this reads a TextBox found by name anywhere in the viewer.
        /// </summary>
        private static string Memo( Control viewer, string name )
        {
            return Ui.Find<TextBox>( viewer, name ).Text;
        }

        /// <summary>
        /// Rereads the whole file on every poll, so a file that is still being written is checked
        /// again until the text appears.
        /// </summary>
        private static void WaitForFile( string file, string text )
        {
            Ui.WaitFor( () => File.Exists( file ) && File.ReadAllText( file ).Contains( text ) );
        }

        [Fact]
        public void StartShowsSplashVersionAndReleaseNotes()
        {
            Ui.Run( () => {
                using( var viewer = Start() ) {
                    // The splash panel must show before any invoice is loaded.
                    Assert.True( Ui.Find<Panel>( viewer, "splashScreen" ).Visible );
                    var version = Ui.Find<Label>( viewer, "lblVersionInfo" );
                    Assert.Equal( File.ReadAllLines( "ReleaseNotes.txt" )[0], version.Text );
                    // With no answers given, the single modal window is closed and only its
                    // message is kept. The message is a heading, two newlines and the full release
                    // notes.
                    var shown = Ui.Answer( () => Ui.Raise( version, "OnClick", EventArgs.Empty ) );
                    Assert.Equal( "Version Informationen" + Environment.NewLine + Environment.NewLine + File.ReadAllText( "ReleaseNotes.txt" ), shown.Single() );
                }
            } );
        }

        [Fact]
        public void InvoiceOpensByDialogAndByDrop()
        {
            Ui.Run( () => {
                using( var viewer = Start() ) {
                    var open = Ui.Find<Button>( viewer, "btnSelectOrDropFile" );
                    // Cancelling yields two messages in order: the dialog's own title "Open", then
                    // the warning box, which gets no answer and is closed.
                    Assert.Equal( new[] { "Open", "Sie haben keine XRechnung XML-Datei ausgewählt" }, Ui.Answer( open.PerformClick, Ui.Press( "Cancel" ) ) );
                    // The .pdf path is refused by its extension before it is read, so the file
                    // need not exist.
                    Assert.Equal( "Nur XML Dateien können verwendet werden", Ui.Answer( () => Drop( viewer, "Rechnung.pdf" ) ).Single() );

                    var file = CopyOfInvoice();
                    Ui.Answer( open.PerformClick, Ui.ChooseFile( file ) );
                    Assert.False( Ui.Find<Panel>( viewer, "splashScreen" ).Visible );
                    Assert.Equal( "Aktueller Dateipfad: " + file, Ui.Find<TextBox>( viewer, "displayCurrentXRechnungXmlPathAsTextBox" ).Text );
                    Assert.Contains( "Stadtverwaltung Musterstadt", Memo( viewer, "memoBuyer" ) );
                    Assert.Contains( "Bauhof Musterstadt", Memo( viewer, "memoBuyer" ) );
                    Assert.Contains( "Metallbau Beispiel GmbH", Memo( viewer, "memoSeller" ) );
                    Assert.Contains( "226", Memo( viewer, "memoTotals" ) );
                    foreach( var text in new[] { "BEST-2026-17", "Neubau Bauhof", "RE-2026-0815", "Zahlbar innerhalb 30 Tagen netto", "Lieferung wie vereinbart" } )
                        Assert.Contains( text, Memo( viewer, "memoOther" ) );

                    // The second invoice differs only in one item name, so the assertion on
                    // positions[0] proves that the drop replaced the loaded data. The counts of 2
                    // positions, 1 discount and 1 tax come from Data/invoice.xml.
                    var other = CopyOfInvoice( null, File.ReadAllText( file ).Replace( "Schrauben M6", "Muttern M8" ) );
                    Drop( viewer, other );
                    Assert.Contains( other, Ui.Find<TextBox>( viewer, "displayCurrentXRechnungXmlPathAsTextBox" ).Text );
                    var positions = (IList) Ui.Find<GridControl>( viewer, "gridPositions" ).DataSource;
                    Assert.Equal( 2, positions.Count );
                    Assert.Single( (IList) Ui.Find<GridControl>( viewer, "gridDiscounts" ).DataSource );
                    Assert.Single( (IList) Ui.Find<GridControl>( viewer, "gridTax" ).DataSource );
                    Assert.Equal( "Muttern M8", ( (XRechnungPosition) positions[0] ).Name );
                }
            } );
        }

        [Fact]
        public void UnreadableInvoiceShowsErrorPanelAndLog()
        {
            Ui.Run( () => {
                using( var viewer = Start() ) {
                    // A truncated root element makes the XML unreadable. The error panel replaces
                    // the validation control, and the XmlException is written to
                    // TestLogs/Tests.log.
                    Drop( viewer, CopyOfInvoice( null, "<rsm:CrossIndustryInvoice" ) );
                    Assert.True( Ui.Find<Panel>( viewer, "cantReadXMLWarning" ).Visible );
                    Assert.False( Ui.Find<Control>( viewer, "silenceValidationUserControl" ).Visible );
                    Assert.Contains( "System.Xml.XmlException", File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "TestLogs", "Tests.log" ) ) );

                    File.Delete( ExplorerLog );
                    var shown = Ui.Answer( Ui.FindText<Button>( viewer, "Fehler Information" ).PerformClick );
                    Assert.StartsWith( "Ihre XRechnungs-Datei konnte nicht ausgelesen werden", shown.Single() );
                    // The expected text ends with a newline, so the logged folder path must match
                    // in full and not just as a prefix.
                    WaitForFile( ExplorerLog, "öffnet: " + Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ) + @"\SynoLio\XRechnungsViewerLogs" + Environment.NewLine );
                }
            } );
        }

        [Fact]
        public void SilentValidationFollowsTheChosenVersion()
        {
            Ui.Run( () => {
                using( var viewer = Start() ) {
                    Drop( viewer, CopyOfInvoice() );
                    WaitForValidation( viewer, "XRechnung Format der XML ist richtig" );
                    var buttons = Ui.Find<XRechnungButtons>( viewer, "xRechnungButtons" );
                    Ui.WaitFor( () => buttons.Enabled && buttons.ConfigFilePath != null );
                    // Right after loading, validation uses the 2.2.0 configuration, and the path
                    // stays relative to the working folder.
                    Assert.Equal( @"validateXRechnungScript\config_2.2.0\scenarios.xml", buttons.ConfigFilePath );

                    // Choosing index 3 switches to the 2.1.1 configuration. The invoice then fails
                    // that check, and the viewer names the version it does conform to.
                    Ui.Find<ComboBox>( viewer, "comboBoxSelectValidationVer" ).SelectedIndex = 3;
                    WaitForValidation( viewer, "Ihre XRechnung ist Konform mit Version: 2.2.0, bitte ändern Sie die Validierung." );
                    Ui.WaitFor( () => buttons.ConfigFilePath.Contains( "config_2.1.1" ) );
                    var details = Ui.Answer( Ui.Find<Button>( viewer, "btnShowValidationError" ).PerformClick ).Single();
                    Assert.Contains( "Die XRechnung hat Version 2.2, die Konfiguration prüft Version 2.1", details );
                }

                // A fresh folder holding only ReleaseNotes.txt lets the viewer start but leaves no
                // validation script, so validation reports failure.
                var empty = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) ).FullName;
                File.Copy( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "ReleaseNotes.txt" ), Path.Combine( empty, "ReleaseNotes.txt" ) );
                using( var viewer = Start( empty ) ) {
                    Drop( viewer, CopyOfInvoice() );
                    WaitForValidation( viewer, "Validierungsskript fehlgeschlagen." );
                    var details = Ui.Answer( Ui.Find<Button>( viewer, "btnShowValidationError" ).PerformClick ).Single();
                    Assert.StartsWith( "Validierungsskript fehlgeschlagen", details );
                }
            } );
        }

        [Fact]
        public void HtmlViewAndReportRunTheirScripts()
        {
            Ui.Run( () => {
                using( var viewer = Start() ) {
                    // A known name makes the names of both output HTML files in the temp folder
                    // predictable.
                    var name = Guid.NewGuid().ToString();
                    Drop( viewer, CopyOfInvoice( name ) );
                    var buttons = Ui.Find<XRechnungButtons>( viewer, "xRechnungButtons" );
                    Ui.WaitFor( () => buttons.Enabled && buttons.ConfigFilePath != null );
                    Ui.FindText<Button>( viewer, "HTML Viewer" ).PerformClick();
                    WaitForFile( Path.Combine( Path.GetTempPath(), "ViewXRechnung_" + name + ".xml.html" ), "Metallbau Beispiel GmbH" );
                    Ui.FindText<Button>( viewer, "Zeige Validierungsreport" ).PerformClick();
                    // The report is expected to name both the configuration path and the invoice
                    // path in the temp folder.
                    WaitForFile( Path.Combine( Path.GetTempPath(), "ValidateXRechnung_" + name + ".xml.html" ), @"config_2.2.0\scenarios.xml</p><p>XRechnung: " + Path.GetTempPath() );
                    Assert.Contains( "Ergebnis: gültig", File.ReadAllText( Path.Combine( Path.GetTempPath(), "ValidateXRechnung_" + name + ".xml.html" ) ) );
                }
            } );
        }

        [Fact]
        public void AttachmentsAreOpenedAddedRemovedAndSaved()
        {
            Ui.Run( () => {
                using( var viewer = Start() ) {
                    var file = CopyOfInvoice();
                    Drop( viewer, file );
                    // Tab index 2 holds the attachments. Their rows live in a DataGridView inside
                    // the GridControl.
                    Ui.Find<TabControl>( viewer, "xtraTabControl1" ).SelectedIndex = 2;
                    var grid = Ui.All( Ui.Find<GridControl>( viewer, "gridAttachments" ) ).OfType<DataGridView>().Single();
                    var save = Ui.Find<Button>( viewer, "btnSaveChanges" );
                    Assert.False( save.Enabled );

                    File.Delete( ExplorerLog );
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    Ui.FindText<Button>( viewer, "Anlage öffnen" ).PerformClick();
                    var opened = Path.Combine( Path.GetTempPath(), "XRechnungsViewerAnlagen", "Lieferschein.pdf" );
                    Assert.StartsWith( "%PDF-1.4", File.ReadAllText( opened ) );
                    WaitForFile( ExplorerLog, "Lieferschein.pdf" );

                    var add = Ui.FindText<Button>( viewer, "Anlage hinzufügen" );
                    var picture = Path.Combine( Path.GetTempPath(), "Foto.png" );
                    File.WriteAllBytes( picture, new byte[] { 1, 2, 3 } );
                    var word = Path.ChangeExtension( picture, ".docx" );
                    File.WriteAllText( word, "x" );
                    var refused = Ui.Answer( add.PerformClick, Ui.ChooseFile( word ) );
                    // refused[0] is the file dialog's title and refused[1] is the refusal that
                    // follows it. A refused file leaves saving disabled.
                    Assert.Equal( "Der Dateityp .docx wird als Anlage nicht unterstützt.", refused[1] );
                    Assert.False( save.Enabled );
                    Ui.Answer( add.PerformClick, Ui.ChooseFile( picture ) );
                    Assert.True( save.Enabled );
                    Assert.Equal( "Foto.png", grid.Rows[1].Cells[1].Value );

                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    Ui.FindText<Button>( viewer, "Anlage entfernen" ).PerformClick();
                    // After row 0 is removed, the added picture moves up to row 0. Its column 0
                    // shows the name without the extension.
                    Assert.Equal( "Foto", grid.Rows[0].Cells[0].Value );
                    save.PerformClick();
                    Assert.False( save.Enabled );
                    Ui.Answer( add.PerformClick, Ui.ChooseFile( picture ) );
                    // Dropping another invoice throws away the picture added after saving, so
                    // saving is disabled again and the file on disk is untouched by that last add.
                    Drop( viewer, CopyOfInvoice() );
                    Assert.False( save.Enabled );

                    var saved = new XRechnungXmlReader( file ).ReadXRechnungFromXML().AttachmentsLst().Single();
                    Assert.Equal( "Foto.png", saved.AttachmentFileName );
                    Assert.Equal( "image/png", saved.AttachmentFormat );
                    // The bytes 1, 2, 3 encode in Base64 as "AQID".
                    Assert.Equal( "AQID", saved.Base64Content );
                }
            } );
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsks()
        {
            Ui.Run( () => {
                // No using block is used here, because closing and disposing the window is what
                // this test checks.
                var viewer = Start();
                var file = CopyOfInvoice();
                Drop( viewer, file );
                var temp = Path.Combine( Path.GetTempPath(), "XRechnungsViewerAnlagen" );
                // The attachment folder must exist before closing, so its removal can be observed
                // at the end.
                Ui.WaitFor( () => Directory.Exists( temp ) );
                Ui.Find<TabControl>( viewer, "xtraTabControl1" ).SelectedIndex = 2;
                var picture = Path.Combine( Path.GetTempPath(), "Foto.png" );
                File.WriteAllBytes( picture, new byte[] { 1, 2, 3 } );
                Ui.Answer( Ui.FindText<Button>( viewer, "Anlage hinzufügen" ).PerformClick, Ui.ChooseFile( picture ) );

                // Cancel on the save prompt keeps the window open and the temporary folder in
                // place.
                var asked = Ui.Answer( viewer.Close, Ui.Press( "Cancel" ) );
                Assert.Equal( "Sie haben ungespeicherte Änderungen, möchten Sie diese speichern?", asked.Single() );
                Assert.True( viewer.Visible );
                Assert.True( Directory.Exists( temp ) );

                Ui.Answer( viewer.Close, Ui.Press( "Yes" ) );
                Assert.True( viewer.IsDisposed );
                Assert.False( Directory.Exists( temp ) );
                // Yes saves before closing. The file then holds its original attachment plus
                // Foto.png, and the temporary folder is deleted.
                Assert.Equal( 2, new XRechnungXmlReader( file ).ReadXRechnungFromXML().AttachmentsLst().Count );
            } );
        }
    }
}
