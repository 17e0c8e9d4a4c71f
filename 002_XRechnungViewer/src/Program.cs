/*
 * Entry point: turns on visual styles and default text rendering, then runs the viewer form until
 * it closes.
 */
using System;
using System.Windows.Forms;

namespace XRechnung.Viewer
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new XRechnungsViewer());
        }
    }
}
