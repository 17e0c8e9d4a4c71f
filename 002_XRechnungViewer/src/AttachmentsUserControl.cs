/*
 * Shows a list of invoice attachments in a grid and edits that same list in place, so additions
 * and removals land in the list object the caller assigned. ShowAttachments rebuilds the grid's
 * data source as a projection in list order, which is why SelectedAttachment uses the focused row
 * handle directly as the list index. Add and remove each rebind the grid first and then set
 * IsDirty, whose event lets bindings follow. Assigning a new list clears IsDirty. Opening an
 * attachment decodes its Base64 content into a file under TempFolderPath and passes that path to
 * Explorer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using XRechnung.Core;
using XRechnungCore;

namespace XRechnung.Viewer
{
    /// <summary>
    /// The "Anlagen" tab: lists the invoice's attachments, opens one from the temp folder, adds
    /// and removes attachments. Adding and removing set IsDirty until the viewer saves.
    /// </summary>
    public class AttachmentsUserControl : XtraUserControl
    {
        private bool _isDirty;
        private List<XRechnungAttachment> _xRechnungAttachments;
        private DevExpress.XtraGrid.GridControl gridAttachments;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAttachments;
        private FlowLayoutPanel panelButtons;
        private SimpleButton btnOpen;
        private SimpleButton btnAdd;
        private SimpleButton btnRemove;

        /// <summary>
        /// Tells data bindings that IsDirty changed.
        /// </summary>
        public event EventHandler IsDirtyChanged;

        public AttachmentsUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises IsDirtyChanged, so the save button bound to it follows.
        /// </summary>
        public bool IsDirty {
            get { return _isDirty; }
            set {
                // Setting the value it already has raises nothing, so assigning false to an
                // unchanged control fires no event.
                if (_isDirty == value) return;
                _isDirty = value;
                IsDirtyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Ends with a separator; opened attachments are written here.
        /// </summary>
        public string TempFolderPath { get; set; }

        /// <summary>
        /// A list set here belongs to a newly read invoice, so it starts without changes.
        /// </summary>
        public List<XRechnungAttachment> XRechnungAttachments {
            get { return _xRechnungAttachments; }
            set {
                _xRechnungAttachments = value;
                IsDirty = false;
                ShowAttachments();
            }
        }

        private XRechnungAttachment SelectedAttachment()
        {
            // A negative handle, a handle past the list's end or a missing list gives null, which
            // makes Open and Remove do nothing.
            var index = gridViewAttachments.FocusedRowHandle;
            if (_xRechnungAttachments == null || index < 0 || index >= _xRechnungAttachments.Count) return null;
            return _xRechnungAttachments[index];
        }

        private void ShowAttachments()
        {
            // A null list sets a null data source and empties the grid; the anonymous type's
            // property names Name, Dateiname and Format become the field names of the grid's
            // columns.
            gridAttachments.DataSource = _xRechnungAttachments?
                .Select(a => new { Name = a.AttachmentName, Dateiname = a.AttachmentFileName, Format = a.AttachmentFormat })
                .ToList();
            // ColumnAutoWidth is off, so the columns are fitted to their content after each
            // rebind.
            gridViewAttachments.BestFitColumns();
        }

        /// <summary>
        /// Decodes the selected attachment into the temp folder and hands the file to Explorer.
        /// </summary>
        private void BtnOpen_Click(object sender, EventArgs e)
        {
            var attachment = SelectedAttachment();
            if (attachment == null) return;
            // CreateDirectory leaves an existing folder alone. The path is built by plain
            // concatenation, so without a trailing separator the file name would run into the
            // folder name. An existing file of the same name is overwritten.
            Directory.CreateDirectory(TempFolderPath);
            var filePath = TempFolderPath + attachment.AttachmentFileName;
            File.WriteAllBytes(filePath, Convert.FromBase64String(attachment.Base64Content));
            // The quotes keep a path with spaces together as one argument for Explorer.
            Process.Start(new ProcessStartInfo
            {
                Arguments = "\"" + filePath + "\"",
                FileName = "explorer.exe"
            });
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // Each extension gets a leading asterisk, so .pdf becomes *.pdf. The joined list
            // serves as both the shown text and the pattern of the dialog's only filter entry.
            var extensions = string.Join(";", XRechnungAttachmentMediaType.GetSupportedExtensions().Select(x => "*" + x));
            using (var fileDialog = new OpenFileDialog { Filter = $"Anlagen ({extensions})|{extensions}" })
            {
                if (fileDialog.ShowDialog() == DialogResult.OK)
                    AddAttachment(fileDialog.FileName);
            }
        }

        /// <summary>
        /// Adds the file as a new attachment; a type that XRechnung does not allow is refused with
        /// a message.
        /// </summary>
        public void AddAttachment(string filePath)
        {
            var extension = Path.GetExtension(filePath);
            if (!XRechnungAttachmentMediaType.IsFileExtensionSupported(extension))
            {
                MessageBox.Show($"Der Dateityp {extension} wird als Anlage nicht unterstützt.");
                return;
            }
            // This check comes after the extension check, so without a list an unsupported file is
            // still refused with a message, while a supported one is dropped silently.
            if (_xRechnungAttachments == null) return;
            // The whole file is read into memory and Base64-encoded; for a file beleg.pdf the
            // first two arguments are beleg and beleg.pdf.
            _xRechnungAttachments.Add(new XRechnungAttachment(Path.GetFileNameWithoutExtension(filePath), Path.GetFileName(filePath),
                XRechnungAttachmentMediaType.GetMimeTypeOfFileExtension(extension), Convert.ToBase64String(File.ReadAllBytes(filePath))));
            ShowAttachments();
            IsDirty = true;
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            var attachment = SelectedAttachment();
            if (attachment == null) return;
            _xRechnungAttachments.Remove(attachment);
            ShowAttachments();
            IsDirty = true;
        }

        private void InitializeComponent()
        {
            this.gridAttachments = new DevExpress.XtraGrid.GridControl();
            this.gridViewAttachments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelButtons = new FlowLayoutPanel();
            this.btnOpen = new SimpleButton();
            this.btnAdd = new SimpleButton();
            this.btnRemove = new SimpleButton();
            this.gridAttachments.Dock = DockStyle.Fill;
            this.gridAttachments.MainView = this.gridViewAttachments;
            this.gridAttachments.Name = "gridAttachments";
            this.gridViewAttachments.Name = "gridViewAttachments";
            this.gridViewAttachments.ViewCaption = "Anlagen";
            this.gridViewAttachments.OptionsView.ShowViewCaption = true;
            this.gridViewAttachments.OptionsView.ShowIndicator = false;
            this.gridViewAttachments.OptionsView.ColumnAutoWidth = false;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(160, 40);
            this.btnOpen.Text = "Anlage öffnen";
            this.btnOpen.Click += new EventHandler(this.BtnOpen_Click);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(160, 40);
            this.btnAdd.Text = "Anlage hinzufügen";
            this.btnAdd.Click += new EventHandler(this.BtnAdd_Click);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(160, 40);
            this.btnRemove.Text = "Anlage entfernen";
            this.btnRemove.Click += new EventHandler(this.BtnRemove_Click);
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Height = 50;
            this.panelButtons.Controls.AddRange(new Control[] { this.btnOpen, this.btnAdd, this.btnRemove });
            this.Controls.Add(this.gridAttachments);
            this.Controls.Add(this.panelButtons);
            this.Name = "AttachmentsUserControl";
        }
    }
}
