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

        /// <summary>
        /// The program asks with OK and Nein only.
        /// </summary>
        private static string ButtonText(DialogResult result)
        {
            return result == DialogResult.No ? "Nein" : "OK";
        }

        /// <summary>
        /// A small modal message window with the image, the text and one button per result; the
        /// default button has the focus. Returns the chosen result.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, DialogResult[] buttons, Image image, int defaultButton)
        {
            using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(10) })
            {
                var picture = new PictureBox { Image = image, Size = image?.Size ?? Size.Empty, Location = new Point(10, 10) };
                var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(600, 0), Location = new Point(picture.Right + 10, 10) };
                form.Controls.AddRange(new Control[] { picture, label });
                int top = Math.Max(label.Bottom, picture.Bottom) + 15;
                for (int i = 0; i < buttons.Length; i++)
                    form.Controls.Add(new Button { Text = ButtonText(buttons[i]), DialogResult = buttons[i], Location = new Point(label.Left + i * 85, top) });
                var chosen = (Button)form.Controls[2 + defaultButton];
                form.AcceptButton = chosen;
                form.Shown += (s, e) => chosen.Focus();
                return form.ShowDialog(owner);
            }
        }
    }
}
