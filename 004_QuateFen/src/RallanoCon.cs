using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;

namespace QuateFen
{
    /// <summary>
    /// The ERP connection: runs Query over ODBC and shows the program's message window.
    /// </summary>
    public static class RallanoCon
    {
        public static string ConnectionString { get; set; }

        public static string Query { get; set; }

        /// <summary>
        /// Rows of the last GetDataTable.
        /// </summary>
        public static int Count { get; private set; }

        /// <summary>
        /// Runs Query into a new table; a failing connection or query throws.
        /// </summary>
        public static DataTable GetDataTable()
        {
            var dataTable = new DataTable();
            using (var connection = new OdbcConnection(ConnectionString))
            using (var adapter = new OdbcDataAdapter(Query, connection))
            {
                adapter.Fill(dataTable);
            }
            Count = dataTable.Rows.Count;
            return dataTable;
        }

        private static string ButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Yes: return "Ja";
                case DialogResult.No: return "Nein";
                case DialogResult.Cancel: return "Abbrechen";
                case DialogResult.Abort: return "Abbrechen";
                case DialogResult.Retry: return "Wiederholen";
                case DialogResult.Ignore: return "Ignorieren";
                default: return "OK";
            }
        }

        /// <summary>
        /// A small modal message window with the image, the text and one button per result; the
        /// default button has the focus. Returns the chosen result.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, DialogResult[] buttons, Image image, int defaultButton)
        {
            using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(10) })
            {
                var picture = new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(10, 10) };
                var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(600, 0), Location = new Point(image == null ? 10 : 20 + picture.Width, 10) };
                var panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Location = new Point(10, Math.Max(label.Bottom, picture.Bottom) + 15) };
                form.Controls.AddRange(new Control[] { picture, label, panel });
                for (int i = buttons.Length - 1; i >= 0; i--)
                    panel.Controls.Add(new Button { Text = ButtonText(buttons[i]), DialogResult = buttons[i] });
                var chosen = (Button)panel.Controls[buttons.Length - 1 - defaultButton];
                form.AcceptButton = chosen;
                form.Shown += (s, e) => chosen.Focus();
                return form.ShowDialog(owner);
            }
        }
    }
}
