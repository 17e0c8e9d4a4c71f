using System;
using System.Windows.Forms;

namespace QuateFen
{
    internal static class Program
    {
        /// <summary>
        /// The ODBC connection string is the command line; Mainform reads it at load.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Mainform());
        }
    }
}
