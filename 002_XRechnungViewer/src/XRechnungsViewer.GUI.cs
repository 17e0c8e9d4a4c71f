/*
 * Shows an XRechnung invoice read from an XML file that the user picks or drops onto the form.
 * DisplayContent is the single load path: it reads the file, fills the header memos and the three
 * grids, passes the document to the validation and attachment controls, and shows a warning panel
 * if anything throws. A splash panel covers the form until a file loads successfully. Attachment
 * edits are written back to the same file, and the shared temp folder is deleted when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.Utils.Svg;
using DevExpress.XtraLayout;
using System.ComponentModel;

namespace XRechnung.Viewer
{
    public class XRechnungsViewer : Form
    {
        /// <summary>
        /// Set by the open dialog or a drop just before DisplayContent runs. SaveChanges later
        /// writes attachment edits back to this same path.
        /// </summary>
        private string _xmlFilePath;

        /// <summary>
        /// When false, HideUserControlsOnFileImport only toggles the splash's visibility: it
        /// neither raises the splash nor clears the path box.
        /// </summary>
        private readonly bool _enableSplashScreen = true;
        /// <summary>
        /// Path.GetTempPath ends with a separator, so plain concatenation yields a subfolder of the
        /// user's temp directory. The attachments and validation controls share it, and it is
        /// deleted recursively on close.
        /// </summary>
        private readonly string _tempFolderPath = System.IO.Path.GetTempPath() + @"XRechnungsViewerAnlagen\";

        private System.ComponentModel.IContainer components;
        public TextBox displayCurrentXRechnungXmlPathAsTextBox;
        private Label ErrMsgBtn;
        private XtraTabPage xtraTabPage2;
        private XtraTabPage xtraTabPage3;
        private XtraTabPage xtraTabPage1;
        private XtraTabControl xtraTabControl1;
        private XRechnungButtons xRechnungButtons;
        private Label lblVersionInfo;
        private AttachmentsUserControl attachmentsUserControl;
        private DevExpress.XtraGrid.GridControl gridTax;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTax;
        private DevExpress.XtraGrid.GridControl gridDiscounts;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDiscounts;
        private DevExpress.XtraGrid.GridControl gridPositions;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPositions;
        private SilenceValidationUserControl silenceValidationUserControl;
        private System.Diagnostics.Process process1;
        private DevExpress.XtraEditors.SimpleButton btnSaveChanges;
        private DevExpress.XtraEditors.SimpleButton btnSelectOrDropFile;
        private TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private ContextMenuStrip contextMenuStrip1;
        private DevExpress.XtraEditors.MemoEdit memoTotals;
        private DevExpress.XtraEditors.MemoEdit memoOther;
        private DevExpress.XtraEditors.MemoEdit memoBuyer;
        private DevExpress.XtraEditors.MemoEdit memoSeller;
        private DevExpress.XtraLayout.LayoutControlItem layBuyer;
        private DevExpress.XtraLayout.LayoutControlItem laySeller;
        private DevExpress.XtraLayout.LayoutControlItem layTotals;
        private DevExpress.XtraLayout.LayoutControlItem layOther;
        private Panel splashScreen;
        private DevExpress.XtraEditors.SvgImageBox svgImageBox1;
        private Panel cantReadXMLWarning;
        private ErrorReadingXMLUserControl errorReadingXml;

        /// <summary>
        /// Returns two entries: index 0 is the whole file text and index 1 its first line. The
        /// relative file name resolves against the current working directory.
        /// </summary>
        private List<string> ReadReleaseNotesFromTextFile()
        {
            var fileContent = System.IO.File.ReadAllText("ReleaseNotes.txt");
            var lines = fileContent.Split('\n');
            return new List<string> { fileContent, lines[0] };
        }

        private void PrintReleaseVersion(List<string> textInfo)
        {
            // Splitting on '\n' leaves a trailing '\r' on files with CRLF endings, so the first
            // line is trimmed before it is shown.
            lblVersionInfo.Text = textInfo[1].Trim();
            // Keeps the font family but sets 10 pt underlined, marking the label as clickable (see
            // LblVersionInfo_Click).
            lblVersionInfo.Font = new Font(lblVersionInfo.Font.Name, 10, FontStyle.Underline);

        }


        public XRechnungsViewer()
        {
            InitializeComponent();

            this.MinimumSize = new System.Drawing.Size(1200, 740);

            // Starts with the splash showing, because no document has been loaded yet.
            HideUserControlsOnFileImport();
            var releaseNotesVersionInfoList = ReadReleaseNotesFromTextFile();
            PrintReleaseVersion(releaseNotesVersionInfoList);

            // The attachments control receives the temp folder here, before any document's
            // attachments are assigned to it.
            attachmentsUserControl.TempFolderPath = _tempFolderPath;

            // The save button's Enabled follows the control's IsDirty, so SaveChanges resetting
            // IsDirty is what turns the button off again.
            btnSaveChanges.DataBindings.Add("Enabled", attachmentsUserControl, "IsDirty");
        }

        private void OpenFile_Click(object sender, EventArgs e)
        {
            // Runs before the dialog opens, so even a cancelled dialog leaves the splash over any
            // previously loaded document.
            HideUserControlsOnFileImport();
            using (OpenFileDialog fileDialog = new OpenFileDialog
            {
                Filter = "XML files (*.xml) | *xml"
            })
            {
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    _xmlFilePath = fileDialog.FileName;
                    DisplayContent();
                }
                else
                {
                    MessageBox.Show("Sie haben keine XRechnung XML-Datei ausgewählt");
                }
            }
        }

        /// <summary>
        /// showSplash true shows the splash, false hides it. The path box is cleared on both calls
        /// while the splash is enabled, so DisplayContent sets the path text after calling this.
        /// </summary>
        private void HideUserControlsOnFileImport(bool showSplash = true)
        {
            if (_enableSplashScreen)
            {
                splashScreen.BringToFront();
                displayCurrentXRechnungXmlPathAsTextBox.Text = String.Empty;
            }

            // Applied whether or not the splash is enabled; DisplayContent passes false to uncover
            // the loaded content.
            splashScreen.Visible = showSplash;
        }

        private void DisplayHeaderInformation(XRechnung.Core.Models.XRechnungDocument xrechnung)
        {
            // Each HeaderData call returns display text for one read-only memo in the 2×2 table on
            // the "Kopfdaten" tab.
            memoBuyer.Text = xrechnung.HeaderDataBuyerInfo();
            memoSeller.Text = xrechnung.HeaderDataSellerInfo();
            memoTotals.Text = xrechnung.HeaderDataTotalAmounts();
            memoOther.Text = xrechnung.HeaderDataAdditionals();
        }

        private void DisplayDataGrids(XRechnung.Core.Models.XRechnungDocument xrechnung)
        {
            // A grid is shown only when its list has entries, and an empty list hides it. Each
            // list accessor is called twice: once for the count and once for the data source.
            if (xrechnung.PositionsLst().Count != 0)
            {
                gridPositions.Visible = true;
                gridPositions.DataSource = xrechnung.PositionsLst();
            }
            else
            {
                gridPositions.Visible = false;
            }

            if (xrechnung.DiscountsLst().Count != 0)
            {
                gridDiscounts.Visible = true;
                gridDiscounts.DataSource = xrechnung.DiscountsLst();
            }
            else
            {
                gridDiscounts.Visible = false;
            }

            if (xrechnung.VATSLst().Count != 0)
            {
                gridTax.Visible = true;
                gridTax.DataSource = xrechnung.VATSLst();
            }
            else
            {
                gridTax.Visible = false;
            }

            // Runs after the data sources are set, so BestFitColumns measures the loaded rows.
            // BestFitMaxRowCount -1 measures every row, and ColumnAutoWidth false lets columns
            // keep those fitted widths instead of being squeezed to the grid width.
            gridViewPositions.OptionsView.ShowIndicator = false;
            gridViewPositions.OptionsView.ShowGroupPanel = false;
            gridViewPositions.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridViewPositions.OptionsView.ColumnAutoWidth = false;
            gridViewPositions.OptionsView.BestFitMaxRowCount = -1;
            gridViewPositions.BestFitColumns();

            gridViewDiscounts.OptionsView.ShowIndicator = false;
            gridViewDiscounts.OptionsView.ShowGroupPanel = false;
            gridViewDiscounts.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridViewDiscounts.OptionsView.ColumnAutoWidth = false;
            gridViewDiscounts.OptionsView.BestFitMaxRowCount = -1;
            gridViewDiscounts.BestFitColumns();

            gridViewTax.OptionsView.ShowIndicator = false;
            gridViewTax.OptionsView.ShowGroupPanel = false;
            gridViewTax.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridViewTax.OptionsView.ColumnAutoWidth = false;
            gridViewTax.OptionsView.BestFitMaxRowCount = -1;
            gridViewTax.BestFitColumns();
        }

        private void DisplayContent()
        {
            // Clears the error state a previous failed load may have left behind.
            cantReadXMLWarning.Visible = false;
            silenceValidationUserControl.Visible = true;

            // The HTML button is enabled up front; the catch block disables it again if reading
            // fails.
            xRechnungButtons.EnableHtmlButton(true);
            xRechnungButtons.XmlFilePath = _xmlFilePath;

            // Hides the splash but also clears the path box, so the path text has to be written
            // after this call.
            HideUserControlsOnFileImport(false);
            displayCurrentXRechnungXmlPathAsTextBox.Text = "Aktueller Dateipfad: " + _xmlFilePath;

            try
            {
                // Any exception from reading, starting validation or filling the display lands in
                // the single catch below.
                var uiReader = new XRechnungCore.XRechnungXmlReader(_xmlFilePath);

                var xrechnung = uiReader.ReadXRechnungFromXML();

                silenceValidationUserControl.XmlFilePath = _xmlFilePath;
                silenceValidationUserControl.TempFolderPath = _tempFolderPath;
                // The version is taken from the parsed document and must be set before
                // StartSilenceValidation runs.
                silenceValidationUserControl.DocumentValidationVersion = xrechnung.DocumentValidationVersion();
                silenceValidationUserControl.StartSilenceValidation(xRechnungButtons);
                attachmentsUserControl.XRechnungAttachments = xrechnung.AttachmentsLst();

                DisplayHeaderInformation(xrechnung);
                DisplayDataGrids(xrechnung);
            }
            catch (Exception e)
            {
                // A logger instance is assigned here before the error is logged.
                Bite.Diagnostics.Log.LoggerInstance = Bite.Diagnostics.LoggerFactory.GetLogger();
                Bite.Diagnostics.Log.Error(e);
                silenceValidationUserControl.Visible = false;
                xRechnungButtons.XmlFilePath = _xmlFilePath;
                xRechnungButtons.EnableHtmlButton(false);

                // The warning panel sits at the same position as the tab control, so bringing it
                // to the front covers the tabs.
                cantReadXMLWarning.BringToFront();
                cantReadXMLWarning.Visible = true;
            }
        }



        /// <summary>
        /// FormClosing handler. Yes saves, No discards and Cancel or closing the box keeps the form
        /// open. The temp folder is deleted whenever the form closes.
        /// </summary>
        private void DeleteTempFilesOnApplicationExit(object sender, FormClosingEventArgs e)
        {

            // The user is prompted only when attachments were changed and not yet saved.
            if (attachmentsUserControl.IsDirty)
            {
                var result = MessageBox
                        .Show("Sie haben ungespeicherte Änderungen, möchten Sie diese speichern?",
                        "Achtung",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Asterisk);
                switch (result)
                {
                    case DialogResult.Yes:
                        // If SaveChanges fails, it shows its error box, but closing continues and
                        // the temp folder is still removed.
                        SaveChanges();
                        break;
                    case DialogResult.No:
                        break;
                    default:
                        // Cancels closing the form, so the temp folder stays.
                        e.Cancel = true;
                        return;
                }
            }

            // A failed delete, for example while an attachment file is still open, is only logged
            // as a warning and does not stop the form from closing.
            if (System.IO.Directory.Exists(_tempFolderPath))
            {
                try
                {
                    System.IO.Directory.Delete(_tempFolderPath, true);
                }
                catch (Exception exception)
                {
                    Bite.Diagnostics.Log.Warn("Unable to delete temp files, files might be still open", exception);
                }
            }
        }

        private void LblVersionInfo_Click(object sender, EventArgs e)
        {
            // The file is re-read on each click, so the box shows its current content.
            var releaseNotesVersionInfoList = ReadReleaseNotesFromTextFile();
            MessageBox.Show("Version Informationen" + Environment.NewLine + Environment.NewLine +
                            releaseNotesVersionInfoList[0]);
        }

        private void BtnSaveChanges_Click(object sender, EventArgs e)
        {
            SaveChanges();
        }

        private void SaveChanges()
        {
            try
            {
                // Writes the control's current attachment list into the XML at _xmlFilePath.
                // IsDirty is cleared only when this succeeds, so after a failure the save button
                // stays enabled.
                XRechnungCore.XRechnungXmlWriter.UpdateAttachments(_xmlFilePath, attachmentsUserControl.XRechnungAttachments);
                attachmentsUserControl.IsDirty = false;
            }
            catch (Exception e)
            {
                Bite.Diagnostics.Log.Error("Error saving attachment changes", e);
                MessageBox.Show($"Fehler beim speichern der Änderungen: {e.ToString()}",
                                "Fehler",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        private void XRechnung_DragDrop(object sender, DragEventArgs e)
        {
            // FileDrop data is an array of paths; only the first is used and any others are
            // ignored.
            string[] filePath = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            // The comparison is exact, so only a lowercase ".xml" extension is accepted.
            if (System.IO.Path.GetExtension(filePath[0]) == ".xml")
            {
                _xmlFilePath = filePath[0];
                DisplayContent();
            }
            else
            {
                MessageBox.Show("Nur XML Dateien können verwendet werden");
            }
        }

        private void XRechnung_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect; any other data keeps the default None, so the drop is
            // refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds and lays out every control and wires the events: the file button and the form
        /// itself both accept drops, and FormClosing runs the temp-folder cleanup. Controls added
        /// earlier sit higher in the z-order, so splashScreen, added last, starts behind the
        /// others, which is why HideUserControlsOnFileImport brings it to the front. The three
        /// grids are stacked in a single-column table on the "Positiondaten" tab.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition2 = new DevExpress.XtraLayout.RowDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XRechnungsViewer));
            this.displayCurrentXRechnungXmlPathAsTextBox = new System.Windows.Forms.TextBox();
            this.ErrMsgBtn = new System.Windows.Forms.Label();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.attachmentsUserControl = new XRechnung.Viewer.AttachmentsUserControl();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gridPositions = new DevExpress.XtraGrid.GridControl();
            this.gridViewPositions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridDiscounts = new DevExpress.XtraGrid.GridControl();
            this.gridViewDiscounts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridTax = new DevExpress.XtraGrid.GridControl();
            this.gridViewTax = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.memoTotals = new DevExpress.XtraEditors.MemoEdit();
            this.memoOther = new DevExpress.XtraEditors.MemoEdit();
            this.memoBuyer = new DevExpress.XtraEditors.MemoEdit();
            this.memoSeller = new DevExpress.XtraEditors.MemoEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layBuyer = new DevExpress.XtraLayout.LayoutControlItem();
            this.laySeller = new DevExpress.XtraLayout.LayoutControlItem();
            this.layTotals = new DevExpress.XtraLayout.LayoutControlItem();
            this.layOther = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xRechnungButtons = new XRechnung.Viewer.XRechnungButtons();
            this.lblVersionInfo = new System.Windows.Forms.Label();
            this.silenceValidationUserControl = new XRechnung.Viewer.SilenceValidationUserControl();
            this.process1 = new System.Diagnostics.Process();
            this.btnSaveChanges = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectOrDropFile = new DevExpress.XtraEditors.SimpleButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.splashScreen = new System.Windows.Forms.Panel();
            this.svgImageBox1 = new DevExpress.XtraEditors.SvgImageBox();
            this.errorReadingXml = new XRechnung.Viewer.ErrorReadingXMLUserControl();
            this.cantReadXMLWarning = new System.Windows.Forms.Panel();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPositions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPositions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDiscounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDiscounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTax)).BeginInit();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoTotals.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoOther.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoBuyer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoSeller.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layBuyer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.laySeller)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layOther)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.splashScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageBox1)).BeginInit();
            this.cantReadXMLWarning.SuspendLayout();
            this.SuspendLayout();
            // 
            // displayCurrentXRechnungXmlPathAsTextBox
            // 
            this.displayCurrentXRechnungXmlPathAsTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.displayCurrentXRechnungXmlPathAsTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.displayCurrentXRechnungXmlPathAsTextBox.Location = new System.Drawing.Point(0, 55);
            this.displayCurrentXRechnungXmlPathAsTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.displayCurrentXRechnungXmlPathAsTextBox.Multiline = true;
            this.displayCurrentXRechnungXmlPathAsTextBox.Name = "displayCurrentXRechnungXmlPathAsTextBox";
            this.displayCurrentXRechnungXmlPathAsTextBox.ReadOnly = true;
            this.displayCurrentXRechnungXmlPathAsTextBox.Size = new System.Drawing.Size(1378, 32);
            this.displayCurrentXRechnungXmlPathAsTextBox.TabIndex = 2;
            // 
            // ErrMsgBtn
            // 
            this.ErrMsgBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ErrMsgBtn.AutoSize = true;
            this.ErrMsgBtn.Location = new System.Drawing.Point(1309, 5);
            this.ErrMsgBtn.Name = "ErrMsgBtn";
            this.ErrMsgBtn.Size = new System.Drawing.Size(139, 19);
            this.ErrMsgBtn.TabIndex = 2;
            this.ErrMsgBtn.Text = "Show Error details";
            this.ErrMsgBtn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.attachmentsUserControl);
            this.xtraTabPage2.Margin = new System.Windows.Forms.Padding(32);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(1360, 646);
            this.xtraTabPage2.Text = "Anlagen";
            // 
            // attachmentsUserControl
            // 
            this.attachmentsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.attachmentsUserControl.IsDirty = false;
            this.attachmentsUserControl.Location = new System.Drawing.Point(0, 0);
            this.attachmentsUserControl.Margin = new System.Windows.Forms.Padding(9);
            this.attachmentsUserControl.Name = "attachmentsUserControl";
            this.attachmentsUserControl.Size = new System.Drawing.Size(1360, 646);
            this.attachmentsUserControl.TabIndex = 25;
            this.attachmentsUserControl.TempFolderPath = null;
            this.attachmentsUserControl.XRechnungAttachments = null;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.AutoScroll = true;
            this.xtraTabPage3.Controls.Add(this.tableLayoutPanel1);
            this.xtraTabPage3.Margin = new System.Windows.Forms.Padding(32, 22, 32, 22);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(1360, 646);
            this.xtraTabPage3.Text = "Positiondaten";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.gridPositions, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridDiscounts, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gridTax, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1360, 646);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // gridPositions
            // 
            this.gridPositions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPositions.Location = new System.Drawing.Point(3, 3);
            this.gridPositions.MainView = this.gridViewPositions;
            this.gridPositions.Name = "gridPositions";
            this.gridPositions.Size = new System.Drawing.Size(1354, 483);
            this.gridPositions.TabIndex = 4;
            this.gridPositions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPositions});
            // 
            // gridViewPositions
            // 
            this.gridViewPositions.DetailHeight = 349;
            this.gridViewPositions.GridControl = this.gridPositions;
            this.gridViewPositions.Name = "gridViewPositions";
            this.gridViewPositions.OptionsView.ShowViewCaption = true;
            this.gridViewPositions.ViewCaption = "Positionen";
            // 
            // gridDiscounts
            // 
            this.gridDiscounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDiscounts.Location = new System.Drawing.Point(3, 492);
            this.gridDiscounts.MainView = this.gridViewDiscounts;
            this.gridDiscounts.Name = "gridDiscounts";
            this.gridDiscounts.Size = new System.Drawing.Size(1354, 483);
            this.gridDiscounts.TabIndex = 5;
            this.gridDiscounts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDiscounts});
            // 
            // gridViewDiscounts
            // 
            this.gridViewDiscounts.DetailHeight = 349;
            this.gridViewDiscounts.GridControl = this.gridDiscounts;
            this.gridViewDiscounts.Name = "gridViewDiscounts";
            this.gridViewDiscounts.OptionsView.ShowViewCaption = true;
            this.gridViewDiscounts.ViewCaption = "Rabatte";
            // 
            // gridTax
            // 
            this.gridTax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTax.Location = new System.Drawing.Point(3, 981);
            this.gridTax.MainView = this.gridViewTax;
            this.gridTax.Name = "gridTax";
            this.gridTax.Size = new System.Drawing.Size(1354, 2500);
            this.gridTax.TabIndex = 6;
            this.gridTax.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTax});
            // 
            // gridViewTax
            // 
            this.gridViewTax.DetailHeight = 349;
            this.gridViewTax.GridControl = this.gridTax;
            this.gridViewTax.Name = "gridViewTax";
            this.gridViewTax.OptionsView.ShowViewCaption = true;
            this.gridViewTax.ViewCaption = "Steuern";
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.AutoScroll = true;
            this.xtraTabPage1.Controls.Add(this.layoutControl1);
            this.xtraTabPage1.Margin = new System.Windows.Forms.Padding(32, 22, 32, 22);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1360, 646);
            this.xtraTabPage1.Text = "Kopfdaten";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.memoTotals);
            this.layoutControl1.Controls.Add(this.memoOther);
            this.layoutControl1.Controls.Add(this.memoBuyer);
            this.layoutControl1.Controls.Add(this.memoSeller);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1432, 260, 1347, 978);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1360, 646);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // memoTotals
            // 
            this.memoTotals.Location = new System.Drawing.Point(12, 347);
            this.memoTotals.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.memoTotals.Name = "memoTotals";
            this.memoTotals.Properties.ReadOnly = true;
            this.memoTotals.Properties.UseReadOnlyAppearance = false;
            this.memoTotals.Size = new System.Drawing.Size(666, 287);
            this.memoTotals.StyleController = this.layoutControl1;
            this.memoTotals.TabIndex = 6;
            // 
            // memoOther
            // 
            this.memoOther.Location = new System.Drawing.Point(682, 347);
            this.memoOther.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.memoOther.Name = "memoOther";
            this.memoOther.Properties.ReadOnly = true;
            this.memoOther.Properties.UseReadOnlyAppearance = false;
            this.memoOther.Size = new System.Drawing.Size(666, 287);
            this.memoOther.StyleController = this.layoutControl1;
            this.memoOther.TabIndex = 5;
            // 
            // memoBuyer
            // 
            this.memoBuyer.Location = new System.Drawing.Point(12, 34);
            this.memoBuyer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.memoBuyer.Name = "memoBuyer";
            this.memoBuyer.Properties.ReadOnly = true;
            this.memoBuyer.Properties.UseReadOnlyAppearance = false;
            this.memoBuyer.Size = new System.Drawing.Size(666, 287);
            this.memoBuyer.StyleController = this.layoutControl1;
            this.memoBuyer.TabIndex = 4;
            // 
            // memoSeller
            // 
            this.memoSeller.Location = new System.Drawing.Point(682, 34);
            this.memoSeller.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.memoSeller.Name = "memoSeller";
            this.memoSeller.Properties.ReadOnly = true;
            this.memoSeller.Properties.UseReadOnlyAppearance = false;
            this.memoSeller.Size = new System.Drawing.Size(666, 287);
            this.memoSeller.StyleController = this.layoutControl1;
            this.memoSeller.TabIndex = 7;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layBuyer,
            this.laySeller,
            this.layTotals,
            this.layOther});
            this.Root.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.Root.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition1.Width = 50D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition2.Width = 50D;
            this.Root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2});
            rowDefinition1.Height = 50D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition2.Height = 50D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            this.Root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2});
            this.Root.Size = new System.Drawing.Size(1360, 646);
            this.Root.TextVisible = false;
            // 
            // layBuyer
            // 
            this.layBuyer.Control = this.memoBuyer;
            this.layBuyer.Location = new System.Drawing.Point(0, 0);
            this.layBuyer.Name = "layBuyer";
            this.layBuyer.Size = new System.Drawing.Size(670, 313);
            this.layBuyer.Text = "Käufer";
            this.layBuyer.TextLocation = DevExpress.Utils.Locations.Top;
            this.layBuyer.TextSize = new System.Drawing.Size(106, 19);
            // 
            // laySeller
            // 
            this.laySeller.Control = this.memoSeller;
            this.laySeller.Location = new System.Drawing.Point(670, 0);
            this.laySeller.Name = "laySeller";
            this.laySeller.OptionsTableLayoutItem.ColumnIndex = 1;
            this.laySeller.Size = new System.Drawing.Size(670, 313);
            this.laySeller.Text = "Verkäufer";
            this.laySeller.TextLocation = DevExpress.Utils.Locations.Top;
            this.laySeller.TextSize = new System.Drawing.Size(106, 19);
            // 
            // layTotals
            // 
            this.layTotals.Control = this.memoTotals;
            this.layTotals.Location = new System.Drawing.Point(0, 313);
            this.layTotals.Name = "layTotals";
            this.layTotals.OptionsTableLayoutItem.RowIndex = 1;
            this.layTotals.Size = new System.Drawing.Size(670, 313);
            this.layTotals.Text = "Gesamtbeträge";
            this.layTotals.TextLocation = DevExpress.Utils.Locations.Top;
            this.layTotals.TextSize = new System.Drawing.Size(106, 19);
            // 
            // layOther
            // 
            this.layOther.Control = this.memoOther;
            this.layOther.Location = new System.Drawing.Point(670, 313);
            this.layOther.Name = "layOther";
            this.layOther.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layOther.OptionsTableLayoutItem.RowIndex = 1;
            this.layOther.Size = new System.Drawing.Size(670, 313);
            this.layOther.Text = "Weiteres";
            this.layOther.TextLocation = DevExpress.Utils.Locations.Top;
            this.layOther.TextSize = new System.Drawing.Size(106, 19);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 208);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(32, 22, 32, 22);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(1362, 682);
            this.xtraTabControl1.TabIndex = 11;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage3,
            this.xtraTabPage2});
            // 
            // xRechnungButtons
            // 
            this.xRechnungButtons.ConfigFilePath = null;
            this.xRechnungButtons.Location = new System.Drawing.Point(12, 108);
            this.xRechnungButtons.Margin = new System.Windows.Forms.Padding(2);
            this.xRechnungButtons.Name = "xRechnungButtons";
            this.xRechnungButtons.Size = new System.Drawing.Size(538, 75);
            this.xRechnungButtons.TabIndex = 23;
            this.xRechnungButtons.XmlFilePath = null;
            // 
            // lblVersionInfo
            // 
            this.lblVersionInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblVersionInfo.AutoSize = true;
            this.lblVersionInfo.Location = new System.Drawing.Point(21, 895);
            this.lblVersionInfo.Name = "lblVersionInfo";
            this.lblVersionInfo.Size = new System.Drawing.Size(63, 20);
            this.lblVersionInfo.TabIndex = 24;
            this.lblVersionInfo.Text = "Version";
            this.lblVersionInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblVersionInfo.Click += new System.EventHandler(this.LblVersionInfo_Click);
            // 
            // silenceValidationUserControl
            // 
            this.silenceValidationUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.silenceValidationUserControl.CurrentSelectedConfigPath = null;
            this.silenceValidationUserControl.DocumentValidationVersion = XRechnung.Core.XRechnungValidationSelector.ValidationConfigVersion.None;
            this.silenceValidationUserControl.Location = new System.Drawing.Point(942, 109);
            this.silenceValidationUserControl.Margin = new System.Windows.Forms.Padding(2);
            this.silenceValidationUserControl.Name = "silenceValidationUserControl";
            this.silenceValidationUserControl.Size = new System.Drawing.Size(420, 129);
            this.silenceValidationUserControl.TabIndex = 22;
            this.silenceValidationUserControl.TempFolderPath = null;
            this.silenceValidationUserControl.XmlFilePath = null;
            // 
            // process1
            // 
            this.process1.StartInfo.Domain = "";
            this.process1.StartInfo.LoadUserProfile = false;
            this.process1.StartInfo.Password = null;
            this.process1.StartInfo.StandardErrorEncoding = null;
            this.process1.StartInfo.StandardOutputEncoding = null;
            this.process1.StartInfo.UserName = "";
            this.process1.SynchronizingObject = this;
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.ImageOptions.Image")));
            this.btnSaveChanges.Location = new System.Drawing.Point(994, 109);
            this.btnSaveChanges.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(249, 74);
            this.btnSaveChanges.TabIndex = 25;
            this.btnSaveChanges.Text = "Änderungen speichern";
            this.btnSaveChanges.Click += new System.EventHandler(this.BtnSaveChanges_Click);
            // 
            // btnSelectOrDropFile
            // 
            this.btnSelectOrDropFile.AllowDrop = true;
            this.btnSelectOrDropFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSelectOrDropFile.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectOrDropFile.ImageOptions.Image")));
            this.btnSelectOrDropFile.Location = new System.Drawing.Point(0, 0);
            this.btnSelectOrDropFile.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnSelectOrDropFile.Name = "btnSelectOrDropFile";
            this.btnSelectOrDropFile.Size = new System.Drawing.Size(1378, 55);
            this.btnSelectOrDropFile.TabIndex = 26;
            this.btnSelectOrDropFile.Text = "Datei auswählen/ablegen";
            this.btnSelectOrDropFile.Click += new System.EventHandler(this.OpenFile_Click);
            this.btnSelectOrDropFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.XRechnung_DragDrop);
            this.btnSelectOrDropFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.XRechnung_DragEnter);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // splashScreen
            // 
            this.splashScreen.Controls.Add(this.svgImageBox1);
            this.splashScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splashScreen.Location = new System.Drawing.Point(0, 0);
            this.splashScreen.Name = "splashScreen";
            this.splashScreen.Size = new System.Drawing.Size(1378, 925);
            this.splashScreen.TabIndex = 27;
            // 
            // svgImageBox1
            // 
            this.svgImageBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.svgImageBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.svgImageBox1.Location = new System.Drawing.Point(0, 0);
            this.svgImageBox1.Name = "svgImageBox1";
            this.svgImageBox1.Size = new System.Drawing.Size(1378, 925);
            this.svgImageBox1.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageBox1.SvgImage")));
            this.svgImageBox1.TabIndex = 0;
            this.svgImageBox1.Text = "svgImageBox1";
            // 
            // errorReadingXml
            // 
            this.errorReadingXml.Location = new System.Drawing.Point(554, 286);
            this.errorReadingXml.Margin = new System.Windows.Forms.Padding(2);
            this.errorReadingXml.Name = "errorReadingXml";
            this.errorReadingXml.Size = new System.Drawing.Size(532, 229);
            this.errorReadingXml.TabIndex = 1;
            // 
            // cantReadXMLWarning
            // 
            this.cantReadXMLWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cantReadXMLWarning.Controls.Add(this.errorReadingXml);
            this.cantReadXMLWarning.Location = new System.Drawing.Point(0, 208);
            this.cantReadXMLWarning.Name = "cantReadXMLWarning";
            this.cantReadXMLWarning.Size = new System.Drawing.Size(1378, 682);
            this.cantReadXMLWarning.TabIndex = 2;
            // 
            // XRechnungsViewer
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1378, 925);
            this.Controls.Add(this.displayCurrentXRechnungXmlPathAsTextBox);
            this.Controls.Add(this.btnSelectOrDropFile);
            this.Controls.Add(this.btnSaveChanges);
            this.Controls.Add(this.lblVersionInfo);
            this.Controls.Add(this.xRechnungButtons);
            this.Controls.Add(this.silenceValidationUserControl);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.cantReadXMLWarning);
            this.Controls.Add(this.splashScreen);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "XRechnungsViewer";
            this.Text = "XRechnungsViewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeleteTempFilesOnApplicationExit);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.XRechnung_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.XRechnung_DragEnter);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPositions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPositions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDiscounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDiscounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTax)).EndInit();
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoTotals.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoOther.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoBuyer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoSeller.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layBuyer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.laySeller)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layOther)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.splashScreen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.svgImageBox1)).EndInit();
            this.cantReadXMLWarning.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
