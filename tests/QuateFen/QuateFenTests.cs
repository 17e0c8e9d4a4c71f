/*
 * Runs the QuateFen main form through its views and toolbar commands. Each fact starts its
 * scenario through Scenario.Run by method name and adds a connection string where one is needed.
 * The helpers find controls by walking the form's control tree with Ui.All: toolbar items by their
 * text, the single drop-down holding the view list, the grid inside the pivot control, and status
 * texts by how they start. Choose clicks a view and gives the windows it opens to the answers in
 * turn, returning what Ui.Answer collected. Period fills a period dialog's two masked boxes and
 * presses OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraPivotGrid;
using global::QuateFen;
using Xunit;

namespace Tests.QuateFen
{
    /// <summary>
    /// QuateFen's jobs against the ERP stand-in (stubs/erp-db), each in a process of its own.
    /// </summary>
    public class QuateFenTests
    {
        private static Mainform Start()
        {
            // Shows the form and waits until it is visible, so the helpers can walk its controls.
            // Each scenario disposes it.
            var form = new Mainform();
            form.Show();
            Ui.WaitFor( () => form.Visible );
            return form;
        }

        private static ToolStripItem Item( Control form, string text )
        {
            // Takes the first toolbar item whose text matches exactly, and throws if there is
            // none.
            return Ui.All( form ).OfType<ToolStrip>().SelectMany( s => s.Items.Cast<ToolStripItem>() ).First( i => i.Text == text );
        }

        private static List<string> Views( Mainform form )
        {
            // The view list is taken to be the only drop-down button on the toolbars, and Single
            // throws otherwise. It is opened before its items are read and closed afterwards.
            var list = Ui.All( form ).OfType<ToolStrip>().SelectMany( s => s.Items.OfType<ToolStripDropDownButton>() ).Single();
            list.ShowDropDown();
            var views = list.DropDownItems.Cast<ToolStripItem>().Select( i => i.Text ).ToList();
            list.HideDropDown();
            return views;
        }

        /// <summary>
        /// Chooses the view in the view list; the answers get the windows it opens.
        /// </summary>
        private static List<string> Choose( Mainform form, string view, params Action<Form>[] answers )
        {
            var list = Ui.All( form ).OfType<ToolStrip>().SelectMany( s => s.Items.OfType<ToolStripDropDownButton>() ).Single();
            list.ShowDropDown();
            // The matching item's PerformClick runs inside Ui.Answer, which passes the windows it
            // opens to the answers.
            return Ui.Answer( list.DropDownItems.Cast<ToolStripItem>().First( i => i.Text == view ).PerformClick, answers );
        }

        /// <summary>
        /// The returned answer records the boxes' text before overwriting it, so a test can check
        /// the preset period. The first masked box found is the from date and the second the to
        /// date.
        /// </summary>
        private static Action<Form> Period( string von, string bis, List<string> shown = null )
        {
            return dialog => {
                var boxes = Ui.All( dialog ).OfType<MaskedTextBox>().ToList();
                shown?.Add( boxes[0].Text + " - " + boxes[1].Text );
                boxes[0].Text = von;
                boxes[1].Text = bis;
                Ui.Press( "OK" )( dialog );
            };
        }

        private static DataGridView Pivot( Control form )
        {
            // The form holds a single PivotGridControl, and the result is read from the single
            // DataGridView inside it.
            return Ui.All( Ui.All( form ).OfType<PivotGridControl>().Single() ).OfType<DataGridView>().Single();
        }

        /// <summary>
        /// The text of the cell in the row whose leading labels are rowLabels and the column headed
        /// column.
        /// </summary>
        private static string Cell( Control form, string column, params string[] rowLabels )
        {
            var grid = Pivot( form );
            // A row matches when its first cells equal the labels in order, one cell per label,
            // and the first matching row is used.
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault( r => rowLabels.Select( ( l, i ) => (string) r.Cells[i].Value == l ).All( x => x ) );
            var col = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault( c => c.HeaderText == column );
            // On a miss, the message lists every header and every row, joined by bars, to show
            // what the grid did hold.
            Assert.True( row != null && col != null, "no cell " + column + " / " + string.Join( ", ", rowLabels ) + " in:\n" + string.Join( "|", grid.Columns.Cast<DataGridViewColumn>().Select( c => c.HeaderText ) ) + "\n"
                + string.Join( "\n", grid.Rows.Cast<DataGridViewRow>().Select( r => string.Join( "|", r.Cells.Cast<DataGridViewCell>().Select( c => c.Value ) ) ) ) );
            return (string) row.Cells[col.Index].Value;
        }

        private static string Status( Control form, string start )
        {
            // Returns the first toolbar text that begins with start, so a status can be found
            // without knowing the rest of its text.
            return Ui.All( form ).OfType<ToolStrip>().SelectMany( s => s.Items.Cast<ToolStripItem>() ).Select( i => i.Text ).First( t => t != null && t.StartsWith( start ) );
        }

        [Fact]
        public void StartListsTheDeliveredViews() { Scenario.Run( nameof( StartScenario ) ); }

        private static void StartScenario()
        {
            using( var form = Start() ) {
                // Nine views are expected, in this order, and saving a layout stays off until a
                // view is chosen.
                Assert.Equal( new[] { "Umsatz pro Objekt", "Lohn Faktur Auswertung (Objektbezogen)", "Lohn Faktur Auswertung (Kundenbezogen)",
                    "Lohn Faktur Auswertung einfach", "Anzahl Mitarbeiter pro Anfangs-Stunde", "Bestellscheine",
                    "Lohnabrechnung gesamt mit Sollstunden", "Abwesenheiten pro Objekt", "Zeitimport" }, Views( form ) );
                Assert.False( Item( form, "Layout speichern" ).Enabled );
            }
        }

        [Fact]
        public void WrongConnectionShowsTheErrorAndCloses()
        {
            // Port 1 on the local machine is expected to refuse the connection, which brings up
            // the error dialogs.
            Scenario.Run( nameof( WrongConnectionScenario ), "Driver={MariaDB Unicode};Server=127.0.0.1;Port=1;Database=PUB;" );
        }

        private static void WrongConnectionScenario()
        {
            var form = new Mainform();
            string details = null;
            // Showing the form opens an error question, answered with No, and then a details
            // window. That window's single label holds the exception text before OK closes it.
            var shown = Ui.Answer( form.Show, Ui.Press( "Nein" ),
                f => { details = Ui.All( f ).OfType<Label>().Single().Text; Ui.Press( "OK" )( f ); } );
            Assert.Equal( new[] { "Verbindungsfehler!", "Details" }, shown );
            Assert.Contains( "OdbcException", details );
            // After the error the form is expected either to be disposed or to be hidden.
            Ui.WaitFor( () => form.IsDisposed || !form.Visible );
        }
    
        [Fact]
        public void PlainViewAsksThePeriodAndShowsItsFields() { Scenario.Run( nameof( PlainViewScenario ) ); }

        private static void PlainViewScenario()
        {
            var layout = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Umsatz pro Objekt.xml" );
            // Any layout saved for this view is removed first, so the view opens with its default
            // layout.
            File.Delete( layout );
            using( var form = Start() ) {
                var year = DateTime.Today.Year;
                var shown = new List<string>();
                // Each null answers the message box after invalid input. The inputs are an empty
                // from date, a day that does not exist, an end before the start and, last, a valid
                // range.
                var messages = Choose( form, "Umsatz pro Objekt", Period( "", "31.12." + year, shown ), null, Period( "31.02." + year, "31.12." + year ), null,
                    Period( "01.05.2026", "01.03.2026" ), null, Period( "01.03.2026", "30.04.2026" ) );
                // A masked box gives its literals ("  .  .") for an empty date, so it counts as invalid.
                Assert.Equal( new[] { "Zeitraum wählen", "Das eingegebene Von-Datum ist nicht gültig.", "Zeitraum wählen", "Das eingegebene Von-Datum ist nicht gültig.",
                    "Zeitraum wählen", "Das Bis-Datum muss größer als das Von-Datum sein", "Zeitraum wählen" }, messages );
                // Only the first dialog records its text, and the period it offers is the current
                // calendar year.
                Assert.Equal( "01.01." + year + " - 31.12." + year, shown.Single() );

                // A column header joins the column-field value and the data field with a bar. An
                // empty cell means the object has no value for that month.
                Assert.Equal( "400,00", Cell( form, "März | Umsatz", "Rathaus" ) );
                Assert.Equal( "150,00", Cell( form, "April | Umsatz", "Schule Nord" ) );
                Assert.Equal( "", Cell( form, "März | Umsatz", "Klinik Süd" ) );
                // The grand total counts positions over all objects, and the status gives the
                // record count and the chosen period.
                Assert.Equal( "3", Cell( form, "Gesamtergebnis | Positionen", "Gesamtergebnis" ) );
                Assert.StartsWith( "3 Datensätze in ", Status( form, "3 Datensätze" ) );
                Assert.Equal( "Zeitraum: 01.03.2026 - 30.04.2026", Status( form, "Zeitraum" ) );

                // The saved layout is edited to move the month field into the row area. When the
                // view is chosen again, that layout is loaded and the month becomes a second row
                // label instead of part of the column header.
                Item( form, "Layout speichern" ).PerformClick();
                var saved = XElement.Load( layout );
                saved.Elements( "Field" ).Single( f => (string) f.Attribute( "Name" ) == "Monat" ).SetAttributeValue( "Area", "RowArea" );
                saved.Save( layout );

                shown.Clear();
                Choose( form, "Umsatz pro Objekt", Period( "01.03.2026", "30.04.2026", shown ) );
                // The dialog now offers the last period chosen rather than the current year.
                Assert.Equal( "01.03.2026 - 30.04.2026", shown.Single() );
                Assert.Equal( "Benutzerdefiniertes Layout geladen: " + Path.GetDirectoryName( layout ) + "\\Umsatz pro Objekt.xml", Status( form, "Benutzerdefiniertes" ) );
                Assert.Equal( "400,00", Cell( form, "Umsatz", "Rathaus", "März" ) );
                File.Delete( layout );
            }
        }
    
        [Fact]
        public void WageAndInvoiceViewsMergeWithTheirDifferences() { Scenario.Run( nameof( WageAndInvoiceScenario ) ); }

        private static void WageAndInvoiceScenario()
        {
            using( var form = Start() ) {
                Choose( form, "Lohn Faktur Auswertung (Objektbezogen)", Period( "01.01.2026", "31.12.2026" ) );
                // The difference is invoice minus wage, and the wage share is wage over invoice:
                // 292 against 400 gives 108 and 73 %.
                Assert.Equal( "292,00", Cell( form, "2026 | Lohn Betrag", "Rathaus" ) );
                Assert.Equal( "400,00", Cell( form, "2026 | Faktur Betrag", "Rathaus" ) );
                Assert.Equal( "108,00", Cell( form, "2026 | Differenz Betrag", "Rathaus" ) );
                Assert.Equal( "73,00 %", Cell( form, "2026 | Lohn %", "Rathaus" ) );
                Assert.Equal( "14,60", Cell( form, "2026 | Lohn Ø-Satz", "Rathaus" ) );
                Assert.StartsWith( "8 Datensätze in ", Status( form, "8 Datensätze" ) );
                Assert.Equal( 8, CustomQuerys.GetDataTable().Rows.Count );   // asked again, as for the count

                Choose( form, "Lohn Faktur Auswertung (Kundenbezogen)", Period( "01.01.2026", "31.12.2026" ) );
                // Rows are labelled by customer here instead of by object.
                Assert.Equal( "382,00", Cell( form, "Lohn Betrag", "Stadt Musterstadt" ) );
                Assert.Equal( "30,55 %", Cell( form, "Differenz %", "Stadt Musterstadt" ) );
                Assert.Equal( "21,15", Cell( form, "Faktur Ø-Satz", "Stadt Musterstadt" ) );

                Choose( form, "Lohn Faktur Auswertung einfach", Period( "01.01.2026", "31.12.2026" ) );
                // Column headers start with a code before the field name, and a cell stays empty
                // where an object has no value under that code.
                Assert.Equal( "292,00", Cell( form, "UR | Lohn Betrag", "Rathaus" ) );
                Assert.Equal( "100,00", Cell( form, "GR | Faktur Betrag", "Klinik Süd" ) );
                Assert.Equal( "", Cell( form, "UR | Lohn Betrag", "Klinik Süd" ) );
            }
        }

        [Fact]
        public void ComputedViewsShowTheirRows() { Scenario.Run( nameof( ComputedViewsScenario ) ); }

        private static void ComputedViewsScenario()
        {
            using( var form = Start() ) {
                Choose( form, "Anzahl Mitarbeiter pro Anfangs-Stunde", Period( "01.01.2026", "31.12.2026" ) );
                var grid = Pivot( form );
                // First labels group the rows by part of the day in this order, with hour values
                // as the second label. Only the first three distinct groups are compared.
                Assert.Equal( new[] { "Vormittag", "Nachmittag", "Abend" }, grid.Rows.Cast<DataGridViewRow>().Select( r => (string) r.Cells[0].Value ).Distinct().Take( 3 ) );
                Assert.Equal( "2", Cell( form, "Mitarbeiter", "Vormittag", "10" ) );
                Assert.Equal( 5, grid.Rows.Cast<DataGridViewRow>().Count( r => (string) r.Cells[0].Value == "Abend" ) );

                // This view asks for no period, so no window opens and the returned list is empty.
                Assert.Empty( Choose( form, "Bestellscheine" ) );
                // Rows are labelled first by order sheet and then by object.
                Assert.Equal( "400,00", Cell( form, "Rechnungen", "BS Stadt 2026", "Rathaus" ) );
                Assert.Equal( "600,00", Cell( form, "Differenz Zeile", "BS Stadt 2026", "Rathaus" ) );
                Assert.Equal( "450,00", Cell( form, "Differenz Gesamt", "BS Stadt 2026", "Rathaus" ) );
                Assert.Equal( "100,00", Cell( form, "Bewertet", "BS Stadt 2026", "Rathaus" ) );
                Assert.Equal( "200,00", Cell( form, "Geplant", "BS Stadt 2026", "Rathaus" ) );
                Assert.Equal( "90,00", Cell( form, "ungebucht", "BS Klinik 2026", "Klinik Süd" ) );
                Assert.Equal( "80,00", Cell( form, "Geplant", "BS Klinik 2026", "Klinik Süd" ) );
                Assert.Equal( "410,00", Cell( form, "Differenz Gesamt", "BS Klinik 2026", "Klinik Süd" ) );

                Choose( form, "Lohnabrechnung gesamt mit Sollstunden", Period( "01.03.2026", "30.04.2026" ) );
                // Target hours are given per person and month. Target minus actual is actual less
                // target, so 12 less 176 gives -164.
                Assert.Equal( "12,00", Cell( form, "März | Ist-Stunden", "Anna Adler" ) );
                Assert.Equal( "176,00", Cell( form, "März | Soll-Stunden", "Anna Adler" ) );
                Assert.Equal( "-164,00", Cell( form, "März | Soll-Ist", "Anna Adler" ) );
                Assert.Equal( "160,00", Cell( form, "April | Soll-Stunden", "Anna Adler" ) );   // 07.04. has no calendar entry
                Assert.Equal( "96,00", Cell( form, "März | Soll-Stunden", "Bernd Berg" ) );
                // A person without target hours gets an empty difference cell.
                Assert.Equal( "", Cell( form, "März | Soll-Ist", "Clara Christ" ) );

                Choose( form, "Abwesenheiten pro Objekt", Period( "01.01.2026", "31.12.2026" ) );
                // Absence hours are listed per object and per kind of absence.
                Assert.Equal( "8,00", Cell( form, "Stunden", "Rathaus", "Urlaub" ) );
                Assert.Equal( "8,00", Cell( form, "Stunden", "Schule Nord", "Urlaub" ) );
                Assert.Equal( "4,00", Cell( form, "Stunden", "Klinik Süd", "Krankheit" ) );

                Choose( form, "Zeitimport", Period( "01.01.2026", "31.12.2026" ) );
                // Times are shown as hours and minutes, per person and day.
                Assert.Equal( "06:00", Cell( form, "Von (Ist)", "Anna Adler", "02.03.2026" ) );
                Assert.Equal( "22:30", Cell( form, "Bis (Ist)", "Bernd Berg", "16.03.2026" ) );
            }
        }
    
        [Fact]
        public void LayoutsAreSavedLoadedAndKeptInTheChosenFolder() { Scenario.Run( nameof( LayoutScenario ) ); }

        private static void LayoutScenario()
        {
            // The view's layout file in the program folder is deleted so the default layout
            // applies.
            File.Delete( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Umsatz pro Objekt.xml" ) );
            using( var form = Start() ) {
                Choose( form, "Umsatz pro Objekt", Period( "01.03.2026", "30.04.2026" ) );
                var chosen = Directory.CreateDirectory( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Layouts" ) ).FullName;
                // The folder command opens a folder dialog. The answer reads its
                // FolderBrowserDialog through the dialog's private owner field, sets the chosen
                // path and presses OK.
                Ui.Answer( Item( form, "Layout-Ordner" ).PerformClick, dialog => {
                    // Mono's folder dialog is a tree of the whole disk: the test names the folder
                    // through the dialog, as a user's choice in the tree would.
                    var folderDialog = (FolderBrowserDialog) dialog.GetType().GetField( "owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic ).GetValue( dialog );
                    folderDialog.SelectedPath = chosen;
                    Ui.Press( "OK" )( dialog );
                } );
                Item( form, "Layout speichern" ).PerformClick();
                // The saved path is read from the status text, where folder and file name are
                // joined with a backslash.
                var status = Status( form, "Layout erfolgreich gespeichert unter: " );
                var file = status.Substring( "Layout erfolgreich gespeichert unter: ".Length );
                Assert.Equal( chosen + "\\Umsatz pro Objekt.xml", file );
                file = Path.Combine( chosen, "Umsatz pro Objekt.xml" );
                var saved = XElement.Load( file );
                // With the positions field removed from the saved file, the columns after loading
                // show that the loaded layout, not the default, decides the fields.
                saved.Elements( "Field" ).Single( f => (string) f.Attribute( "Name" ) == "Positionen" ).Remove();
                saved.Save( file );

                // Ui.ChooseFile answers the open-file dialog with this path.
                Ui.Answer( Item( form, "Layout laden" ).PerformClick, Ui.ChooseFile( file ) );
                Assert.Equal( "Benutzerdefiniertes Layout geladen: " + file, Status( form, "Benutzerdefiniertes" ) );
                var headers = Pivot( form ).Columns.Cast<DataGridViewColumn>().Select( c => c.HeaderText ).ToList();
                Assert.Contains( "März | Umsatz", headers );
                Assert.DoesNotContain( "März | Positionen", headers );
                // Removes the chosen folder together with the layout saved in it.
                Directory.Delete( chosen, true );
            }
        }

        [Fact]
        public void PrintPreviewIsA4Landscape() { Scenario.Run( nameof( PrintPreviewScenario ) ); }

        private static void PrintPreviewScenario()
        {
            using( var form = Start() ) {
                Choose( form, "Umsatz pro Objekt", Period( "01.03.2026", "30.04.2026" ) );
                PivotPageSettings page = null;
                // The print command opens a PivotPrintPreview, and its page settings are read
                // before the preview is closed.
                Ui.Answer( Item( form, "Drucken" ).PerformClick, preview => {
                    page = ( (PivotPrintPreview) preview ).PageSettings;
                    preview.Close();
                } );
                Assert.True( page.Landscape );
                Assert.Equal( PaperKind.A4, page.PaperKind );
            }
        }
    }
}
