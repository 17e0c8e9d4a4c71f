/*
 * Shows a DevExpress pivot grid of report views that it reads over ODBC through RallanoCon, with
 * the list of views and each view's field layout taken from RallanoQuery tables. On load, the
 * connection string is built from the command-line arguments, the view list is filled and a
 * per-user settings row is read from PUB.REG. Choosing a view usually opens a modal dialog for a
 * date range. The range is stored in the application settings and inserted into the view's SQL,
 * and the data is then loaded. Several named views are built in code from extra queries that are
 * joined in memory through Hashtables before binding. Custom summary, grouping and display-text
 * handlers then shape the cells, and grid layouts are saved to and restored from XML files named
 * after the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Globalization;
using System.Text.RegularExpressions;
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPivotGrid;

namespace QuateFen
{
    public class Mainform : FForm
    {
        OdbcConnection con = new OdbcConnection();
        OdbcCommand cmd = new OdbcCommand();
        OdbcDataAdapter da = new OdbcDataAdapter();
        DataTable dt = new DataTable();

        /// <summary>
        /// Set in Mainform_Load from the per-user settings row. The flag is True and both dates are
        /// filled when a row with reg_log2 True exists. Otherwise the flag stays False and both
        /// dates stay DateTime.MinValue.
        /// </summary>
        private bool bLohnabrechnungSollstunden;
        private DateTime dVon;
        private DateTime dBis;

        /// <summary>
        /// A validator takes the text of a date box and returns the message to show, or an empty
        /// string when the text is acceptable. The dialog's closing handler treats any non-empty
        /// return as a reason to keep the dialog open.
        /// </summary>
        public delegate string InputBoxValidation(string errorMessage);
        
        /// <summary>
        /// Returns a prompt when the Von text is empty, an empty string when DateTime.TryParse
        /// accepts the text under the current culture, and an invalid-date message otherwise. The
        /// parsed value is discarded because only the verdict is needed.
        /// </summary>
        private InputBoxValidation validationVonDatum = delegate(string val) { DateTime temp; return val == "" ? "Bitte geben Sie ein Von-Datum ein." : DateTime.TryParse(val, out temp) ? "" : "Das eingegebene Von-Datum ist nicht gültig."; };
        /// <summary>
        /// Gives the same three outcomes as the Von validator, with the messages worded for the Bis
        /// date.
        /// </summary>
        private InputBoxValidation validationBisDatum = delegate(string val) { DateTime temp; return val == "" ? "Bitte geben Sie ein Bis-Datum ein." : DateTime.TryParse(val, out temp) ? "" : "Das eingegebene Bis-Datum ist nicht gültig."; };

        /// <summary>
        /// A modal two-date dialog built entirely in code. Each Show call creates, shows and
        /// disposes a fresh form, so no controls or values carry over from one call to the next.
        /// </summary>
        private class InputBox
        {
            private static object mouseDownHandler;
            /// <summary>
            /// Builds the dialog, fills both masked boxes from the ref strings, shows it modally
            /// and writes the box texts back to the ref parameters whichever button closed it.
            /// Callers must therefore check the returned DialogResult before using the values.
            /// Validation runs in FormClosing only for OK, in this order: the Von text, then the
            /// Bis text, then the order of the two dates. Any failure shows a message, focuses the
            /// box concerned and cancels the close.
            /// </summary>
            public static DialogResult Show(string title, string promptText, ref string valueVonDatum, ref string valueBisDatum, InputBoxValidation validationVonDatum, InputBoxValidation validationBisDatum)
            {
                Form form = new Form();
                Label label = new Label();
                Label label2 = new Label();
                Label label3 = new Label();
                MaskedTextBox tbVonDatum = new MaskedTextBox();
                MaskedTextBox tbBisDatum = new MaskedTextBox();
                Button buttonOk = new Button();
                Button buttonCancel = new Button();
                // Both boxes use the de-DE culture, so the '/' placeholders in the masks appear as
                // that culture's date separator, a dot. This matches the DD.MM.YYYY format that
                // the queries later pass to TO_DATE.
                tbVonDatum.Culture = new System.Globalization.CultureInfo("de-DE");
                tbBisDatum.Culture = new System.Globalization.CultureInfo("de-DE");
                form.Text = title;
                label.Text = promptText;
                label2.Text = "Von:";
                label3.Text = "Bis:";

                // Focusing or clicking a box selects its text so that a new date replaces the old
                // one. Leaving a box completes a year that was left out.
                tbVonDatum.GotFocus += new EventHandler(tbVonDatum_GotFocus);
                tbVonDatum.Click += new EventHandler(tbVonDatum_Click);
                tbBisDatum.GotFocus += new EventHandler(tbBisDatum_GotFocus);
                tbBisDatum.Click += new EventHandler(tbBisDatum_Click);
                tbVonDatum.Leave += new EventHandler(tbVonDatum_Leave);
                tbBisDatum.Leave += new EventHandler(tbBisDatum_Leave);

                // In a mask, '0' requires a digit while '9' allows a digit or a blank. The Von box
                // therefore needs all eight digits, while the Bis box accepts partial input. Both
                // are then checked by the validators when OK is pressed.
                tbVonDatum.Mask = "00/00/0000";
                tbBisDatum.Mask = "99/99/9999";

                // The values are strings, so the "d" format has no effect and the text passes
                // through unchanged. They are set after the masks, which Mono's masked box would
                // otherwise clear.
                tbVonDatum.Text = String.Format("{0:d}", valueVonDatum);
                tbBisDatum.Text = String.Format("{0:d}", valueBisDatum);

                buttonOk.Text = "OK";
                buttonCancel.Text = "Abbrechen";
                // These DialogResult values close the modal form when the button is clicked and
                // become ShowDialog's return value. AcceptButton and CancelButton, set below, make
                // Enter and Escape do the same.
                buttonOk.DialogResult = DialogResult.OK;
                buttonCancel.DialogResult = DialogResult.Cancel;

                label.SetBounds(9, 10, 372, 13);
                label2.SetBounds(9, 38, 30, 13);
                label3.SetBounds(125, 39, 25, 13);
                tbVonDatum.SetBounds(40, 36, 75, 20);
                tbBisDatum.SetBounds(150, 36, 80, 20);
                buttonOk.SetBounds(75, 72, 75, 23);
                buttonCancel.SetBounds(155, 72, 75, 23);

                // With AutoSize on, the prompt label takes the width of its text, and the client
                // width below is derived from that width.
                label.AutoSize = true;
                tbVonDatum.Anchor = tbVonDatum.Anchor | AnchorStyles.Left;
                tbBisDatum.Anchor = tbVonDatum.Anchor | AnchorStyles.Left;
                buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

                form.ClientSize = new Size(245, 107);
                form.Controls.AddRange(new Control[] { label, label2, label3, tbVonDatum, tbBisDatum, buttonOk, buttonCancel });
                // The client width follows the auto-sized prompt label. A label ending at x = 300
                // widens the client area to 310, while a shorter label keeps the 245-pixel
                // minimum.
                form.ClientSize = new Size(Math.Max(245, label.Right + 10), form.ClientSize.Height);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;

                // The closing check is attached only when a Von validator is given. It also calls
                // the Bis validator, so callers pass both validators together.
                if (validationVonDatum != null)
                {
                    form.FormClosing += delegate(object sender, FormClosingEventArgs e)
                    {
                        // Cancel closes the dialog without validation. Text that was never checked
                        // can therefore come back through the ref parameters together with
                        // DialogResult.Cancel.
                        if (form.DialogResult == DialogResult.OK)
                        {
                            string s = validationVonDatum(tbVonDatum.Text);
                            // The assignment inside the condition both stores the verdict in
                            // e.Cancel and branches on it. The Bis text is checked only when the
                            // Von text passed.
                            if (e.Cancel = (s != ""))
                            {
                                MessageBox.Show(form, s, "Falsches Datum", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                tbVonDatum.Focus();
                            }
                            else
                            {
                                s = validationBisDatum(tbBisDatum.Text);
                                if (e.Cancel = (s != ""))
                                {
                                    MessageBox.Show(form, s, "Falsches Datum", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    tbBisDatum.Focus();
                                }
                            }
                            // The order check runs only when both texts parse, whatever the
                            // earlier checks decided, and it can only add a cancellation, never
                            // clear one. Equal dates pass, because only a Bis day strictly before
                            // the Von day is rejected.
                            if (DateTime.TryParse(tbVonDatum.Text, out _) == true && DateTime.TryParse(tbBisDatum.Text, out _) == true)
                            {
                                DateTime VonDatum = DateTime.Parse(tbVonDatum.Text);
                                DateTime BisDatum = DateTime.Parse(tbBisDatum.Text);
                                if (BisDatum.Date < VonDatum.Date)
                                {
                                    MessageBox.Show(form, "Das Bis-Datum muss größer als das Von-Datum sein", "Falsches Datum", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    tbBisDatum.Focus();
                                    e.Cancel = true;
                                }
                            }
                        }
                    };
                }
                // ShowDialog blocks until the form closes. Because FormClosing can cancel any
                // number of times, this call returns only after an OK that passed every check, or
                // after a cancel.
                DialogResult dialogResult = form.ShowDialog();
                // The texts are read before Dispose releases the form and its controls.
                valueVonDatum = tbVonDatum.Text;
                valueBisDatum = tbBisDatum.Text;
                form.Dispose();
                return dialogResult;
            }

            /// <summary>
            /// Completes a date typed without a year. The masked text is expected to hold day,
            /// month and their two separators in its first six characters. When nothing follows
            /// them, the current year is appended, so typing day 12 and month 05 gives 12.05.
            /// followed by this year's four digits.
            /// </summary>
            private static void tbBisDatum_Leave(object sender, EventArgs e)
            {
                string jj = ((MaskedTextBox)sender).Text;
                bool empty = string.Compare(jj.Substring(6), string.Empty) == 0;
                if (empty == true)
                {
                    jj = jj + DateTime.Today.Year.ToString();
                    ((MaskedTextBox)sender).Text = jj;
                }
            }

            /// <summary>
            /// Completes a missing year in the Von box in the same way as for the Bis box.
            /// </summary>
            private static void tbVonDatum_Leave(object sender, EventArgs e)
            {
                string jj = ((MaskedTextBox)sender).Text;
                bool empty = string.Compare(jj.Substring(6), string.Empty) == 0;
                if (empty == true)
                {
                    jj = jj + DateTime.Today.Year.ToString();
                    ((MaskedTextBox)sender).Text = jj;
                }
            }

            /// <summary>
            /// A click selects the whole text only when nothing is selected. A click into an
            /// untouched box thus prepares it for overtyping, while a selection the user dragged is
            /// kept.
            /// </summary>
            private static void tbBisDatum_Click(object sender, EventArgs e)
            {
                string jj = ((MaskedTextBox)sender).SelectedText;
                if (jj == "")
                {
                    ((MaskedTextBox)sender).SelectAll();
                }
            }

            /// <summary>
            /// Selecting all text on focus lets a date reached with Tab be replaced right away.
            /// </summary>
            private static void tbBisDatum_GotFocus(object sender, EventArgs e)
            {
                ((MaskedTextBox)sender).SelectAll();
            }

            /// <summary>
            /// Handles clicks the same way as the Bis box.
            /// </summary>
            private static void tbVonDatum_Click(object sender, EventArgs e)
            {
                string jj = ((MaskedTextBox)sender).SelectedText;
                if (jj == "")
                {
                    ((MaskedTextBox)sender).SelectAll();
                }
            }

            private static void tbVonDatum_GotFocus(object sender, EventArgs e)
            {
                ((MaskedTextBox)sender).SelectAll();
            }
            public static object Mainform_MouseDown { get; set; }
        }

        /// <summary>
        /// InitializeComponent builds the bars, the pivot grid and the worker, and wires the
        /// handlers below. Those include Load, which does the database setup.
        /// </summary>
        public Mainform()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Joins every command-line argument after the first, which is the program path, with no
        /// separator, and the result serves as the ODBC connection string. For example, the
        /// arguments a=1; and b=2 become a=1;b=2. With no arguments the result is an empty string.
        /// </summary>
        private string GetCommandLine()
        {
            int i = 0;
            string cmdl = "";

            foreach (string s in Environment.GetCommandLineArgs())
            {
                if (i > 0)
                {
                    cmdl += s;
                }
                i++;
            }

            return cmdl;
        }

        /// <summary>
        /// Creates a pivot field for one data column in the given area at area position 0 and adds
        /// it to pivotGrid. The overload below also sets how values are grouped.
        /// </summary>
        private void PivotField(PivotArea DataArea, string Caption, string FieldName, string Name)
        {
            PivotGridField Field = new PivotGridField();
            Field.Area = DataArea;
            Field.AreaIndex = 0;
            Field.Caption = Caption;
            Field.FieldName = FieldName;
            Field.Name = Name;
            pivotGrid.Fields.Add(Field);
        }

        /// <summary>
        /// Works like the overload above but also sets GroupInterval, for example to group a date
        /// column by month.
        /// </summary>
        private void PivotField(PivotArea DataArea, string Caption, string FieldName, string Name, PivotGroupInterval GroupInterval)
        {
            PivotGridField Field = new PivotGridField();
            Field.Area = DataArea;
            Field.AreaIndex = 0;
            Field.Caption = Caption;
            Field.FieldName = FieldName;
            Field.Name = Name;
            Field.GroupInterval = GroupInterval;
            pivotGrid.Fields.Add(Field);
        }

        /// <summary>
        /// Runs when the form loads. It clears the status captions, keeps Save and Load disabled
        /// until a view has been loaded, connects, fills the view list and reads the per-user
        /// settings row. An exception while connecting or reading the query definitions shows an
        /// error, with an optional details dialog, and closes the form, so nothing below runs
        /// without a connection.
        /// </summary>
        private void Mainform_Load(object sender, EventArgs e)
        {
            barStatistics.Caption = "";
            barLadeDaten.Caption = "";
            barZeitraum.Caption = "";
            barButtonSave.Enabled = false;
            barButtonLoad.Enabled = false;

            try
            {
                // The connection string comes only from the command line. ReadQuerys is given the
                // code LF, and the form later reads the view and field definitions from
                // RallanoQuery.dtQuery and dtField.
                RallanoCon.ConnectionString = GetCommandLine();
                RallanoQuery.ReadQuerys("LF");
            }
            catch (Exception E)
            {
                // Answering No to the first message opens a second dialog with the full exception
                // text. Either way the form closes below.
                DialogResult dlg = RallanoCon.Show(this, "Es konnte keine Verbindung aufgebaut werden. Für weitere Details klicken sie auf NEIN", "Verbindungsfehler!", new DialogResult[] { DialogResult.OK, DialogResult.No }, Data.close, 0);

                if (dlg == DialogResult.No)
                {
                    RallanoCon.Show(this, E.ToString(), "Details", new DialogResult[] { DialogResult.OK }, Data.close, 0);
                }
                // Without a connection there is nothing to load.
                Close();
                return;
            }

            // FillAnsicht must run before the settings query, because it sets sBenutzer, the user
            // key that the query filters on.
            FillAnsicht();

            DataTable dt = new DataTable();
            // Single quotes in the user key are doubled so the value stays a single SQL string
            // literal.
            RallanoCon.Query = "SELECT r.reg_dat1, r.reg_dat2, r.reg_log2 FROM PUB.REG r WHERE r.TBNKEY = '" + sBenutzer.Replace("'", "''") + "' AND r.REGKEY = 'pivotaufr.p'";
            dt = RallanoCon.GetDataTable();
            // These defaults stay when no matching row exists. When several rows have reg_log2
            // True, the last one read supplies the dates.
            bLohnabrechnungSollstunden = false;
            dVon = DateTime.MinValue;
            dBis = DateTime.MinValue;

            foreach (DataRow dr in dt.Rows)
            {
                // The flag is compared through its text, which for a boolean column is True or
                // False. Any other value leaves the defaults in place.
                if (dr["reg_log2"].ToString() == "True")
                {
                    bLohnabrechnungSollstunden = true;
                    // The direct casts require both date columns to hold DateTime values whenever
                    // the flag is set. A null there makes the cast throw out of Load.
                    dVon = (DateTime) dr["reg_dat1"];
                    dBis = (DateTime) dr["reg_dat2"];
                }
            }
        }

        /// <summary>
        /// The user key, taken from the first query-definition row that has one. It stays empty
        /// until FillAnsicht runs.
        /// </summary>
        string sBenutzer = "";
        /// <summary>
        /// Adds to the view list, in row order, each view name whose KzAuslieferung flag is True,
        /// and takes the AENBEN value of the first row as the user key. Later rows change the key
        /// only while it is still empty, so a blank AENBEN in the first row passes the choice to
        /// the next row. Items are appended rather than replaced, so every call adds the names
        /// again.
        /// </summary>
        private void FillAnsicht()
        {
            sBenutzer = "";

            foreach (DataRow dr in RallanoQuery.dtQuery.Rows)
            {
                if (dr["KzAuslieferung"].ToString() == "True")
                {
                    barListAnsicht.Strings.Add(dr["Ansicht"].ToString());
                }

                if (sBenutzer == "")
                {
                    sBenutzer = dr["AENBEN"].ToString();
                }
            }
        }

        PivotGridField[] Field = new PivotGridField[20];
        /// <summary>
        /// The start time of the current load. It is taken after the date dialog, so the time a
        /// user spends in the dialog does not count toward the statistics caption.
        /// </summary>
        private DateTime tstart;

        private void GetData()
        {
        }

        /// <summary>
        /// Starts backgroundWorker1, whose DoWork handler calls GetData on a pool thread.
        /// BackgroundWorker throws InvalidOperationException if it is started while it is still
        /// busy.
        /// </summary>
        private void StartWorker()
        {
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Reports which button was pressed for left and right clicks and ignores the other
        /// buttons.
        /// </summary>
        private void mouseDownHandler(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    MessageBox.Show(this, "Left Button Click");
                    break;
                case MouseButtons.Right:
                    MessageBox.Show(this, "Right Button Click");
                    break;
                case MouseButtons.Middle:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds one month and then steps back by the day number of the resulting date, which lands
        /// on the last day of the given month. For the 15th of April, the 15th of May minus 15 days
        /// is the 30th of April. For the 31st of January, AddMonths clamps to the last day of
        /// February, and subtracting that day number gives the 31st of January again.
        /// </summary>
        public DateTime LastDayOfMonth(DateTime date)
        {
            DateTime firstDayNextMonth = date.AddMonths(1);

            DateTime lastDayThisMonth = firstDayNextMonth.AddDays(firstDayNextMonth.Day * -1);

            return lastDayThisMonth;
        }

        /// <summary>
        /// Loads the chosen view from start to finish on the UI thread. It resets the captions and
        /// fields, finds the view's query row and field rows, picks a date range and asks for it,
        /// saves it and inserts it into the SQL. It then builds the data table, either straight
        /// from the query or through one of the special branches. Finally it creates the pivot
        /// fields, shows the record count and elapsed time, and restores a saved layout for the
        /// view if one exists. Application.DoEvents calls between the long synchronous steps let
        /// the status captions repaint.
        /// </summary>
        private void barListAnsicht_ListItemClick(object sender, ListItemClickEventArgs e)
        {
            barZeitraum.Caption = "";
            barLadeDaten.Caption = "";
            barStatistics.Caption = "";
            // Fields are cleared before any data is loaded, so fields of the previous view never
            // bind to the new data source.
            pivotGrid.Fields.Clear();
        
            barListAnsicht.Caption = barListAnsicht.Strings[e.Index];
            // The view is found by its display name, and the first matching row supplies the SQL,
            // Query_ID and Typ. The field rows come from dtField for that Query_ID, sorted by
            // PosIndex, which is also the order in which they are added to the grid below.
            DataRow[] dr = RallanoQuery.dtQuery.Select("Ansicht = '" + barListAnsicht.Strings[e.Index] + "'");
            DataRow[] dr2 = RallanoQuery.dtField.Select("Query_ID = " + dr[0]["Query_ID"].ToString(),"PosIndex");

            // From here on RallanoCon.Query holds the view's stored SQL. The special branches
            // below read it, split it or replace it with their own queries.
            RallanoCon.Query = dr[0]["SQL_Query"].ToString();

            // Bei "Lohnabrechnung gesamt", "Unbewertete Lohn Datensätze" sowie "Unbewertete Faktur Datensätze" ist jeweils der *aktuelle Monat* als Zeitraum voreingestellt.
            String sVonDatum;
            String sBisDatum;
            // The default dates come from one of three pairs of saved settings. The payroll-type
            // views share one pair, Kontakthistorie has its own, and every other view uses the
            // general pair, so switching between views of one group keeps the last range typed.
            if (barListAnsicht.Caption.Equals("Lohnabrechnung gesamt") || barListAnsicht.Caption.Equals("unbewertete Lohn Datensätze") || 
                barListAnsicht.Caption.Equals("unbewertete Faktur Datensätze") || barListAnsicht.Caption.Equals("bewertete Faktur Datensätze ohne Rechnung") ||
                barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {
                sVonDatum = QuateFen.Properties.Settings.Default.VonDatLohn;
                sBisDatum  = QuateFen.Properties.Settings.Default.BisDatLohn;
            }
            else if (barListAnsicht.Caption.Equals("Kontakthistorie"))
            {
                sVonDatum = QuateFen.Properties.Settings.Default.VonDatKontakt;
                sBisDatum = QuateFen.Properties.Settings.Default.BisDatKontakt;
            }
            else if (bLohnabrechnungSollstunden && barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {
                sVonDatum = dVon.ToShortDateString();
                sBisDatum = dBis.ToShortDateString();
            }
            else
            {
                sVonDatum = QuateFen.Properties.Settings.Default.VonDat;
                sBisDatum = QuateFen.Properties.Settings.Default.BisDat;
            }
            
            if (barListAnsicht.Caption.Equals("Lohnabrechnung gesamt") || barListAnsicht.Caption.Equals("unbewertete Lohn Datensätze") || barListAnsicht.Caption.Equals("unbewertete Faktur Datensätze") || barListAnsicht.Caption.Equals("bewertete Faktur Datensätze ohne Rechnung") 
                || barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {
                // Empty payroll settings default to the current month. For month 3, the Von text
                // becomes 01.03. followed by the year, and the Bis day comes from LastDayOfMonth,
                // which gives 31 for March.
                if (sVonDatum.Equals("")) { sVonDatum = "01." +  DateTime.Today.Month.ToString().PadLeft(2, '0') + "." + DateTime.Today.Year.ToString(); }
                if (sBisDatum.Equals("")) { sBisDatum = LastDayOfMonth(DateTime.Today).Day + "." + DateTime.Today.Month.ToString().PadLeft(2, '0') + "." + DateTime.Today.Year.ToString(); }
            }
            else
            {
                // Other views default to the whole current year, from 01.01. to 31.12.
                if (sVonDatum.Equals("")) { sVonDatum = "01.01." + DateTime.Today.Year.ToString(); }
                if (sBisDatum.Equals("")) { sBisDatum = "31.12."  + DateTime.Today.Year.ToString(); }
            }
            
            // Views of Typ P and the Bestellscheine view skip the dialog and use the default or
            // saved range. For every other view, Cancel ends the load here, after the grid fields
            // were already cleared, so the grid is left without fields.
            if (dr[0]["Typ"].ToString() != "P" && (barListAnsicht.Caption.Equals("Bestellscheine") == false))
            {
                if (InputBox.Show("Zeitraum wählen", "&Bitte geben Sie den Zeitraum ein:", ref sVonDatum, ref sBisDatum, validationVonDatum, validationBisDatum) != DialogResult.OK)
                {
                    return;
                }
            }

            tstart = DateTime.Now;

            // The range is written back to the same settings pair it was read from, so the next
            // load of a view in that group offers it again.
            if (barListAnsicht.Caption.Equals("Lohnabrechnung gesamt") || barListAnsicht.Caption.Equals("unbewertete Lohn Datensätze") || barListAnsicht.Caption.Equals("unbewertete Faktur Datensätze") || barListAnsicht.Caption.Equals("bewertete Faktur Datensätze ohne Rechnung")
                || barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {
                QuateFen.Properties.Settings.Default.VonDatLohn = sVonDatum;
                QuateFen.Properties.Settings.Default.BisDatLohn = sBisDatum;
            }
            else if (barListAnsicht.Caption.Equals("Kontakthistorie"))
            {
                QuateFen.Properties.Settings.Default.VonDatKontakt = sVonDatum;
                QuateFen.Properties.Settings.Default.BisDatKontakt = sBisDatum;
            }
            else
            {
                QuateFen.Properties.Settings.Default.VonDat = sVonDatum;
                QuateFen.Properties.Settings.Default.BisDat = sBisDatum;
            }
            
            // Layout files are kept in Dateipfad. An empty setting falls back to the program
            // folder before the settings are saved.
            if (QuateFen.Properties.Settings.Default.Dateipfad == "")
            {
                QuateFen.Properties.Settings.Default.Dateipfad = Application.StartupPath.ToString();
            }
         
            QuateFen.Properties.Settings.Default.Save();

            // Slashes become dots and single quotes are doubled before the texts go into SQL. Each
            // vondatum and bisdatum placeholder becomes a quoted date followed by 'DD.MM.YYYY', so
            // TO_DATE(vondatum) turns into a two-argument TO_DATE call. Replace matches the exact
            // lowercase word anywhere in the query, and the same texts later appear in the period
            // caption.
            sVonDatum = sVonDatum.Replace("/", ".").Replace("'", "''");
            sBisDatum = sBisDatum.Replace("/", ".").Replace("'", "''");
            RallanoCon.Query = RallanoCon.Query.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
            RallanoCon.Query = RallanoCon.Query.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");
            barLadeDaten.Caption = "Lade Daten...";
            // DoEvents lets the status bar show the loading text before the long synchronous work
            // begins.
            Application.DoEvents();

            // In both Lohn Faktur views the stored query text is split at a semicolon into two
            // fragments. The first is inserted right after SMAKEY and the second right after
            // SNLKEY in the hand-written payroll and invoice queries. Each fragment must therefore
            // carry its own comparison operator and value, and the text needs at least one
            // semicolon.
            if (barListAnsicht.Caption.Equals("Lohn Faktur Auswertung (Objektbezogen)"))
            {
                // The three Lohn Faktur branches follow the same sequence: DeleteDataSet, one
                // AddTable per query under a fixed name, then GetDataTable as the grid's data
                // source.
                CustomQuerys.DeleteDataSet();

                String[] Mandantniederlassung = RallanoCon.Query.Split(';');
                // Payroll rows that have an object, grouped by object, person and day. Lohn
                // Stunden counts minutes as hours only for normal working time. Lohn Betrag
                // multiplies the rate by the surcharge percentage when one is set, and by hours,
                // or by quantity when no minutes are booked. For example, 120 minutes at rate 20
                // with 25 percent give 20 × 0.25 × 2 = 10.
                String SQLLohn = "SELECT l.TOBKEY, g.SOG_BEZ, l.SOBKEY, o.SOB_NAME1, l.SKSKEY, s.SSA_TEXT1, t.TBL_BLAND, l.SPEKEY, l.BLO_DATUM, " +
                                        "SUM(CASE WHEN l.AAZ_NormalArbeitszeit = 1 THEN (l.BLO_MIN / 60) ELSE 0 END) AS 'Lohn Stunden', " +	
                                        "SUM(l.BLO_BETR * (CASE WHEN l.BLO_ZUSPRZ > 0 THEN l.BLO_ZUSPRZ / 100 ELSE 1 END) * (CASE WHEN l.BLO_MIN = 0 THEN l.BLO_MENGE ELSE l.BLO_MIN / 60 END)) AS 'Lohn Betrag' " +
                                        "FROM PUB.BLO l " +
                                        "LEFT OUTER JOIN PUB.SOB o ON l.SMAKEY = o.SMAKEY AND l.SOBKEY = o.SOBKEY " +
                                        "LEFT OUTER JOIN PUB.SOG g ON o.SMAKEY = g.SMAKEY AND o.SOGKEY = g.SOGKEY " +
                                        "LEFT OUTER JOIN PUB.SSA s ON o.SMAKEY = s.SMAKEY AND o.SNLKEY = s.SNLKEY AND o.SSAKEY = s.SSAKEY " +
                                        "LEFT OUTER JOIN PUB.TBL t ON o.TBLKEY = t.TBLKEY " +
                                        "WHERE l.SMAKEY mandant AND l.SNLKEY niederlassung " +
                                        " AND l.BLO_DATUM >= TO_DATE(vondatum) AND l.BLO_DATUM <= TO_DATE(bisdatum) " + 
                                        " AND l.SOBKEY > 0 " +
                                        "GROUP BY l.TOBKEY, g.SOG_BEZ, l.SOBKEY, o.SOB_NAME1, l.SKSKEY, s.SSA_TEXT1, t.TBL_BLAND, l.SPEKEY, l.BLO_DATUM";

                // Replace changes every occurrence, so the words mandant and niederlassung may
                // appear only at the placeholder positions. The date placeholders get the same
                // quoted form as in the stored query.
                SQLLohn = SQLLohn.Replace("mandant", Mandantniederlassung[0]);
                SQLLohn = SQLLohn.Replace("niederlassung", Mandantniederlassung[1]);
                SQLLohn = SQLLohn.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
                SQLLohn = SQLLohn.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("O-BLO", SQLLohn);

                // Invoice rows grouped by object, person, booking date and invoice number. Faktur
                // Stunden sums quantities only for positions that have an RPZ_AAKKEY, normal
                // working time and TMEKEY 1. Faktur Betrag sums every position total.
                String SQLFaktur = "SELECT r.TOBKEY, g.SOG_BEZ, r.SOBKEY, o.SOB_NAME1, z.SKSKEY, s.SSA_TEXT1, t.TBL_BLAND, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, " + 
                                    "SUM(CASE WHEN z.RPZ_AAKKEY <> '' AND z.AAZ_NormalArbeitszeit = 1 AND z.TMEKEY = '1' THEN (z.RPZ_MENGE) ELSE 0 END) AS 'Faktur Stunden', " +
                                    "SUM(z.RPZ_SUMME) AS 'Faktur Betrag' " +
                                    "FROM PUB.RKO r " +
                                    "LEFT OUTER JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY " +
                                    "LEFT OUTER JOIN PUB.SOB o ON r.SMAKEY = o.SMAKEY AND r.SOBKEY = o.SOBKEY " +
                                    "LEFT OUTER JOIN PUB.SOG g ON o.SMAKEY = g.SMAKEY AND o.SOGKEY = g.SOGKEY " +
                                    "LEFT OUTER JOIN PUB.SSA s ON o.SMAKEY = s.SMAKEY AND o.SNLKEY = s.SNLKEY AND o.SSAKEY = s.SSAKEY " +
                                    "LEFT OUTER JOIN PUB.TBL t ON o.TBLKEY = t.TBLKEY " +
                                    "WHERE r.SMAKEY mandant AND r.SNLKEY niederlassung " +
                                    " AND r.RKO_BUCHDAT >= TO_DATE(vondatum) AND r.RKO_BUCHDAT <= TO_DATE(bisdatum) " + 
                                    " AND r.SOBKEY > 0 " +
                                    "GROUP BY r.TOBKEY, g.SOG_BEZ, r.SOBKEY, o.SOB_NAME1, z.SKSKEY, s.SSA_TEXT1, t.TBL_BLAND, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR";

                SQLFaktur = SQLFaktur.Replace("mandant", Mandantniederlassung[0]);
                SQLFaktur = SQLFaktur.Replace("niederlassung", Mandantniederlassung[1]);
                SQLFaktur = SQLFaktur.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
                SQLFaktur = SQLFaktur.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("O-RKO", SQLFaktur);

                // The grid binds to whatever GetDataTable returns for the two named queries. For
                // this view the record count shown later also comes from CustomQuerys.
                pivotGrid.DataSource = CustomQuerys.GetDataTable();
            }
            else if (barListAnsicht.Caption.Equals("Lohn Faktur Auswertung (Kundenbezogen)"))
            {
                // The customer-based counterpart of the branch above. It uses the same
                // placeholders and sequence, but joins through the object's customer to the TKB,
                // TKG and TKT descriptions and keeps only rows with a customer key above zero.
                CustomQuerys.DeleteDataSet();

                String[] Mandantniederlassung = RallanoCon.Query.Split(';');
                String SQLLohn = "SELECT l.TOBKEY, k.SKUKEY, k.SKU_NAME1, l.SKSKEY, l.SPEKEY, l.BLO_DATUM, s.SSA_TEXT1, b.TKB_BRANCHE, g.TKG_BEZ, t.TKT_GEBIET, k.SKU_NAME1, " +
                                        "SUM(CASE WHEN l.AAZ_NormalArbeitszeit = 1 THEN (l.BLO_MIN / 60) ELSE 0 END) AS 'Lohn Stunden', " +	
                                        "SUM(l.BLO_BETR * (CASE WHEN l.BLO_ZUSPRZ > 0 THEN l.BLO_ZUSPRZ / 100 ELSE 1 END) * (CASE WHEN l.BLO_MIN = 0 THEN l.BLO_MENGE ELSE l.BLO_MIN / 60 END)) AS 'Lohn Betrag' " +
                                        "FROM PUB.BLO l " +
                                        "LEFT OUTER JOIN PUB.SOB o ON l.SMAKEY = o.SMAKEY AND l.SNLKEY = o.SNLKEY AND l.SOBKEY = o.SOBKEY " +
                                        "LEFT OUTER JOIN PUB.SKU k ON o.SMAKEY = k.SMAKEY AND o.SNLKEY = k.SNLKEY AND o.SKUKEY = k.SKUKEY " +
                                        "LEFT OUTER JOIN PUB.SSA s ON k.SMAKEY = s.SMAKEY AND k.SNLKEY = s.SNLKEY AND k.SSAKEY = s.SSAKEY " +
                                        "LEFT OUTER JOIN PUB.TKB b ON k.SMAKEY = b.SMAKEY AND k.TKBKEY = b.TKBKEY " +
                                        "LEFT OUTER JOIN PUB.TKG g ON k.SMAKEY = g.SMAKEY AND k.TKGKEY = g.TKGKEY " +
                                        "LEFT OUTER JOIN PUB.TKT t ON k.SMAKEY = t.SMAKEY AND k.TKTKEY = t.TKTKEY " +
                                        "WHERE l.SMAKEY mandant AND l.SNLKEY niederlassung " +
                                        " AND l.BLO_DATUM >= TO_DATE(vondatum) AND l.BLO_DATUM <= TO_DATE(bisdatum) " +
                                        " AND k.SKUKEY > 0 " +
                                        "GROUP BY l.TOBKEY, k.SKUKEY, k.SKU_NAME1, l.SKSKEY, l.SPEKEY, l.BLO_DATUM, s.SSA_TEXT1, b.TKB_BRANCHE, g.TKG_BEZ, t.TKT_GEBIET";

                SQLLohn = SQLLohn.Replace("mandant", Mandantniederlassung[0]);
                SQLLohn = SQLLohn.Replace("niederlassung", Mandantniederlassung[1]);
                SQLLohn = SQLLohn.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
                SQLLohn = SQLLohn.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("K-BLO", SQLLohn);

                String SQLFaktur = "SELECT r.TOBKEY, k.SKUKEY, k.SKU_NAME1, z.SKSKEY, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, s.SSA_TEXT1, b.TKB_BRANCHE, g.TKG_BEZ, t.TKT_GEBIET, " + 
                                        "SUM(CASE WHEN z.RPZ_AAKKEY <> '' AND z.AAZ_NormalArbeitszeit = 1 AND z.TMEKEY = '1' THEN (z.RPZ_MENGE) ELSE 0 END) AS 'Faktur Stunden', " +
                                        "SUM(z.RPZ_SUMME) AS 'Faktur Betrag' " +
                                        "FROM PUB.RKO r " +
                                        "LEFT OUTER JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY " +
                                        "LEFT OUTER JOIN PUB.SKU k ON r.SMAKEY = k.SMAKEY AND r.SNLKEY = k.SNLKEY AND r.SKUKEY = k.SKUKEY " + 
                                        "LEFT OUTER JOIN PUB.SSA s ON k.SMAKEY = s.SMAKEY AND k.SNLKEY = s.SNLKEY AND k.SSAKEY = s.SSAKEY " +
                                        "LEFT OUTER JOIN PUB.TKB b ON k.SMAKEY = b.SMAKEY AND k.TKBKEY = b.TKBKEY " +
                                        "LEFT OUTER JOIN PUB.TKG g ON k.SMAKEY = g.SMAKEY AND k.TKGKEY = g.TKGKEY " +
                                        "LEFT OUTER JOIN PUB.TKT t ON k.SMAKEY = t.SMAKEY AND k.TKTKEY = t.TKTKEY " +
                                        "WHERE r.SMAKEY mandant AND r.SNLKEY niederlassung " +
                                        " AND r.RKO_BUCHDAT >= TO_DATE(vondatum) AND r.RKO_BUCHDAT <= TO_DATE(bisdatum) " +
                                        " AND r.SKUKEY > 0 " +
                                        "GROUP BY r.TOBKEY, k.SKUKEY, k.SKU_NAME1, z.SKSKEY, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, s.SSA_TEXT1, b.TKB_BRANCHE, g.TKG_BEZ, t.TKT_GEBIET";

                SQLFaktur = SQLFaktur.Replace("mandant", Mandantniederlassung[0]);
                SQLFaktur = SQLFaktur.Replace("niederlassung", Mandantniederlassung[1]);
                SQLFaktur = SQLFaktur.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
                SQLFaktur = SQLFaktur.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("K-RKO", SQLFaktur);

                pivotGrid.DataSource = CustomQuerys.GetDataTable();
            }
            else if (barListAnsicht.Caption.Equals("Anzahl Mitarbeiter pro Anfangs-Stunde"))
            {
                // Expands each row into one row per started hour, so the pivot can count people
                // per starting hour. Hours run from ESJ_VONSTD to ESJ_BISSTD, and an end at minute
                // 0 drops the last hour. For example, 8:30 to 11:00 gives rows for 8, 9 and 10,
                // while 8:30 to 11:15 also gives 11.
                DataTable dtAnzahl = RallanoCon.GetDataTable();
                // Clone copies the columns of the query result without its rows, so every column
                // assigned below must come from the stored query. Assigning a column that does not
                // exist throws.
                DataTable dtAnzahlNew = dtAnzahl.Clone();
                DataRow drAnzahlNew;
                int iVonStd;
                int iBisStd;

                foreach (DataRow dr1 in dtAnzahl.Rows)
                {
                    iVonStd = int.Parse(dr1["ESJ_VONSTD"].ToString());
                    iBisStd = int.Parse(dr1["ESJ_BISSTD"].ToString());
                    // If the end hour, after this adjustment, is below the start hour, the loop
                    // produces no rows for that entry.
                    if (int.Parse(dr1["ESJ_BISMIN"].ToString()) == 0) { iBisStd = iBisStd - 1; }

                    for (int i = iVonStd; i <= iBisStd; i++)
                    {
                        drAnzahlNew = dtAnzahlNew.NewRow();
                        drAnzahlNew["SPEKEY"] = dr1["SPEKEY"];
                        drAnzahlNew["SOBKEY"] = dr1["SOBKEY"];
                        drAnzahlNew["SKUKEY"] = dr1["SKUKEY"];
                        drAnzahlNew["ESJ_DATUM"] = dr1["ESJ_DATUM"];
                        drAnzahlNew["ESJ_VONSTD"] = i;
                        drAnzahlNew["Von-Stunden"] = i;
                        // Only the first hour keeps the real start minute. Later hours start at
                        // minute 0, because they begin on the full hour.
                        if (i == iVonStd)
                        {
                            drAnzahlNew["ESJ_VONMIN"] = dr1["ESJ_VONMIN"];
                        }
                        else
                        {
                            drAnzahlNew["ESJ_VONMIN"] = 0;
                        }
                        drAnzahlNew["ESJ_BISSTD"] = dr1["ESJ_BISSTD"];
                        drAnzahlNew["ESJ_BISMIN"] = dr1["ESJ_BISMIN"];
                        drAnzahlNew["SLKKEY"] = dr1["SLKKEY"];
                        drAnzahlNew["ESJ_DISKZ"] = dr1["ESJ_DISKZ"];
                        drAnzahlNew["SNLKEY_Heimat"] = dr1["SNLKEY_Heimat"];
                        drAnzahlNew["SNLKEY_Einsatz"] = dr1["SNLKEY_Einsatz"];
                        drAnzahlNew["SPE_NAME1"] = dr1["SPE_NAME1"];
                        drAnzahlNew["SOB_NAME1"] = dr1["SOB_NAME1"];
                        drAnzahlNew["SKU_NAME1"] = dr1["SKU_NAME1"];
                        drAnzahlNew["SLK_BEZ"] = dr1["SLK_BEZ"];
                        drAnzahlNew["ESJ_DISKZ"] = dr1["ESJ_DISKZ"];
                        drAnzahlNew["ESJ_Arbeitszeit"] = dr1["ESJ_Arbeitszeit"];
                        drAnzahlNew["Bewertet"] = dr1["Bewertet"];
                        drAnzahlNew["Uhrzeit"] = dr1["Uhrzeit"];
                        drAnzahlNew["Anzahl"] = dr1["Anzahl"];
                        drAnzahlNew["Beginn"] = dr1["Beginn"];
                            
                        dtAnzahlNew.Rows.Add(drAnzahlNew);
                    }
                }
                // AcceptChanges marks the added rows as unchanged before the table is bound.
                dtAnzahlNew.AcceptChanges();
                pivotGrid.DataSource = dtAnzahlNew;
            }
            else if (barListAnsicht.Caption.Equals("Bestellscheine"))
            {
                // Builds one row per TBS and object with its invoiced, valued and planned sums.
                // Seven queries are read and each is reduced to a Hashtable keyed by TBSKEY;SOBKEY
                // or by a single key. The final loops then write the sums into new columns of the
                // TBS table. The order matters: the object map and the rate map must exist before
                // the timesheet loop, and that loop must fill dtESJAAK before the valued sums are
                // assigned.
                DataTable dtTBS = new DataTable(); // Bestellscheine
                DataTable dtRKOR = new DataTable(); // Rechnungen
                DataTable dtESJ = new DataTable(); // Bewertet
                DataTable dtSOB = new DataTable(); // Objekt
                DataTable dtAAK = new DataTable(); // Abrechnungsschlüssel
                DataTable dtAAZ = new DataTable(); // AAZ
                DataTable dtESJ2 = new DataTable();
                Hashtable dtTBSSumRKOR = new Hashtable(); // TBS-RKOR verknüpft...
                Hashtable dtTBSSumGedruckt = new Hashtable(); // TBS-RKOR verknüpft...
                Hashtable dtTBSSumUngebucht = new Hashtable(); // TBS-RKOR verknüpft...
                Hashtable dtTBSSumESJ = new Hashtable(); // TBS-ESJ verknüpft...
                Hashtable dtTBSSoll = new Hashtable(); // geplante Kosten verknüpft...
                Hashtable dtTBSSum = new Hashtable(); // SOB-TBS verknüpft...
                Hashtable dtAAZAAK = new Hashtable(); // AAK - AAZ verknüpft ...
                Hashtable dtESJAAK = new Hashtable();
                Hashtable dtTBSGedruckt = new Hashtable();
                Hashtable dtTBSDifferenzGesamt = new Hashtable();
                
                CustomQuerys.DeleteDataSet();

                // Only the first semicolon-separated fragment of the stored query is used. It
                // replaces the mandant placeholder in all seven queries.
                String[] Mandant = RallanoCon.Query.Split(';');
                String SQLTBS = "SELECT b.TBSKEY, b.TBS_BEGDAT, b.TBS_ENDDAT, b.TBS_ErstellDatum, b.TBS_Bez, b.TBS_AuftrSumme, o.SOBKEY, o.SOGKEY, o.SKUKEY, o.SOB_NAME1, o.SOB_NAME2, g.SOG_BEZ, k.SKU_NAME1,\r\n                            b.TBS_KreditorNr, b.TBS_VORNAME, b.TBS_NAME, b.TBS_TEL, b.TBS_FAX, b.TBS_MOBILTEL, b.TBS_EMAIL, b.TBS_Rahmenvertrag, t.TAR_ANREDE\r\n                            FROM PUB.TBS b \r\n                            LEFT OUTER JOIN PUB.SOB o ON b.SMAKEY = o.SMAKEY AND b.TBSKEY = o.TBSKEY\r\n                            LEFT OUTER JOIN PUB.SOG g ON o.SMAKEY = g.SMAKEY AND o.SOGKEY = g.SOGKEY\r\n                            LEFT OUTER JOIN PUB.SKU k ON o.SMAKEY = k.SMAKEY AND o.SKUKEY = k.SKUKEY\r\n                            LEFT OUTER JOIN PUB.TAR t ON b.TARKEY = t.TARKEY\r\n                            WHERE b.SMAKEY mandant AND b.TBS_STATUS = 'A' AND b.TBSKEY <> '0'  \r\n                            GROUP BY b.TBSKEY, b.TBS_BEGDAT, b.TBS_ENDDAT, b.TBS_ErstellDatum, b.TBS_Bez, b.TBS_AuftrSumme, o.SOBKEY, o.SOGKEY, o.SKUKEY, o.SOB_NAME1, o.SOB_NAME2, g.SOG_BEZ, k.SKU_NAME1,\r\n                            b.TBS_KreditorNr, b.TBS_VORNAME, b.TBS_NAME, b.TBS_TEL, b.TBS_FAX, b.TBS_MOBILTEL, b.TBS_EMAIL, b.TBS_Rahmenvertrag, t.TAR_ANREDE";
     
                // Each invoice position is reduced by its RPZ_RBPRZ percentage, so 1000 with 5
                // gives 950. The same net value goes into 'gedruckte Rechnungen' when RKO_RECHNR
                // is not 0, and into 'ungebuchte Rechnungen' when it is 0. Only RKO_ART R, S and G
                // rows linked to a TBS key are read.
                String SQLRKOR = "SELECT r.TBSKEY, z.RPZKEY, (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) AS 'Rechnungsbetrag gesamt', z.SOBKEY,\r\n                            (CASE WHEN r.RKO_RECHNR <> 0 THEN (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) ELSE 0 END) AS 'gedruckte Rechnungen',\r\n                            (CASE WHEN r.RKO_RECHNR = 0 THEN (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) ELSE 0 END) AS 'ungebuchte Rechnungen'\r\n                            FROM PUB.RKO r\r\n                            LEFT OUTER JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY \r\n                            WHERE r.SMAKEY mandant AND r.TBSKEY <> '0' AND (r.RKO_ART = 'R' OR r.RKO_ART = 'S' OR r.RKO_ART = 'G')\r\n                            GROUP BY r.TBSKEY, z.RPZKEY, (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))), z.SOBKEY,\r\n                            (CASE WHEN r.RKO_RECHNR <> 0 THEN (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) ELSE 0 END) ,\r\n                            (CASE WHEN r.RKO_RECHNR = 0 THEN (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) ELSE 0 END) ";
     
                // Valued amount per date, ESJ key and object. Rows with BFA_BETR 0 count 0. For
                // BFA_WTPROTWMSH H or empty, hours from minutes are multiplied by the rate, scaled
                // by BFA_ZUSPRZ percent when it is set, so 120 minutes at rate 20 with 50 give 2 /
                // 100 × 50 × 20 = 20. Other rows with at most one minute use quantity times rate,
                // again scaled when set, and the rest use the hour rule.
                String SQLESJ = "SELECT b.BFA_DATUM, b.ESJKEY, b.SOBKEY, SUM(CASE WHEN BFA_BETR = 0 THEN 0 ELSE CASE WHEN b.BFA_WTPROTWMSH = 'H' OR b.BFA_WTPROTWMSH = '' THEN CASE WHEN b.BFA_ZUSPRZ = 0 THEN (b.BFA_MIN / 60) * b.BFA_BETR ELSE (((b.BFA_MIN / 60) / 100) * b.BFA_ZUSPRZ) * b.BFA_BETR END ELSE CASE WHEN b.BFA_MIN <= 1 THEN CASE WHEN b.BFA_ZUSPRZ = 0 THEN (b.BFA_MENGE * b.BFA_BETR) ELSE ((b.BFA_MENGE * b.BFA_BETR) * b.BFA_ZUSPRZ) / 100 END ELSE CASE WHEN b.BFA_ZUSPRZ = 0 THEN (b.BFA_MIN / 60) * b.BFA_BETR ELSE (((b.BFA_MIN / 60) / 100) * b.BFA_ZUSPRZ) * b.BFA_BETR END END END END) AS 'Bewertete Summe'\r\n                            " +
                                "FROM PUB.BFA b \r\n                            WHERE b.SMAKEY mandant    \r\n                            GROUP BY b.BFA_DATUM, b.ESJKEY, b.SOBKEY";
    
                // Maps each object to its TBS, for timesheet rows that carry no TBS key of their
                // own.
                String SQLSOB = "SELECT o.SOBKEY, o.TBSKEY\r\n                            FROM PUB.SOB o \r\n                            WHERE o.SMAKEY mandant\r\n                            GROUP BY o.SOBKEY, o.TBSKEY";
     
                // Only timesheet rows with ESJ_SLKANFAKT = 1 are read, so only they can add
                // planned sums or link valued sums to a TBS.
                String SQLESJ2 = "SELECT e.ESJKEY, e.SOBKEY, e.TBSKEY, e.ESJ_STDNWUEBNKZ, e.ESJ_Arbeitszeit, e.SPEKEY, e.AAKKEY, ESJ_DATUM\r\n                            FROM PUB.ESJ e \r\n                            WHERE e.SMAKEY mandant AND e.ESJ_SLKANFAKT = 1   \r\n                            GROUP BY e.ESJKEY, e.SOBKEY, e.TBSKEY, e.ESJ_STDNWUEBNKZ, e.ESJ_Arbeitszeit, e.SPEKEY, e.AAKKEY, ESJ_DATUM";

                // Active AAK rows on objects, each with a validity range from AAK_VONDATUM to
                // AAK_BISDATUM. Each timesheet row is matched against them below.
                String SQLAAK = "SELECT a.AAK_ID, a.AAKKEY, a.SOBKEY, a.SPEKEY, a.AAK_VONDATUM, a.AAK_BISDATUM\r\n                            FROM PUB.AAK a\r\n                            WHERE a.SMAKEY mandant AND a.SMAKEY_Einsatz mandant AND a.SNLKEY_Heimat = 0 AND a.SNLKEY_Einsatz = 0 AND a.SOBKEY > 0 AND a.AAKKEY <> 'PA' AND a.AAK_STATUS = 'A' AND a.TPKKEY = ''\r\n                            GROUP BY a.AAK_ID, a.AAKKEY, a.SOBKEY, a.SPEKEY, a.AAK_VONDATUM, a.AAK_BISDATUM";

                // Rates AAZ_KDEBETR above 0 with AZTKEY 1. They are looked up later by AAK_ID.
                String SQLAAZ = "SELECT z.AAK_ID, z.AAKKEY, z.AAK_VONDATUM, z.AAZ_KDEBETR\r\n                            FROM PUB.AAZ z\r\n                            WHERE z.SMAKEY mandant AND z.AZTKEY = 1 AND z.AAZ_KDEBETR > 0 AND z.SOBKEY > 0\r\n                            GROUP BY z.AAK_ID, z.AAKKEY, z.AAK_VONDATUM, z.AAZ_KDEBETR";

                SQLTBS = SQLTBS.Replace("mandant", Mandant[0]);
                SQLRKOR = SQLRKOR.Replace("mandant", Mandant[0]);
                SQLESJ = SQLESJ.Replace("mandant", Mandant[0]);
                SQLSOB = SQLSOB.Replace("mandant", Mandant[0]);
                SQLESJ2 = SQLESJ2.Replace("mandant", Mandant[0]);
                SQLAAK = SQLAAK.Replace("mandant", Mandant[0]);
                SQLAAZ = SQLAAZ.Replace("mandant", Mandant[0]);

                barLadeDaten.Caption = "Lade Bestellscheine...";
                Application.DoEvents();
                RallanoCon.Query = SQLTBS;
                // Five decimal columns are added up front. They stay DBNull on rows for which no
                // map below holds a value.
                dtTBS = RallanoCon.GetDataTable();        
                dtTBS.Columns.Add(new DataColumn("Rechnungsbetrag gesamt", typeof(decimal)));
                dtTBS.Columns.Add(new DataColumn("gedruckte Rechnungen", typeof(decimal)));
                dtTBS.Columns.Add(new DataColumn("ungebuchte Rechnungen", typeof(decimal)));
                dtTBS.Columns.Add(new DataColumn("Bewertete Summe", typeof(decimal)));
                dtTBS.Columns.Add(new DataColumn("geplante Summe", typeof(decimal)));

                barLadeDaten.Caption = "Lade Rechnungen...";
                Application.DoEvents();
                RallanoCon.Query = SQLRKOR;
                dtRKOR = RallanoCon.GetDataTable();
                barLadeDaten.Caption = "Konvertiere Rechnungen...";
                Application.DoEvents();
                // Sums the three invoice values per key of TBSKEY and SOBKEY joined by a
                // semicolon, such as 7;12, which is the same form the final loops use. The first
                // position adds the key and later ones add to it. A value that cannot be cast to
                // decimal throws inside the try, and the rest of that row is skipped.
                foreach (DataRow dr3 in dtRKOR.Rows)
                {
                    try
                    {                        
                        if (dtTBSSumRKOR.ContainsKey(dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()) == false)
                        {
                            dtTBSSumRKOR.Add(dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString(), (decimal)dr3["Rechnungsbetrag gesamt"]);
                        }
                        else
                        {
                            dtTBSSumRKOR[dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()] = (decimal)dtTBSSumRKOR[dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()] + (decimal)dr3["Rechnungsbetrag gesamt"];
                        }
                        if (dtTBSSumGedruckt.ContainsKey(dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()) == false)
                        {
                            dtTBSSumGedruckt.Add(dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString(), (decimal)dr3["gedruckte Rechnungen"]);
                        }
                        else
                        {
                            dtTBSSumGedruckt[dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()] = (decimal)dtTBSSumGedruckt[dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()] + (decimal)dr3["gedruckte Rechnungen"];
                        }
                        if (dtTBSSumUngebucht.ContainsKey(dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()) == false)
                        {
                            dtTBSSumUngebucht.Add(dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString(), (decimal)dr3["ungebuchte Rechnungen"]);
                        }
                        else
                        {
                            dtTBSSumUngebucht[dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()] = (decimal)dtTBSSumUngebucht[dr3["TBSKEY"].ToString() + ";" + dr3["SOBKEY"].ToString()] + (decimal)dr3["ungebuchte Rechnungen"];
                        }
                    }
                    catch (Exception) { }
                }

                barLadeDaten.Caption = "Lade Bewertung Faktur...";
                Application.DoEvents();
                RallanoCon.Query = SQLESJ;
                dtESJ = RallanoCon.GetDataTable();
                barLadeDaten.Caption = "Lade Objekte...";
                Application.DoEvents();
                RallanoCon.Query = SQLSOB;
                dtSOB = RallanoCon.GetDataTable();
                barLadeDaten.Caption = "Konvertiere Objekte...";
                Application.DoEvents();
                // Maps each object key to the TBS key of its first row. Later rows for the same
                // object are ignored.
                foreach (DataRow dr5 in dtSOB.Rows)
                {
                    try
                    {
                        if (dtTBSSum.ContainsKey(dr5["SOBKEY"].ToString()) == false)
                        {
                            dtTBSSum.Add(dr5["SOBKEY"].ToString(), dr5["TBSKEY"].ToString());
                        }
                    }
                    catch (Exception){}
                }

                barLadeDaten.Caption = "Lade Abrechnungsschlüssel...";
                Application.DoEvents();
                RallanoCon.Query = SQLAAK;
                dtAAK = RallanoCon.GetDataTable();
                RallanoCon.Query = SQLAAZ;
                dtAAZ = RallanoCon.GetDataTable();
                barLadeDaten.Caption = "Konvertiere Abrechnungsschlüssel...";
                Application.DoEvents();
                // Maps each AAK_ID to the first rate read for it.
                foreach (DataRow dr7 in dtAAZ.Rows)
                {
                    try
                    {
                        if (dtAAZAAK.ContainsKey(dr7["AAK_ID"].ToString()) == false)
                        {
                            dtAAZAAK.Add(dr7["AAK_ID"].ToString(), (decimal)dr7["AAZ_KDEBETR"]);
                        }
                    }
                    catch (Exception){ }
                }

                barLadeDaten.Caption = "Lade Stundennachweise...";
                Application.DoEvents();
                RallanoCon.Query = SQLESJ2;
                dtESJ2 = RallanoCon.GetDataTable();
                barLadeDaten.Caption = "Konvertiere Stundennachweise...";
                Application.DoEvents();

                // The progress text refreshes once per tenth of the rows. With 1000 rows,
                // Fortschritt1 reaches 1 at row 100 and 2 at row 200. Only a rise above the last
                // shown value updates the caption and calls DoEvents.
                int fRowCount = dtESJ2.Rows.Count;
                float fFortschritt = 1;
                int Fortschritt1;
                int FortschrittAngezeigt = 0;

                foreach (DataRow dr8 in dtESJ2.Rows)
                {
                    try
                    {
                        Fortschritt1 = (int)(fFortschritt / fRowCount * 10);
                        
                        if (Fortschritt1 > FortschrittAngezeigt)
                        {
                            barLadeDaten.Caption = "Stundennachweise werden konvertiert... " + fFortschritt + " Datensätze von " + fRowCount + " konvertiert";
                            Application.DoEvents();
                            FortschrittAngezeigt = Fortschritt1;
                        }
                        fFortschritt = fFortschritt + 1;

                        // Timesheet rows without a TBS key, meaning 0, empty or a single blank,
                        // are attributed through their object's TBS from dtTBSSum, and are dropped
                        // when the object is unknown. Rows with a key use it directly, and both
                        // paths then do the same work.
                        if (dr8["TBSKEY"].ToString() == "0" || dr8["TBSKEY"].ToString() == "" || dr8["TBSKEY"].ToString() == " ")
                        {
                            if (dtTBSSum.ContainsKey(dr8["SOBKEY"].ToString()) == true)
                            {
                                // Rows with ESJ_STDNWUEBNKZ 2 or 3 add no planned sum. Instead
                                // their ESJ key is linked to a TBS key in dtESJAAK, with the first
                                // link per ESJ key kept, so the valued sums can be attributed
                                // later.
                                if (dr8["ESJ_STDNWUEBNKZ"].ToString() == "2" || dr8["ESJ_STDNWUEBNKZ"].ToString() == "3")
                                {
                                    if (dtESJAAK.ContainsKey(dr8["ESJKEY"].ToString()) == false) { dtESJAAK.Add(dr8["ESJKEY"].ToString(), dtTBSSum[dr8["SOBKEY"].ToString()].ToString()); }
                                }
                                else
                                {
                                    // Looks for AAK rows that match the timesheet's AAKKEY, object
                                    // and person and whose validity covers the timesheet date,
                                    // where an open end counts as valid. Only the first match is
                                    // used, which the iFert counter enforces. Its rate times
                                    // minutes / 60 is added to the planned sum of the key, so 90
                                    // minutes at rate 20 add 1.5 × 20 = 30.
                                    DataRow[] dt9AAK = dtAAK.Select("AAKKEY = '" + dr8["AAKKEY"] + "'" + " AND " + "SOBKEY = " + dr8["SOBKEY"] + " AND " + "SPEKEY = " + dr8["SPEKEY"] + " AND " + "AAK_VONDATUM <= '" + dr8["ESJ_DATUM"] + "' AND " + "(AAK_BISDATUM  >= '" + dr8["ESJ_DATUM"] + "' OR AAK_BISDATUM IS NULL)");
                                    int iFert = 0;

                                    foreach (DataRow dr10 in dt9AAK)
                                    {
                                        if (iFert == 0)
                                        {
                                            int iArbeitszeit = int.Parse(dr8["ESJ_Arbeitszeit"].ToString());
                                            decimal iArbeitszeitDecimal = (decimal)iArbeitszeit / 60;

                                            if (dtTBSSoll.ContainsKey(dtTBSSum[dr8["SOBKEY"].ToString()] + ";" + dr8["SOBKEY"].ToString()) == false)
                                            {
                                                // An AAK_ID without a rate in dtAAZAAK yields null,
                                                // and casting it to decimal throws. The catch below
                                                // then drops the rest of this timesheet row.
                                                dtTBSSoll.Add(dtTBSSum[dr8["SOBKEY"].ToString()] + ";" + dr8["SOBKEY"].ToString(), iArbeitszeitDecimal * (decimal)dtAAZAAK[dr10["AAK_ID"].ToString()]);
                                            }
                                            else
                                            {
                                                dtTBSSoll[dtTBSSum[dr8["SOBKEY"].ToString()] + ";" + dr8["SOBKEY"].ToString()] = (decimal)dtTBSSoll[dtTBSSum[dr8["SOBKEY"].ToString()] + ";" + dr8["SOBKEY"].ToString()] + iArbeitszeitDecimal * (decimal)dtAAZAAK[dr10["AAK_ID"].ToString()];
                                            }
                                            iFert = iFert + 1;
                                        }
                                    }

                                    // When nothing matches for the person, the same search runs
                                    // again without the person condition, so an AAK row that
                                    // applies to the whole object can still supply the rate.
                                    if (iFert == 0)
                                    {
                                        DataRow[] dt11AAK = dtAAK.Select("AAKKEY = '" + dr8["AAKKEY"] + "'" + " AND " + "SOBKEY = " + dr8["SOBKEY"] + " AND " + "AAK_VONDATUM <= '" + dr8["ESJ_DATUM"] + "' AND " + "(AAK_BISDATUM  >= '" + dr8["ESJ_DATUM"] + "' OR AAK_BISDATUM IS NULL)");
                                        
                                        foreach (DataRow dr12 in dt11AAK)
                                        {
                                            if (iFert == 0)
                                            {
                                                int iArbeitszeit = int.Parse(dr8["ESJ_Arbeitszeit"].ToString());
                                                decimal iArbeitszeitDecimal = (decimal)iArbeitszeit / 60;

                                                if (dtTBSSoll.ContainsKey(dtTBSSum[dr8["SOBKEY"].ToString()] + ";" + dr8["SOBKEY"].ToString()) == false)
                                                {
                                                    dtTBSSoll.Add(dtTBSSum[dr8["SOBKEY"].ToString()] + ";" + dr8["SOBKEY"].ToString(), iArbeitszeitDecimal * (decimal)dtAAZAAK[dr12["AAK_ID"].ToString()]);
                                                }
                                                else
                                                {
                                                    dtTBSSoll[dtTBSSum[dr8["SOBKEY"].ToString()] + ";" + dr8["SOBKEY"].ToString()] = (decimal)dtTBSSoll[dtTBSSum[dr8["SOBKEY"].ToString()] + ";" + dr8["SOBKEY"].ToString()] + iArbeitszeitDecimal * (decimal)dtAAZAAK[dr12["AAK_ID"].ToString()];
                                                }
                                                iFert = iFert + 1;
                                            }
                                        }  
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Handled the same way as the branch above, but using the timesheet's
                            // own TBS key instead of the one found through its object.
                            if (dr8["ESJ_STDNWUEBNKZ"].ToString() == "2" || dr8["ESJ_STDNWUEBNKZ"].ToString() == "3")
                            {
                                if (dtESJAAK.ContainsKey(dr8["ESJKEY"].ToString()) == false) { dtESJAAK.Add(dr8["ESJKEY"].ToString(), dr8["TBSKEY"].ToString()); }
                            }
                            else
                            {
                                DataRow[] dt9AAK = dtAAK.Select("AAKKEY = '" + dr8["AAKKEY"] + "'" + " AND " + "SOBKEY = " + dr8["SOBKEY"] + " AND " + "SPEKEY = " + dr8["SPEKEY"] + " AND " + "AAK_VONDATUM <= '" + dr8["ESJ_DATUM"] + "' AND " + "(AAK_BISDATUM  >= '" + dr8["ESJ_DATUM"] + "' OR AAK_BISDATUM IS NULL)");
                                int iFert = 0;

                                foreach (DataRow dr10 in dt9AAK)
                                {
                                    if (iFert == 0)
                                    {
                                        int iArbeitszeit = int.Parse(dr8["ESJ_Arbeitszeit"].ToString());
                                        decimal iArbeitszeitDecimal = (decimal)iArbeitszeit / 60;

                                        if (dtTBSSoll.ContainsKey(dr8["TBSKEY"].ToString() + ";" + dr8["SOBKEY"].ToString()) == false)
                                        {
                                            dtTBSSoll.Add(dr8["TBSKEY"].ToString() + ";" + dr8["SOBKEY"].ToString(), iArbeitszeitDecimal * (decimal)dtAAZAAK[dr10["AAK_ID"].ToString()]);
                                        }
                                        else
                                        {
                                            dtTBSSoll[dr8["TBSKEY"].ToString() + ";" + dr8["SOBKEY"].ToString()] = (decimal)dtTBSSoll[dr8["TBSKEY"].ToString() + ";" + dr8["SOBKEY"].ToString()] + iArbeitszeitDecimal * (decimal)dtAAZAAK[dr10["AAK_ID"].ToString()];
                                        }
                                        iFert = iFert + 1;
                                    }
                                }

                                if (iFert == 0)
                                {
                                    DataRow[] dt11AAK = dtAAK.Select("AAKKEY = '" + dr8["AAKKEY"] + "'" + " AND " + "SOBKEY = " + dr8["SOBKEY"] + " AND " + "AAK_VONDATUM <= '" + dr8["ESJ_DATUM"] + "' AND " + "(AAK_BISDATUM  >= '" + dr8["ESJ_DATUM"] + "' OR AAK_BISDATUM IS NULL)");
                                    
                                    foreach (DataRow dr12 in dt11AAK)
                                    {
                                        if (iFert == 0)
                                        {
                                            int iArbeitszeit = int.Parse(dr8["ESJ_Arbeitszeit"].ToString());
                                            decimal iArbeitszeitDecimal = (decimal)iArbeitszeit / 60;

                                            if (dtTBSSoll.ContainsKey(dr8["TBSKEY"].ToString() + ";" + dr8["SOBKEY"].ToString()) == false)
                                            {
                                                dtTBSSoll.Add(dr8["TBSKEY"].ToString() + ";" + dr8["SOBKEY"].ToString(), iArbeitszeitDecimal * (decimal)dtAAZAAK[dr12["AAK_ID"].ToString()]);
                                            }
                                            else
                                            {
                                                dtTBSSoll[dr8["TBSKEY"].ToString() + ";" + dr8["SOBKEY"].ToString()] = (decimal)dtTBSSoll[dr8["TBSKEY"].ToString() + ";" + dr8["SOBKEY"].ToString()] + iArbeitszeitDecimal * (decimal)dtAAZAAK[dr12["AAK_ID"].ToString()];
                                            }
                                            iFert = iFert + 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }

                barLadeDaten.Caption = "Konvertiere Bewertung Faktur...";
                Application.DoEvents();
                
                // Adds each valued sum to the TBS that dtESJAAK links its ESJ key to, keyed with
                // the valued row's object. Valued rows whose ESJ key has no link are not counted.
                foreach (DataRow dr13 in dtESJ.Rows)
                {
                    try
                    {
                        if (dtESJAAK.ContainsKey(dr13["ESJKEY"].ToString()) == true)
                        {
                            if (dtTBSSumESJ.ContainsKey(dtESJAAK[dr13["ESJKEY"].ToString()].ToString() + ";" + dr13["SOBKEY"].ToString()) == false)
                            {
                                dtTBSSumESJ.Add(dtESJAAK[dr13["ESJKEY"].ToString()].ToString() + ";" + dr13["SOBKEY"].ToString(), (decimal)dr13["Bewertete Summe"]);
                            }
                            else
                            {
                                dtTBSSumESJ[dtESJAAK[dr13["ESJKEY"].ToString()].ToString() + ";" + dr13["SOBKEY"].ToString()] = (decimal)dtTBSSumESJ[dtESJAAK[dr13["ESJKEY"].ToString()].ToString() + ";" + dr13["SOBKEY"].ToString()] + (decimal)dr13["Bewertete Summe"];
                            }
                        }                        
                    }
                    catch (Exception) { }
                }

                barLadeDaten.Caption = "Verknüpfe Tabellen mit Bestellscheinen...";
                Application.DoEvents();

                // Adds two difference columns: Differenz Zeile for each row, and Differenz Gesamt
                // once per TBS.
                dtTBS.Columns.Add(new DataColumn("Differenz Zeile", typeof(decimal)));
                dtTBS.Columns.Add(new DataColumn("Differenz Gesamt", typeof(decimal)));

                // DifferenzZeile
                foreach (DataRow dr14 in dtTBS.Rows)
                {
                    // First pass over the TBS rows. For each TBS key, the remainder is the
                    // TBS_AuftrSumme of its first row minus the invoice sums of all its object
                    // rows, so the order sum is taken once, not once per row. With an order sum of
                    // 1000 and two objects invoiced 300 and 200, the remainder is 500.
                    if (dtTBSGedruckt.ContainsKey(dr14["TBSKEY"].ToString()) == false)
                    {
                        if (dtTBSSumRKOR.ContainsKey(dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()) == true)
                        {
                            dtTBSGedruckt.Add(dr14["TBSKEY"].ToString(), (decimal)dr14["TBS_AuftrSumme"] - (decimal)dtTBSSumRKOR[dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()]);
                        }
                        else
                        {
                            dtTBSGedruckt.Add(dr14["TBSKEY"].ToString(), (decimal)dr14["TBS_AuftrSumme"]);
                        }
                    }
                    else if (dtTBSSumRKOR.ContainsKey(dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()) == true)
                    {
                        dtTBSGedruckt[dr14["TBSKEY"].ToString()] = (decimal)dtTBSGedruckt[dr14["TBSKEY"].ToString()] - (decimal)dtTBSSumRKOR[dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()];
                    }                   
                }

                // DifferenzGesamt
                foreach (DataRow dr14 in dtTBS.Rows)
                {
                    // Differenz Zeile is the row's order sum minus that row's own invoice sum, or
                    // the whole order sum when the object has no invoices. The order sum repeats
                    // on every row of a TBS, so these per-row values cannot be added together.
                    if (dtTBSSumRKOR.ContainsKey(dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()) == true)
                    {
                        dr14["Rechnungsbetrag gesamt"] = dtTBSSumRKOR[dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()];
                        dr14["Differenz Zeile"] = (decimal)dr14["TBS_AuftrSumme"] - (decimal)dtTBSSumRKOR[dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()];
                    }
                    else
                    {
                        dr14["Differenz Zeile"] = (decimal)dr14["TBS_AuftrSumme"];
                    }

                    // Differenz Gesamt is written only on the first row of each TBS, tracked in
                    // dtTBSDifferenzGesamt, so summing the column in the pivot counts each
                    // remainder once. In the example above, the first row gets 500 and the second
                    // row stays empty.
                    if (dtTBSDifferenzGesamt.ContainsKey(dr14["TBSKEY"].ToString()) == false)
                    {
                        dr14["Differenz Gesamt"] = (decimal)dtTBSGedruckt[dr14["TBSKEY"].ToString()];
                        dtTBSDifferenzGesamt.Add(dr14["TBSKEY"].ToString(), dr14["TBSKEY"].ToString());
                    }

                    // The remaining sums are copied only when a map holds the key. Other cells
                    // keep DBNull.
                    if (dtTBSSumGedruckt.ContainsKey(dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()) == true)
                    {
                        dr14["gedruckte Rechnungen"] = dtTBSSumGedruckt[dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()];
                    }

                    if (dtTBSSumUngebucht.ContainsKey(dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()) == true)
                    {
                        dr14["ungebuchte Rechnungen"] = dtTBSSumUngebucht[dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()];
                    }

                    if (dtTBSSumESJ.ContainsKey(dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()) == true)
                    {                      
                        dr14["Bewertete Summe"] = dtTBSSumESJ[dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()];
                    }

                    if (dtTBSSoll.ContainsKey(dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()) == true)
                    {
                        dr14["geplante Summe"] = dtTBSSoll[dr14["TBSKEY"].ToString() + ";" + dr14["SOBKEY"].ToString()];
                    }
                }
                pivotGrid.DataSource = dtTBS;
            }
            else if (barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {
                // Adds planned hours next to the actual payroll rows. The stored query supplies
                // the actual rows. From the SPL rows, the KTK calendar rows, two TPA parameters
                // and the SLP minutes, the branch computes one Soll-Stunden row per person and
                // month and one Soll-Stunden Objekt row per object, SLKKEY and month. All of these
                // are appended to a copy of the actual rows, so the pivot sums them side by side.
                Hashtable htBerechnet = new Hashtable();
                Hashtable htSPL = new Hashtable();
                Hashtable htMonatstag = new Hashtable();
                Hashtable htSpalten = new Hashtable();
                Hashtable htSumme = new Hashtable();
                Hashtable htMonthYear = new Hashtable();
                Hashtable tsZeitbereich = new Hashtable();

                // Neue Tasks
                Hashtable htSOID = new Hashtable();

                DataTable dtSPL = new DataTable();
                DataTable dtKALE = new DataTable();
                DataTable dtTPA = new DataTable();
                DataTable dtSummenstunden = new DataTable();

                bool ElasticFriday = false;
                bool ShiftNormalWorkTime = false;

                String SQLWunschAusgabeDT = RallanoCon.Query;
                // The client key is cut out of the stored query: it is the text after WHERE
                // l.SMAKEY = up to the next AND, including any blanks. The stored query must
                // contain that exact phrase, and the key is then inserted after the equals sign in
                // the four queries below.
                String[] split3 = System.Text.RegularExpressions.Regex.Split(SQLWunschAusgabeDT, "WHERE l.SMAKEY =");
                String[] split4 = System.Text.RegularExpressions.Regex.Split(split3[1], "AND");
                String strMandant = split4[0];

                // The actual rows are read here, with the dates already inserted. The next
                // assignments overwrite RallanoCon.Query.
                DataTable dtTemp2 = RallanoCon.GetDataTable();

                String SQLSPL = "SELECT s.SPEKEY, s.spl_arbtnr1, s.spl_arbtnr2, s.spl_arbtnr3, s.spl_arbtnr4, s.spl_arbtnr5, s.spl_arbtnr6, s.spl_arbtnr7, s.spl_arbtF, s.SPL_PAZTGL, s.SPL_MNORMAZ\r\n                            FROM PUB.SPL s\r\n                            WHERE s.SMAKEY = mandant";
                String SQLKALE = "SELECT k.TBLKEY, k.KTKKEY, k.TTTKEY    \r\n                            FROM PUB.KTK k\r\n                            WHERE k.SMAKEY = mandant AND k.SOBKEY = 0 AND k.KTKKEY >= TO_DATE(vondatum) AND k.KTKKEY <= TO_DATE(bisdatum)";
                String SQLTPA = "SELECT t.TPA_FLOGICAL, t.TPAKEY   \r\n                            FROM PUB.TPA t\r\n                            WHERE (t.SMAKEY = 0 OR t.SMAKEY = mandant) AND (t.TPAKEY = 803 OR t.TPAKEY = 960)";
                String SQLSummenstunden = "SELECT s.SOBKEY, s.SLZ_Datum, s.SLP_SummeMinuten, s.SLKKEY, s.SLK_BEZ\r\n                            FROM PUB.SLP s\r\n                            WHERE s.SMAKEY = mandant AND s.SLZ_Datum >= TO_DATE(vondatum) AND s.SLZ_Datum <= TO_DATE(bisdatum)";

                SQLSPL = SQLSPL.Replace("mandant", strMandant);
                SQLTPA = SQLTPA.Replace("mandant", strMandant);
                SQLKALE = SQLKALE.Replace("mandant", strMandant);
                SQLKALE = SQLKALE.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
                SQLKALE = SQLKALE.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");
                SQLSummenstunden = SQLSummenstunden.Replace("mandant", strMandant);
                SQLSummenstunden = SQLSummenstunden.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
                SQLSummenstunden = SQLSummenstunden.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");

                barLadeDaten.Caption = "Lade Taegliche Arbeitszeit...";
                Application.DoEvents();

                RallanoCon.Query = SQLSPL;
                dtSPL = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Lade Kalender...";
                Application.DoEvents();

                RallanoCon.Query = SQLKALE;
                dtKALE = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Lade Parameter...";
                Application.DoEvents();

                RallanoCon.Query = SQLTPA;
                dtTPA = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Lade Objekt Sollstunden...";
                Application.DoEvents();

                RallanoCon.Query = SQLSummenstunden;
                dtSummenstunden = RallanoCon.GetDataTable();

                // dtNew keeps the columns of the actual rows and adds three decimal and two text
                // columns. The planned rows fill only a few columns, and the rest stay DBNull.
                DataTable dtNew = dtTemp2.Clone();
                dtNew.Columns.Add(new DataColumn("Soll-Stunden", typeof(decimal)));
                dtNew.Columns.Add(new DataColumn("Differenz Soll-Ist", typeof(decimal)));
                dtNew.Columns.Add(new DataColumn("Soll-Stunden Objekt", typeof(decimal)));

                // Neue Tasks
                dtNew.Columns.Add(new DataColumn("Leistung", typeof(string)));
                dtNew.Columns.Add(new DataColumn("Leistungsbezeichnung", typeof(string)));

                barLadeDaten.Caption = "Konvertiere Parameter...";
                Application.DoEvents();

                // The TPA row with key 803 sets ElasticFriday, and the row with key 960 sets
                // ShiftNormalWorkTime. A missing row leaves its flag false. TPA_FLOGICAL must hold
                // a boolean, because this cast is outside any try.
                foreach (DataRow dr34 in dtTPA.Rows)
                {
                    if (dr34["TPAKEY"].ToString() == "803")
                    {
                        ElasticFriday = (bool)dr34["TPA_FLOGICAL"];
                    }

                    if (dr34["TPAKEY"].ToString() == "960")
                    {
                        ShiftNormalWorkTime = (bool)dr34["TPA_FLOGICAL"];
                    }
                }

                barLadeDaten.Caption = "Konvertiere Taegliche Arbeitszeit...";
                Application.DoEvents();
    
                // For each person, htSPL stores eight flags as text separated by semicolons.
                // Position 0 is spl_arbtnr7, positions 1 to 6 are spl_arbtnr1 to spl_arbtnr6, and
                // position 7 is spl_arbtF. Below, positions 0 to 6 are indexed by DayOfWeek, where
                // Sunday is 0, so spl_arbtnr7 serves Sunday and spl_arbtnr1 serves Monday.
                foreach (DataRow dr17 in dtSPL.Rows)
                {
                    try
                    {
                        if (htSPL.ContainsKey(dr17["SPEKEY"].ToString()) == false)
                        {
                            htSPL.Add(dr17["SPEKEY"].ToString(), dr17["spl_arbtnr7"].ToString() + ";" + dr17["spl_arbtnr1"].ToString() + ";" + dr17["spl_arbtnr2"].ToString() + ";" +
                                dr17["spl_arbtnr3"].ToString() + ";" + dr17["spl_arbtnr4"].ToString() + ";" + dr17["spl_arbtnr5"].ToString() + ";" + dr17["spl_arbtnr6"].ToString() + ";" + dr17["spl_arbtF"].ToString());
                        }

                        // The minutes credited per counted day come from SPL_PAZTGL when
                        // ElasticFriday is set and from SPL_MNORMAZ otherwise. The value is later
                        // unboxed as decimal, so the column must be of decimal type.
                        if (htMonatstag.ContainsKey(dr17["SPEKEY"].ToString()) == false)
                        {
                            if (ElasticFriday == true)
                            {
                                htMonatstag.Add(dr17["SPEKEY"].ToString(), dr17["SPL_PAZTGL"]);
                            }
                            else
                            {
                                htMonatstag.Add(dr17["SPEKEY"].ToString(), dr17["SPL_MNORMAZ"]);
                            }
                        }
                    }
                    catch (Exception){}
                }

                barLadeDaten.Caption = "Konvertiere Kalender...";
                Application.DoEvents();

                // Calendar rows with TBLKEY 0 go into htSpalten, keyed by the date's ToString
                // text. All other rows go into htSumme under TBLKEY and the date text. A duplicate
                // key there throws, and the catch swallows it.
                foreach (DataRow dr18 in dtKALE.Rows)
                {
                    try
                    {
                        if (dr18["TBLKEY"].ToString() == "0")
                        {
                            if (htSpalten.ContainsKey(dr18["KTKKEY"].ToString()) == false)
                            {
                                htSpalten.Add(dr18["KTKKEY"].ToString(), dr18["TTTKEY"].ToString());
                            }
                        }
                        else
                        {
                            if (htSumme.ContainsKey(dr18["KTKKEY"].ToString()) == false)
                            {
                                htSumme.Add(dr18["TBLKEY"].ToString() + ";" + dr18["KTKKEY"].ToString(), dr18["TTTKEY"].ToString());
                            }
                        }
                    }
                    catch (Exception){}
                }

                tsZeitbereich.Clear();

                barLadeDaten.Caption = "Konvertiere Sollstunden...";
                Application.DoEvents();

                // Sums the SLP minutes per object, SLKKEY, SLK_BEZ, year and month. Two rows for
                // the same object and SLKKEY in one month, with 120 and 90 minutes, give 210. Rows
                // whose date or minutes cannot be converted are skipped by the catch.
                foreach (DataRow dr19 in dtSummenstunden.Rows)
                {
                    try
                    {
                        DateTime dtSummenstundenDatum = DateTime.Parse(dr19["SLZ_Datum"].ToString());
                        int iSummenstundenMinuten = Convert.ToInt32(dr19["SLP_SummeMinuten"]);

                        if (tsZeitbereich.ContainsKey(dr19["SOBKEY"].ToString() + ";" + dr19["SLKKEY"].ToString() + ";" + dr19["SLK_BEZ"].ToString() + ";" + dtSummenstundenDatum.Year + ";" + dtSummenstundenDatum.Month) == true)
                        {
                            tsZeitbereich[dr19["SOBKEY"].ToString() + ";" + dr19["SLKKEY"].ToString() + ";" + dr19["SLK_BEZ"].ToString() + ";" + dtSummenstundenDatum.Year + ";" + dtSummenstundenDatum.Month] = Convert.ToInt32(tsZeitbereich[dr19["SOBKEY"].ToString() + ";" + dr19["SLKKEY"].ToString() + ";" + dr19["SLK_BEZ"].ToString() + ";" + dtSummenstundenDatum.Year + ";" + dtSummenstundenDatum.Month]) + iSummenstundenMinuten;
                        }
                        else
                        {
                            tsZeitbereich.Add(dr19["SOBKEY"].ToString() + ";" + dr19["SLKKEY"].ToString() + ";" + dr19["SLK_BEZ"].ToString() + ";" + dtSummenstundenDatum.Year + ";" + dtSummenstundenDatum.Month, iSummenstundenMinuten);
                        }
                    }
                    catch (Exception)
                    {}
                }

                // The range is parsed from the chosen texts under the current culture, and it is
                // set again for each person below before the employment limits are applied.
                DateTime dtEinsatzbeginn = DateTime.Parse(sVonDatum);
                DateTime dtEinsatzende = DateTime.Parse(sBisDatum);
                DateTime dtDateiAbrufDatum = new DateTime();
                string strMonatstag = "";

                barLadeDaten.Caption = "Berechne Taegliche Arbeitszeit...";
                Application.DoEvents();

                // Copies each actual row into dtNew column by column. The stored query must
                // therefore return every column named here, plus TBLKEY, SPE_EINTRDAT and
                // SPE_AUSTRDAT, which the planning step reads.
                foreach (DataRow drZw in dtTemp2.Rows)
                {
                    DataRow workRowZw = dtNew.NewRow();
                    workRowZw["TOB_BEZ"] = drZw["TOB_BEZ"];
                    workRowZw["SPEKEY"] = drZw["SPEKEY"];
                    workRowZw["AAKKEY"] = drZw["AAKKEY"];
                    workRowZw["BLO_AbrechnungsGruppe"] = drZw["BLO_AbrechnungsGruppe"];
                    workRowZw["BLO_DATUM"] = drZw["BLO_DATUM"];
                    workRowZw["Ist-Stunden"] = drZw["Ist-Stunden"];
                    workRowZw["Ist-Betrag"] = drZw["Ist-Betrag"];
                    workRowZw["ALAKEY"] = drZw["ALAKEY"];
                    workRowZw["SKSKEY"] = drZw["SKSKEY"];
                    workRowZw["Satz"] = drZw["Satz"];
                    workRowZw["Tage / Menge"] = drZw["Tage / Menge"];
                    workRowZw["Prozent"] = drZw["Prozent"];
                    workRowZw["SPE_NAME1"] = drZw["SPE_NAME1"];
                    workRowZw["ALA_BEZ"] = drZw["ALA_BEZ"];
                    workRowZw["SOBKEY"] = drZw["SOBKEY"];
                    workRowZw["SOB_NAME1"] = drZw["SOB_NAME1"];
                    workRowZw["SKUKEY"] = drZw["SKUKEY"];
                    workRowZw["SKU_NAME1"] = drZw["SKU_NAME1"];
                    workRowZw["SNLKEY"] = drZw["SNLKEY"];
                    workRowZw["SNL_NAME"] = drZw["SNL_NAME"];
                    workRowZw["AAZ_NormalArbeitszeit"] = drZw["AAZ_NormalArbeitszeit"];
                    dtNew.Rows.Add(workRowZw);

                    // Neue Tasks
                    if (htSOID.ContainsKey(drZw["SOBKEY"].ToString()) == false)
                    {
                        htSOID.Add(drZw["SOBKEY"].ToString(), drZw["SOB_NAME1"].ToString());
                    }

                    DateTime bloDatum = (DateTime)drZw["BLO_DATUM"];

                    // Planned hours are computed once per person, on that person's first actual
                    // row, so each person gets one set of monthly rows however many actual rows
                    // exist. The person must be present in htSPL and htMonatstag, because these
                    // lookups are outside any try.
                    if (htBerechnet.ContainsKey(drZw["SPEKEY"].ToString()) == false)
                    {
                        htBerechnet.Add(drZw["SPEKEY"].ToString(), drZw["SPEKEY"].ToString());
                        string[] splTag = htSPL[drZw["SPEKEY"].ToString()].ToString().Split(';');
                        // htMonthYear is shared by all persons and cleared here, so its months
                        // hold only this person's values.
                        htMonthYear.Clear();
                        decimal iMinuten = (decimal)htMonatstag[drZw["SPEKEY"].ToString()];
                        DateTime dtArbeitsbeginn = (DateTime)drZw["SPE_EINTRDAT"];
                        dtEinsatzbeginn = DateTime.Parse(sVonDatum);
                        dtEinsatzende = DateTime.Parse(sBisDatum);

                        // Narrows the range to the employment period. An entry date after the Von
                        // date moves the start to it, and an exit date before the Bis date, when
                        // one exists, moves the end to it.
                        if (dtArbeitsbeginn > dtEinsatzbeginn)
                        {
                            dtEinsatzbeginn = dtArbeitsbeginn;
                        }

                        if (drZw["SPE_AUSTRDAT"].ToString() != String.Empty)
                        {
                            DateTime dtArbeitsende = (DateTime)drZw["SPE_AUSTRDAT"];

                            if (dtArbeitsende < dtEinsatzende)
                            {
                                dtEinsatzende = dtArbeitsende;
                            }
                        }

                        // Walks the range one day at a time, including the end day, and compares
                        // dates only.
                        for (dtDateiAbrufDatum = dtEinsatzbeginn; dtDateiAbrufDatum.Date <= dtEinsatzende.Date; dtDateiAbrufDatum = dtDateiAbrufDatum.AddDays(1))
                        {
                            // A day without a calendar entry is a normal day.
                            strMonatstag = "";
                            // A calendar entry for the person's TBLKEY is used only when
                            // ShiftNormalWorkTime is set; otherwise the general entry for the day
                            // applies. Keys are DateTime.ToString texts, so a day matches only
                            // when the stored calendar value has the same time of day as the loop
                            // date, which starts at midnight when taken from the parsed Von date.
                            if (htSumme.ContainsKey(drZw["TBLKEY"].ToString() + ";" + dtDateiAbrufDatum.ToString()) == true && ShiftNormalWorkTime != false)
                            {
                                strMonatstag = htSumme[drZw["TBLKEY"].ToString() + ";" + dtDateiAbrufDatum.ToString()].ToString();
                            }
                            else if (htSpalten.ContainsKey(dtDateiAbrufDatum.ToString()) == true)
                            {
                                strMonatstag = htSpalten[dtDateiAbrufDatum.ToString()].ToString();
                            }

                            // A day whose calendar entry is F counts only when the eighth flag,
                            // from spl_arbtF, is True. Every other day counts when its weekday
                            // flag is True.
                            if (strMonatstag != "F" || (strMonatstag == "F" && splTag[7].ToString() == "True"))
                            {
                                int iDayOfWeek = (int)dtDateiAbrufDatum.DayOfWeek;

                                if (splTag[iDayOfWeek].ToString() == "True")
                                {
                                    // A month's value starts at the daily minutes on its first
                                    // counted day. Later days add the daily minutes only when
                                    // ElasticFriday is set. With the flag set and 20 counted days
                                    // of 480, the month holds 9600. With the flag clear, the month
                                    // keeps the single value read from SPL_MNORMAZ.
                                    if (htMonthYear.ContainsKey(dtDateiAbrufDatum.Year.ToString() + ";" + dtDateiAbrufDatum.Month.ToString()) == true)
                                    {
                                        if (ElasticFriday != false)
                                        {
                                            htMonthYear[dtDateiAbrufDatum.Year.ToString() + ";" + dtDateiAbrufDatum.Month.ToString()] = (decimal)htMonthYear[dtDateiAbrufDatum.Year.ToString() + ";" + dtDateiAbrufDatum.Month.ToString()] + iMinuten;
                                        }
                                    }
                                    else
                                    {
                                        htMonthYear.Add(dtDateiAbrufDatum.Year.ToString() + ";" + dtDateiAbrufDatum.Month.ToString(), iMinuten);
                                    }
                                }
                            }
                        }

                        // Emits one row per counted month, dated on the first of the month, marked
                        // as normal working time and carrying the month's value in Soll-Stunden. A
                        // month without any counted day gets no row.
                        foreach (DictionaryEntry svL in htMonthYear)
                        {
                            string[] svLSplit = svL.Key.ToString().Split(';');
                            DataRow workRow = dtNew.NewRow();
                            workRow["SPEKEY"] = drZw["SPEKEY"];
                            workRow["SPE_NAME1"] = drZw["SPE_NAME1"];
                            workRow["BLO_DATUM"] = new DateTime(int.Parse(svLSplit[0]), int.Parse(svLSplit[1]), 1);
                            workRow["AAZ_NormalArbeitszeit"] = true;
                            workRow["Soll-Stunden"] = svL.Value;

                            dtNew.Rows.Add(workRow);
                        }
                    }
                }

                // Neue Tasks
                foreach (DictionaryEntry svL in tsZeitbereich)
                {
                    // Each summed key is split back into object, SLKKEY, SLK_BEZ, year and month,
                    // and only objects seen in the actual rows get a row. Minutes become whole
                    // hours by integer division, so 210 minutes give 3 and 59 minutes give 0.
                    string[] svLSplit = svL.Key.ToString().Split(';');

                    if (htSOID.ContainsKey(svLSplit[0].ToString()) == true)
                    {
                        DataRow workRow = dtNew.NewRow();
                        workRow["SOBKEY"] = svLSplit[0];
                        workRow["SOB_NAME1"] = htSOID[svLSplit[0]].ToString();
                        workRow["Leistung"] = svLSplit[1].ToString();
                        workRow["Leistungsbezeichnung"] = svLSplit[2].ToString();
                        workRow["BLO_DATUM"] = new DateTime(int.Parse(svLSplit[3]), int.Parse(svLSplit[4]), 1);
                        workRow["Soll-Stunden Objekt"] = Convert.ToInt32(svL.Value) / 60;
                     
                        dtNew.Rows.Add(workRow);
                    }
                }

                dtNew.AcceptChanges();
                pivotGrid.DataSource = dtNew;
            }
            else if (barListAnsicht.Caption.Equals("Lohn Faktur Auswertung einfach"))
            {
                // Follows the same sequence as the object-based branch but without the SOG, SSA
                // and TBL joins. AAKKEY and RPZ_AAKKEY are kept as grouping columns instead.
                CustomQuerys.DeleteDataSet();

                String[] Mandantniederlassung = RallanoCon.Query.Split(';');
                String SQLLohn = "SELECT l.SOBKEY, o.SOB_NAME1, o.SKUKEY, l.SKSKEY, l.SPEKEY, l.BLO_DATUM, l.AAKKEY, " +
                                        "SUM(CASE WHEN l.AAZ_NormalArbeitszeit = 1 THEN (l.BLO_MIN / 60) ELSE 0 END) AS 'Lohn Stunden', " +	
                                        "SUM(l.BLO_BETR * (CASE WHEN l.BLO_ZUSPRZ > 0 THEN l.BLO_ZUSPRZ / 100 ELSE 1 END) * (CASE WHEN l.BLO_MIN = 0 THEN l.BLO_MENGE ELSE l.BLO_MIN / 60 END)) AS 'Lohn Betrag' " +
                                        "FROM PUB.BLO l " +
                                        "LEFT OUTER JOIN PUB.SOB o ON l.SMAKEY = o.SMAKEY AND l.SOBKEY = o.SOBKEY " +
                                        "WHERE l.SMAKEY mandant AND l.SNLKEY niederlassung " +
                                        " AND l.BLO_DATUM >= TO_DATE(vondatum) AND l.BLO_DATUM <= TO_DATE(bisdatum) " + 
                                        " AND l.SOBKEY > 0 " +
                                        "GROUP BY l.SOBKEY, o.SOB_NAME1, o.SKUKEY, l.SKSKEY, l.SPEKEY, l.BLO_DATUM, l.AAKKEY";

                SQLLohn = SQLLohn.Replace("mandant", Mandantniederlassung[0]);
                SQLLohn = SQLLohn.Replace("niederlassung", Mandantniederlassung[1]);
                SQLLohn = SQLLohn.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
                SQLLohn = SQLLohn.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("O-BLO", SQLLohn);

                String SQLFaktur = "SELECT r.SOBKEY, o.SOB_NAME1, o.SKUKEY, z.SKSKEY, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, z.RPZ_AAKKEY, " + 
                                    "SUM(CASE WHEN z.RPZ_AAKKEY <> '' AND z.AAZ_NormalArbeitszeit = 1 AND z.TMEKEY = '1' THEN (z.RPZ_MENGE) ELSE 0 END) AS 'Faktur Stunden', " +
                                    "SUM(z.RPZ_SUMME) AS 'Faktur Betrag' " +
                                    "FROM PUB.RKO r " +
                                    "LEFT OUTER JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY " +
                                    "LEFT OUTER JOIN PUB.SOB o ON r.SMAKEY = o.SMAKEY AND r.SOBKEY = o.SOBKEY " +
                                    "WHERE r.SMAKEY mandant AND r.SNLKEY niederlassung " +
                                    " AND r.RKO_BUCHDAT >= TO_DATE(vondatum) AND r.RKO_BUCHDAT <= TO_DATE(bisdatum) " + 
                                    " AND r.SOBKEY > 0 " +
                                    "GROUP BY r.SOBKEY, o.SOB_NAME1, o.SKUKEY, z.SKSKEY, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, z.RPZ_AAKKEY";

                SQLFaktur = SQLFaktur.Replace("mandant", Mandantniederlassung[0]);
                SQLFaktur = SQLFaktur.Replace("niederlassung", Mandantniederlassung[1]);
                SQLFaktur = SQLFaktur.Replace("vondatum", "'" + sVonDatum + "','DD.MM.YYYY'");
                SQLFaktur = SQLFaktur.Replace("bisdatum", "'" + sBisDatum + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("O-RKO", SQLFaktur);

                pivotGrid.DataSource = CustomQuerys.GetDataTable();
            }
            else if (barListAnsicht.Caption.Equals("Abwesenheiten pro Objekt"))
            {
                DataTable dtAbsenzen = new DataTable();
                Hashtable htPersonal = new Hashtable();
                Hashtable htMitarbeiter = new Hashtable();
                DataTable dtPersonal = new DataTable();
                DataTable dtObjekt = new DataTable();

                // The absence rows come from the stored query first, before RallanoCon.Query is
                // replaced with the DPO and SOB queries.
                dtAbsenzen = RallanoCon.GetDataTable();
                
                // The client key is cut from the stored query after WHERE e.SMAKEY = up to the
                // next AND, so the stored query must contain that exact phrase.
                string[] split3 = System.Text.RegularExpressions.Regex.Split(RallanoCon.Query, "WHERE e.SMAKEY =");
                String[] split4 = System.Text.RegularExpressions.Regex.Split(split3[1], "AND");
                String strMandant = split4[0];

                string strSOB;
                string[] strSplit;
                
                String SQLPersonalObjekt = "SELECT d.SMAKEY, d.SMAKEY_Heimat, d.SOBKEY, d.SPEKEY, d.DPO_STATUS\r\n                            FROM PUB.DPO d\r\n                            WHERE d.SMAKEY = mandant AND d.SMAKEY_Heimat = mandant AND d.DPO_STATUS = 'A'";
                String SQLObjekt = "SELECT o.SMAKEY, o.SOBKEY, o.SOB_NAME1, o.SOB_NAME2\r\n                            FROM PUB.SOB o\r\n                            WHERE o.SMAKEY = mandant";

                SQLPersonalObjekt = SQLPersonalObjekt.Replace("mandant", strMandant);
                SQLObjekt = SQLObjekt.Replace("mandant", strMandant);

                barLadeDaten.Caption = "Lade Personal/Objekt Zuordnung...";
                Application.DoEvents();

                RallanoCon.Query = SQLPersonalObjekt;
                dtPersonal = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Lade Objektdaten...";
                Application.DoEvents();

                RallanoCon.Query = SQLObjekt;
                dtObjekt = RallanoCon.GetDataTable();

                // dt2Absenzen has the columns of the absence result but no rows. Every column
                // assigned below must exist in the stored query's result.
                DataTable dt2Absenzen = dtAbsenzen.Clone();
                htPersonal.Clear();

                barLadeDaten.Caption = "Konvertiere Personal/Objekt Zuordnung...";
                Application.DoEvents();

                // htPersonal maps each person to a semicolon-separated list of object keys in DPO
                // row order. For example, a person assigned to objects 12 and 40 maps to 12;40.
                foreach (DataRow drPersonal in dtPersonal.Rows)
                {
                    try
                    {
                        if (htPersonal.ContainsKey(drPersonal["SPEKEY"].ToString()) == true)
                        {
                            strSOB = htPersonal[drPersonal["SPEKEY"].ToString()].ToString();
                            strSOB = strSOB + ";" + drPersonal["SOBKEY"].ToString();
                            htPersonal[drPersonal["SPEKEY"].ToString()] = strSOB;

                        }
                        else
                        {
                            strSOB = drPersonal["SOBKEY"].ToString();
                            htPersonal.Add(drPersonal["SPEKEY"].ToString(), strSOB);
                        }
                    }
                    catch (Exception){ }
                }

                // htMitarbeiter maps each object key to its two name lines joined by a semicolon.
                // The first row for each object wins.
                foreach (DataRow drObjekt in dtObjekt.Rows)
                {
                    try
                    {
                        if (htMitarbeiter.ContainsKey(drObjekt["SOBKEY"].ToString()) == false)
                        {
                            htMitarbeiter.Add(drObjekt["SOBKEY"].ToString(), drObjekt["SOB_NAME1"].ToString() + ";" + drObjekt["SOB_NAME2"].ToString());
                        }
                    }
                    catch (Exception){ }
                }

                barLadeDaten.Caption = "Berechne Abwesenheiten pro Objekt...";
                Application.DoEvents();

                foreach (DataRow drAbsenzen in dtAbsenzen.Rows)
                {
                    // There are three cases. An assigned person with an object above 0 keeps the
                    // row as it is. An assigned person without a positive object gets one copy per
                    // assigned object. A person without any assignment keeps the row unchanged.
                    // The object is converted to an integer only when the person is assigned,
                    // because && stops at the first false operand.
                    if (htPersonal.ContainsKey(drAbsenzen["SPEKEY"].ToString()) == true && Convert.ToInt32(drAbsenzen["SOBKEY"].ToString()) > 0)
                    {
                        DataRow workRowObjekte = dt2Absenzen.NewRow();
                        workRowObjekte["SPEKEY"] = drAbsenzen["SPEKEY"];
                        workRowObjekte["SOBKEY"] = drAbsenzen["SOBKEY"];
                        workRowObjekte["SKUKEY"] = drAbsenzen["SKUKEY"];
                        workRowObjekte["ESJ_DATUM"] = drAbsenzen["ESJ_DATUM"];
                        workRowObjekte["SLKKEY"] = drAbsenzen["SLKKEY"];
                        workRowObjekte["AAKKEY"] = drAbsenzen["AAKKEY"];
                        workRowObjekte["SMAKEY_Heimat"] = drAbsenzen["SMAKEY_Heimat"];
                        workRowObjekte["SNLKEY_Heimat"] = drAbsenzen["SNLKEY_Heimat"];
                        workRowObjekte["SNLKEY_Einsatz"] = drAbsenzen["SNLKEY_Einsatz"];
                        workRowObjekte["ESJ_STDNWNR"] = drAbsenzen["ESJ_STDNWNR"];
                        workRowObjekte["SPE_NAME1"] = drAbsenzen["SPE_NAME1"];
                        workRowObjekte["SOB_NAME1"] = drAbsenzen["SOB_NAME1"];
                        workRowObjekte["SOB_NAME2"] = drAbsenzen["SOB_NAME2"];
                        workRowObjekte["SKU_NAME1"] = drAbsenzen["SKU_NAME1"];
                        workRowObjekte["SLK_BEZ"] = drAbsenzen["SLK_BEZ"];
                        workRowObjekte["ESJ_Arbeitszeit"] = drAbsenzen["ESJ_Arbeitszeit"];
                        workRowObjekte["TPKKEY"] = drAbsenzen["TPKKEY"];
                        workRowObjekte["TPK_BEZ"] = drAbsenzen["TPK_BEZ"];
                        workRowObjekte["Stunden"] = drAbsenzen["Stunden"];
                        workRowObjekte["Anzahl"] = drAbsenzen["Anzahl"];
                        workRowObjekte["Dispo-Kennz."] = drAbsenzen["Dispo-Kennz."];
                        workRowObjekte["Bewertet"] = drAbsenzen["Bewertet"];
                        workRowObjekte["Uhrzeit"] = drAbsenzen["Uhrzeit"];
                            
                        dt2Absenzen.Rows.Add(workRowObjekte);
                    }
                    else if (htPersonal.ContainsKey(drAbsenzen["SPEKEY"].ToString()) == true)
                    {
                        string strObjekt = htPersonal[drAbsenzen["SPEKEY"].ToString()].ToString();
                        strSplit = strObjekt.Split(';');

                        foreach (string swSplit in strSplit)
                        {
                            DataRow workRowObjekte = dt2Absenzen.NewRow();
                            workRowObjekte["SPEKEY"] = drAbsenzen["SPEKEY"];
                            workRowObjekte["SOBKEY"] = swSplit;
                            workRowObjekte["SKUKEY"] = drAbsenzen["SKUKEY"];
                            workRowObjekte["ESJ_DATUM"] = drAbsenzen["ESJ_DATUM"];
                            workRowObjekte["SLKKEY"] = drAbsenzen["SLKKEY"];
                            workRowObjekte["AAKKEY"] = drAbsenzen["AAKKEY"];
                            workRowObjekte["SMAKEY_Heimat"] = drAbsenzen["SMAKEY_Heimat"];
                            workRowObjekte["SNLKEY_Heimat"] = drAbsenzen["SNLKEY_Heimat"];
                            workRowObjekte["SNLKEY_Einsatz"] = drAbsenzen["SNLKEY_Einsatz"];
                            workRowObjekte["ESJ_STDNWNR"] = drAbsenzen["ESJ_STDNWNR"];
                            workRowObjekte["SPE_NAME1"] = drAbsenzen["SPE_NAME1"];

                            // The names come from the object map. An object absent from the map
                            // keeps the names of the absence row.
                            if (htMitarbeiter.ContainsKey(swSplit.ToString()) == true)
                            {
                                workRowObjekte["SOB_NAME1"] = htMitarbeiter[swSplit.ToString()].ToString().Split(';')[0].ToString();
                                workRowObjekte["SOB_NAME2"] = htMitarbeiter[swSplit.ToString()].ToString().Split(';')[1].ToString();
                            }
                            else
                            {
                                workRowObjekte["SOB_NAME1"] = drAbsenzen["SOB_NAME1"];
                                workRowObjekte["SOB_NAME2"] = drAbsenzen["SOB_NAME2"];
                            }

                            workRowObjekte["SKU_NAME1"] = drAbsenzen["SKU_NAME1"];
                            workRowObjekte["SLK_BEZ"] = drAbsenzen["SLK_BEZ"];
                            workRowObjekte["ESJ_Arbeitszeit"] = drAbsenzen["ESJ_Arbeitszeit"];
                            workRowObjekte["TPKKEY"] = drAbsenzen["TPKKEY"];
                            workRowObjekte["TPK_BEZ"] = drAbsenzen["TPK_BEZ"];
                            workRowObjekte["Stunden"] = drAbsenzen["Stunden"];
                            workRowObjekte["Anzahl"] = drAbsenzen["Anzahl"];
                            workRowObjekte["Dispo-Kennz."] = drAbsenzen["Dispo-Kennz."];
                            workRowObjekte["Bewertet"] = drAbsenzen["Bewertet"];
                            workRowObjekte["Uhrzeit"] = drAbsenzen["Uhrzeit"];
                                
                            dt2Absenzen.Rows.Add(workRowObjekte);
                        }
                    }
                    else
                    {
                        DataRow workRowObjekte = dt2Absenzen.NewRow();
                        workRowObjekte["SPEKEY"] = drAbsenzen["SPEKEY"];
                        workRowObjekte["SOBKEY"] = drAbsenzen["SOBKEY"];
                        workRowObjekte["SKUKEY"] = drAbsenzen["SKUKEY"];
                        workRowObjekte["ESJ_DATUM"] = drAbsenzen["ESJ_DATUM"];
                        workRowObjekte["SLKKEY"] = drAbsenzen["SLKKEY"];
                        workRowObjekte["AAKKEY"] = drAbsenzen["AAKKEY"];
                        workRowObjekte["SMAKEY_Heimat"] = drAbsenzen["SMAKEY_Heimat"];
                        workRowObjekte["SNLKEY_Heimat"] = drAbsenzen["SNLKEY_Heimat"];
                        workRowObjekte["SNLKEY_Einsatz"] = drAbsenzen["SNLKEY_Einsatz"];
                        workRowObjekte["ESJ_STDNWNR"] = drAbsenzen["ESJ_STDNWNR"];
                        workRowObjekte["SPE_NAME1"] = drAbsenzen["SPE_NAME1"];
                        workRowObjekte["SOB_NAME1"] = drAbsenzen["SOB_NAME1"];
                        workRowObjekte["SOB_NAME2"] = drAbsenzen["SOB_NAME2"];
                        workRowObjekte["SKU_NAME1"] = drAbsenzen["SKU_NAME1"];
                        workRowObjekte["SLK_BEZ"] = drAbsenzen["SLK_BEZ"];
                        workRowObjekte["ESJ_Arbeitszeit"] = drAbsenzen["ESJ_Arbeitszeit"];
                        workRowObjekte["TPKKEY"] = drAbsenzen["TPKKEY"];
                        workRowObjekte["TPK_BEZ"] = drAbsenzen["TPK_BEZ"];
                        workRowObjekte["Stunden"] = drAbsenzen["Stunden"];
                        workRowObjekte["Anzahl"] = drAbsenzen["Anzahl"];
                        workRowObjekte["Dispo-Kennz."] = drAbsenzen["Dispo-Kennz."];
                        workRowObjekte["Bewertet"] = drAbsenzen["Bewertet"];
                        workRowObjekte["Uhrzeit"] = drAbsenzen["Uhrzeit"];
                            
                        dt2Absenzen.Rows.Add(workRowObjekte);
                    }
                }
                dt2Absenzen.AcceptChanges();
                pivotGrid.DataSource = dt2Absenzen;
            }
            else
            {
                // Every other view binds the stored query's result directly.
                pivotGrid.DataSource = RallanoCon.GetDataTable();
            }

            barLadeDaten.Caption = "Gruppiere Ergebnisse...";
            Application.DoEvents();

            // Creates one pivot field per field row, in PosIndex order. Positionierung picks the
            // area, with unknown values going to the filter area, and Gruppierung picks grouping,
            // format and summary type. Fields with a Custom summary type are computed in
            // pivotGrid_CustomSummary, and fields with a Custom group interval raise
            // pivotGrid_CustomGroupInterval.
            foreach (DataRow drFeld in dr2)
            {
                PivotGridField Feld = new PivotGridField();

                switch (drFeld["Positionierung"].ToString())
                {
                    case "Row":
                        Feld.Area = PivotArea.RowArea;
                        break;
                    case "Column":
                        Feld.Area = PivotArea.ColumnArea;
                        break;
                    case "Data":
                        Feld.Area = PivotArea.DataArea;
                        break;
                    case "Filter":
                        Feld.Area = PivotArea.FilterArea;
                        break;
                    default:
                        Feld.Area = PivotArea.FilterArea;
                        break;
                }
            
                switch (drFeld["Gruppierung"].ToString())
                {
                    case "Alphabetical":
                        Feld.GroupInterval = PivotGroupInterval.Alphabetical;
                        break;
                    case "Numeric":
                        Feld.GroupInterval = PivotGroupInterval.Numeric;
                        break;
                    case "DateDayOfWeek":
                        Feld.GroupInterval = PivotGroupInterval.DateDayOfWeek;
                        break;
                    case "DateMonth":
                        Feld.GroupInterval = PivotGroupInterval.DateMonth;
                        break;
                    case "DateQuarter":
                        Feld.GroupInterval = PivotGroupInterval.DateQuarter;
                        break;
                    case "DateYear":
                        Feld.GroupInterval = PivotGroupInterval.DateYear;
                        break;
                    case "Decimal":
                        Feld.GroupInterval = PivotGroupInterval.Custom;
                        // The format shows thousands separators and two decimals for both positive
                        // and negative values. EmptyCellText leaves cells without data blank.
                        Feld.CellFormat.FormatString = "#,##0.00;-#,##0.00";
                        Feld.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        Feld.EmptyCellText = "";
                        break;
                    case "Percentage":
                        Feld.GroupInterval = PivotGroupInterval.Custom;
                        // The value comes from the custom summary handler. The p format multiplies
                        // by 100, so a ratio of 0.8 shows as 80 with the culture's percent sign.
                        Feld.CellFormat.FormatString = "p";
                        Feld.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        Feld.SummaryType = PivotSummaryType.Custom;
                        break;
                    case "Count":
                        Feld.GroupInterval = PivotGroupInterval.Custom;
                        // Count fields show how many records fall into the cell instead of a sum.
                        Feld.SummaryType = PivotSummaryType.Count;
                        break;
                    case "Date":
                        Feld.GroupInterval = PivotGroupInterval.Custom;
                        Feld.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        Feld.ValueFormat.FormatString = "d";
                        break;
                    case "Time":
                        Feld.GroupInterval = PivotGroupInterval.Custom;
                        Feld.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        Feld.EmptyCellText = "";
                        break;
                    case "CustomSummary":
                        Feld.GroupInterval = PivotGroupInterval.Custom;
                        Feld.CellFormat.FormatString = "#,##0.00;-#,##0.00";
                        Feld.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        Feld.SummaryType = PivotSummaryType.Custom;
                        Feld.EmptyCellText = "";
                        break;
                    case "CustomGroup":
                        Feld.GroupInterval = PivotGroupInterval.Custom;
                        Feld.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        Feld.EmptyCellText = "";
                        break;
                    default:
                        break;
                }

                // AreaIndex comes from the stored PosIndex, and Name reuses the caption.
                Feld.AreaIndex = Convert.ToInt32(drFeld["PosIndex"]);
                Feld.Caption = drFeld["Caption"].ToString();
                Feld.FieldName = drFeld["Feldname"].ToString();
                Feld.Name = drFeld["Caption"].ToString();

                // The Tageszeit field is sorted in descending order. pivotGrid_CustomGroupInterval
                // turns its hour values into named parts of the day.
                if (drFeld["Caption"].ToString() == "Tageszeit")
                {
                    Feld.SortOrder = PivotSortOrder.Descending;
                }
                
                pivotGrid.Fields.Add(Feld);
            }
            
            DateTime tstop = DateTime.Now;
            string TargetPath;

            // The elapsed time since tstart is formatted by turning its ticks into a DateTime, so
            // 2.5 seconds show as 00:00:02.50. The record count comes from CustomQuerys for the
            // two Lohn Faktur views with the longer names and from RallanoCon for all other views.
            if (barListAnsicht.Caption.Equals("Lohn Faktur Auswertung (Objektbezogen)") || barListAnsicht.Caption.Equals("Lohn Faktur Auswertung (Kundenbezogen)"))
            {
                barStatistics.Caption = CustomQuerys.Count.ToString() + " Datensätze in " + String.Format("{0:HH:mm:ss.ff}", new DateTime((tstop - tstart).Ticks));
            }
            else
            {
                barStatistics.Caption = RallanoCon.Count.ToString() + " Datensätze in " + String.Format("{0:HH:mm:ss.ff}", new DateTime((tstop - tstart).Ticks));
            }
            
            // These views do not use the date range, so no period is shown for them.
            if (barListAnsicht.Caption.Equals("Bestellscheine") || barListAnsicht.Caption.Equals("Personalstamm") || barListAnsicht.Caption.Equals("Kunde/Objekt-Zuordnung (Übersicht)"))
            {
                barZeitraum.Caption = "";  
            }
            else
            {
                barZeitraum.Caption = "Zeitraum: " + sVonDatum + " - " + sBisDatum;
            }

            // The layout file is named after the view caption inside Dateipfad. barButtonSave
            // writes to the same path.
            TargetPath = QuateFen.Properties.Settings.Default.Dateipfad + @"\" + barListAnsicht.Caption + ".xml";
            barLadeDaten.Caption = "";
            barButtonSave.Enabled = true;
            barButtonLoad.Enabled = true;

            if (File.Exists(TargetPath))  // Benutzerdefiniertes Layout vorhanden -> laden
            {
                OptionsLayoutPivotGrid olp = new OptionsLayoutPivotGrid();

                // Fields created above that are not in the file are kept, and fields stored only
                // in the file are added. A layout saved before the field list changed therefore
                // still loads.
                olp.Columns.RemoveOldColumns = false;
                olp.Columns.AddNewColumns = true;

                pivotGrid.RestoreLayoutFromXml(TargetPath, olp);
                barLadeDaten.Caption = "Benutzerdefiniertes Layout geladen: " + TargetPath;
            }
        }

        private void Mainform_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Prints the grid on A4 landscape without filter fields, filter headers or data headers,
        /// through the print preview.
        /// </summary>
        private void barButtonPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            pivotGrid.OptionsPrint.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            pivotGrid.OptionsPrint.PageSettings.Landscape = true;
            pivotGrid.OptionsPrint.PrintUnusedFilterFields = false;
            pivotGrid.OptionsPrint.PrintFilterHeaders = DevExpress.Utils.DefaultBoolean.False;
            pivotGrid.OptionsPrint.PrintDataHeaders = DevExpress.Utils.DefaultBoolean.False;
            pivotGrid.ShowPrintPreview();
        }

        private void backgroundWorker1_DoWork(System.Object sender, DoWorkEventArgs e)
        {
            // This method will run on a thread other than the UI thread.
            // Be sure not to manipulate any Windows Forms controls created
            // on the UI thread from this method.
            GetData();
        }

        private void backgroundWorker1_ProgressChanged(System.Object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker1_RunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            //Start the asynchronous operation.
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Groups the hour values of the Tageszeit field. Up to 11 is Vormittag, 12 to 17 is
        /// Nachmittag, and 18 or later is Abend, so 11 and 12 fall on different sides. The value
        /// must be integer text, and other fields keep their default grouping.
        /// </summary>
        private void pivotGrid_CustomGroupInterval(object sender, PivotCustomGroupIntervalEventArgs e)
        {
            if (e.Field.Caption == "Tageszeit")
            {
                int Zeit = int.Parse(e.Value.ToString());

                if (Zeit <= 11)
                {
                    e.GroupValue = "Vormittag";
                }
                else if (Zeit > 11 && Zeit < 18)
                {
                    e.GroupValue = "Nachmittag";
                }
                else if (Zeit >= 18)
                {
                    e.GroupValue = "Abend";
                }
            }
        }

        /// <summary>
        /// Computes Custom summary cells from the records under each cell, read through a
        /// drill-down source rather than from the aggregated values. Each branch sums the raw
        /// columns first and divides or subtracts last, so ratios are weighted by amount instead of
        /// averaged row by row.
        /// </summary>
        private void pivotGrid_CustomSummary(object sender, PivotGridCustomSummaryEventArgs e)
        {
            if (e.FieldName == "Lohn %" || e.FieldName == "Differenz %")
            {
                // create a Drill-Down data source for this cell
                PivotDrillDownDataSource ds = e.CreateDrillDownDataSource();

                decimal LohnGesamt = 0;
                decimal FakturGesamt = 0;
                decimal DifferenzBetrag = 0;

                // enumerate the Drill-Down records
                foreach (PivotDrillDownDataRow row in ds)
                {
                    decimal lth = Convert.ToDecimal(row["Lohn Betrag"]);
                    decimal fkt = Convert.ToDecimal(row["Faktur Betrag"]);
                    decimal dzb = Convert.ToDecimal(row["Differenz Betrag"]);
                    
                    LohnGesamt = LohnGesamt + lth;
                    FakturGesamt = FakturGesamt + fkt;
                    DifferenzBetrag = DifferenzBetrag + dzb;
                }
                // Lohn % is the wage amount divided by the invoice amount, so 800 and 1000 give
                // 0.8. Differenz % divides the summed Differenz Betrag in the same way. A zero
                // invoice sum gives 0 instead of a division error.
                if (e.FieldName == "Lohn %")
                {
                    e.CustomValue = (FakturGesamt == 0 ? 0 : LohnGesamt / FakturGesamt);
                }
                if (e.FieldName == "Differenz %")
                {
                    e.CustomValue = (FakturGesamt == 0 ? 0 : DifferenzBetrag / FakturGesamt);
                }
            }
            else if (e.FieldName == "Lohn Ø-Satz" || e.FieldName == "Faktur Ø-Satz")
            {
                // create a Drill-Down data source for this cell
                PivotDrillDownDataSource ds = e.CreateDrillDownDataSource();

                decimal LohnBetrag = 0;
                decimal FakturBetrag = 0;
                decimal LohnMinuten = 0;
                decimal FakturMinuten = 0;

                // enumerate the Drill-Down records
                foreach (PivotDrillDownDataRow row in ds)
                {
                    decimal lb = Convert.ToDecimal(row["Lohn Betrag"]);
                    decimal fb = Convert.ToDecimal(row["Faktur Betrag"]);
                    decimal lm = Convert.ToDecimal(row["Lohn Stunden"]);
                    decimal fm = Convert.ToDecimal(row["Faktur Stunden"]);

                    LohnBetrag = LohnBetrag + lb;
                    FakturBetrag = FakturBetrag + fb;
                    LohnMinuten = LohnMinuten + lm;
                    FakturMinuten = FakturMinuten + fm;
                }
                // Average rates are amount per hour, so 3000 over 150 hours gives 20. A zero
                // amount or zero hours gives 0.
                if (e.FieldName == "Lohn Ø-Satz")
                {
                    e.CustomValue = (LohnBetrag == 0 || LohnMinuten == 0 ? 0 : LohnBetrag / LohnMinuten);
                }
                if (e.FieldName == "Faktur Ø-Satz")
                {
                    e.CustomValue = (FakturBetrag == 0 || FakturMinuten == 0 ? 0 : FakturBetrag / FakturMinuten);
                }
            }
            else if (e.FieldName == "Differenz Soll-Ist")
            {
                PivotDrillDownDataSource ds = e.CreateDrillDownDataSource();
                decimal IstStunden = 0;
                decimal SollStunden = 0;
                foreach (PivotDrillDownDataRow row in ds)
                {
                    decimal lb = Convert.ToDecimal(row["Ist-Stunden"]);
                    decimal fb = Convert.ToDecimal(row["Soll-Stunden"]);

                    IstStunden = IstStunden + lb;
                    SollStunden = SollStunden + fb;
                }
                // Actual minus planned, so 160 actual and 168 planned hours give -8. When either
                // sum is 0 the result is 0, which the display handler then shows as an empty text.
                e.CustomValue = (IstStunden == 0 || SollStunden == 0 ? 0 : IstStunden - SollStunden);
            }
            else if (e.FieldName == "Differenz Soll-Ist Objekt")
            {
                PivotDrillDownDataSource ds = e.CreateDrillDownDataSource();
                decimal IstStunden = 0;
                decimal SollStunden = 0;
                foreach (PivotDrillDownDataRow row in ds)
                {
                    decimal lb = Convert.ToDecimal(row["Ist-Stunden"]);
                    decimal fb = Convert.ToDecimal(row["Soll-Stunden Objekt"]);

                    IstStunden = IstStunden + lb;
                    SollStunden = SollStunden + fb;
                }
                // Does the same calculation against Soll-Stunden Objekt, the per-object planned
                // hours.
                e.CustomValue = (IstStunden == 0 || SollStunden == 0 ? 0 : IstStunden - SollStunden);
            }
        }

        /// <summary>
        /// In the Zeitimport view, Von (Ist) and Bis (Ist) cells hold minutes after midnight and
        /// are shown as hh:mm, so 510 becomes 08:30 and negative values show nothing. A Bis of 1440
        /// is a full day, whose TimeSpan has 0 hours. The format string 24 contains no placeholder,
        /// so ToString prints a literal 24 and the cell reads 24:00.
        /// </summary>
        private void pivotGrid_CustomCellDisplayText(object sender, PivotCellDisplayTextEventArgs e)
        {
            if (barListAnsicht.Caption.Equals("Zeitimport"))
            {
                if (e.DataField.ToString() == "Von (Ist)" || e.DataField.ToString() == "Bis (Ist)")
                {
                    if (Convert.ToInt32(e.Value) < 0) 
                    { 
                        e.DisplayText = ""; 
                    }
                    else
                    {
                        TimeSpan t = TimeSpan.FromMinutes(Convert.ToDouble(e.Value));
                        if (e.DataField.ToString() == "Bis (Ist)" && e.Value.ToString() == "1440")
                        {
                            e.DisplayText = t.Hours.ToString("24") + ":" + t.Minutes.ToString("00");
                        }
                        else
                        {
                            e.DisplayText = t.Hours.ToString("00") + ":" + t.Minutes.ToString("00");
                        }
                    }
                    return;
                }
            }
            
            // Any other cell whose value is 0 is shown blank. The value must convert to decimal.
            decimal cellValue = Convert.ToDecimal(e.Value);
            
            if (cellValue == 0) 
            { 
                e.DisplayText = ""; 
            }
        }

        /// <summary>
        /// Saves the full grid layout under the view caption in Dateipfad, overwriting any earlier
        /// file. ListItemClick restores that file automatically the next time the view is loaded.
        /// </summary>
        private void barButtonSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            string TargetPath = QuateFen.Properties.Settings.Default.Dateipfad + @"\" + barListAnsicht.Caption + ".xml";

            pivotGrid.SaveLayoutToXml(TargetPath, DevExpress.Utils.OptionsLayoutBase.FullLayout);
            barLadeDaten.Caption = "Layout erfolgreich gespeichert unter: " + TargetPath;
        }       

        /// <summary>
        /// Lets the user pick the layout folder. The setting changes and is saved only after OK
        /// with a non-empty path.
        /// </summary>
        private void barButtonPfad_ItemClick(object sender, ItemClickEventArgs e)
        {
            FolderBrowserDialog FolderDialog = new FolderBrowserDialog();
            FolderDialog.SelectedPath = QuateFen.Properties.Settings.Default.Dateipfad;
            FolderDialog.Description = "Bitte wählen Sie den Ordner aus, in welchem die Layouts gespeichert werden sollen: ";

            if (FolderDialog.ShowDialog() == DialogResult.OK)
            {
                if (FolderDialog.SelectedPath != "")
                {
                    QuateFen.Properties.Settings.Default.Dateipfad = FolderDialog.SelectedPath;
                    QuateFen.Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Loads any layout file the user picks, using the full layout options, and remembers its
        /// folder for the next dialog. The chosen file does not have to match the view's name.
        /// </summary>
        private void barButtonLoad_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Filter = "XML-Dateien (*.xml)|*.xml";
            openFileDialog1.Title = "Layout laden";
            openFileDialog1.InitialDirectory = QuateFen.Properties.Settings.Default.FileDialogPath;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                QuateFen.Properties.Settings.Default.FileDialogPath = new FileInfo(openFileDialog1.FileName).DirectoryName;
                QuateFen.Properties.Settings.Default.Save();
                pivotGrid.RestoreLayoutFromXml(openFileDialog1.FileName, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                barLadeDaten.Caption = "Benutzerdefiniertes Layout geladen: " + openFileDialog1.FileName;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.BindingSource bLOBindingSource;
        private DevExpress.XtraBars.BarListItem barListAnsicht;
        private DevExpress.XtraPivotGrid.PivotGridControl pivotGrid;
        private DevExpress.XtraBars.BarButtonItem barButtonPrint;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStatistics;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraBars.BarStaticItem barZeitraum;
        public DevExpress.XtraBars.BarStaticItem barLadeDaten;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraBars.BarButtonItem barButtonSave;
        private DevExpress.XtraBars.BarButtonItem barButtonPfad;
        private DevExpress.XtraBars.BarButtonItem barButtonLoad;

        /// <summary>
        /// Disposes the container that holds the designer components, then lets the base form
        /// dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code that creates the pivot grid, two grid controls, the top toolbar and the
        /// bottom status bar with their items, and the background worker. It applies the resource
        /// settings and wires the grid, toolbar, worker, Load and FormClosing handlers.
        /// barManager1.StatusBar makes bar3 the status bar, which holds barStatistics and
        /// barLadeDaten.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainform));
            this.pivotGrid = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.bLOBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barListAnsicht = new DevExpress.XtraBars.BarListItem();
            this.barZeitraum = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonLoad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPfad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPrint = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStatistics = new DevExpress.XtraBars.BarStaticItem();
            this.barLadeDaten = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pivotGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bLOBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // pivotGrid
            // 
            resources.ApplyResources(this.pivotGrid, "pivotGrid");
            this.pivotGrid.Name = "pivotGrid";
            this.pivotGrid.OptionsBehavior.HorizontalScrolling = DevExpress.XtraPivotGrid.PivotGridScrolling.CellsArea;
            this.pivotGrid.CustomSummary += new DevExpress.XtraPivotGrid.PivotGridCustomSummaryEventHandler(this.pivotGrid_CustomSummary);
            this.pivotGrid.CustomGroupInterval += new DevExpress.XtraPivotGrid.PivotCustomGroupIntervalEventHandler(this.pivotGrid_CustomGroupInterval);
            this.pivotGrid.CustomCellDisplayText += new DevExpress.XtraPivotGrid.PivotCellDisplayTextEventHandler(this.pivotGrid_CustomCellDisplayText);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barListAnsicht,
            this.barButtonPrint,
            this.barStaticItem1,
            this.barStatistics,
            this.barZeitraum,
            this.barLadeDaten,
            this.barButtonSave,
            this.barButtonPfad,
            this.barButtonLoad});
            this.barManager1.MaxItemId = 18;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, this.barStaticItem1, global::QuateFen.Properties.Resources.Auswertung, false, false, true, 0),
            new DevExpress.XtraBars.LinkPersistInfo(this.barListAnsicht),
            new DevExpress.XtraBars.LinkPersistInfo(this.barZeitraum, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonSave, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonLoad, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonPfad),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonPrint, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 9;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barListAnsicht
            // 
            this.barListAnsicht.Appearance.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.barListAnsicht.Appearance.Options.UseBackColor = true;
            this.barListAnsicht.Border = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            resources.ApplyResources(this.barListAnsicht, "barListAnsicht");
            this.barListAnsicht.Id = 1;
            this.barListAnsicht.Name = "barListAnsicht";
            this.barListAnsicht.ShowMenuCaption = true;
            this.barListAnsicht.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.barListAnsicht_ListItemClick);
            // 
            // barZeitraum
            // 
            this.barZeitraum.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.barZeitraum.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.barZeitraum, "barZeitraum");
            this.barZeitraum.Id = 12;
            this.barZeitraum.Name = "barZeitraum";
            this.barZeitraum.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barButtonSave
            // 
            this.barButtonSave.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            resources.ApplyResources(this.barButtonSave, "barButtonSave");
            this.barButtonSave.Glyph = Data.page_save;
            this.barButtonSave.Id = 15;
            this.barButtonSave.Name = "barButtonSave";
            this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSave_ItemClick);
            // 
            // barButtonLoad
            // 
            resources.ApplyResources(this.barButtonLoad, "barButtonLoad");
            this.barButtonLoad.Glyph = Data.page_white_get;
            this.barButtonLoad.Id = 17;
            this.barButtonLoad.Name = "barButtonLoad";
            this.barButtonLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonLoad_ItemClick);
            // 
            // barButtonPfad
            // 
            this.barButtonPfad.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonPfad, "barButtonPfad");
            this.barButtonPfad.Glyph = Data.folder_wrench;
            this.barButtonPfad.Id = 16;
            this.barButtonPfad.Name = "barButtonPfad";
            this.barButtonPfad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPfad_ItemClick);
            // 
            // barButtonPrint
            // 
            this.barButtonPrint.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonPrint, "barButtonPrint");
            this.barButtonPrint.Glyph = Data.printer1;
            this.barButtonPrint.Id = 5;
            this.barButtonPrint.Name = "barButtonPrint";
            this.barButtonPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrint_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatistics),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLadeDaten)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // barStatistics
            // 
            resources.ApplyResources(this.barStatistics, "barStatistics");
            this.barStatistics.Id = 11;
            this.barStatistics.Name = "barStatistics";
            this.barStatistics.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barLadeDaten
            // 
            this.barLadeDaten.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            resources.ApplyResources(this.barLadeDaten, "barLadeDaten");
            this.barLadeDaten.Id = 13;
            this.barLadeDaten.Name = "barLadeDaten";
            this.barLadeDaten.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.MenuManager = this.barManager1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gridControl2
            // 
            resources.ApplyResources(this.gridControl2, "gridControl2");
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.MenuManager = this.barManager1;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // Mainform
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl2);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.pivotGrid);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Mainform";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Mainform_FormClosing);
            this.Load += new System.EventHandler(this.Mainform_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pivotGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bLOBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);
        }
   }
}
