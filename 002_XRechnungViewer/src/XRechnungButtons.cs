/*
 * Two buttons that start command scripts from the validateXRechnungScript folder under the current
 * directory. One shows the invoice file; the other runs the validation report with the
 * configuration chosen elsewhere. The host sets XmlFilePath and ConfigFilePath, and the silence
 * validation control updates ConfigFilePath after each rerun. Neither click waits for its script
 * to finish.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace XRechnung.Viewer
{
    public partial class XRechnungButtons : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Passed, quoted, as the last argument to both scripts.
        /// </summary>
        public string XmlFilePath { get; set; }
        /// <summary>
        /// Passed, quoted, as the first argument to the validation script.
        /// </summary>
        public string ConfigFilePath { get; set; }

        public XRechnungButtons()
        {
            InitializeComponent();
        }

        public void EnableHtmlButton(bool isEnabled)
        {
            btnHtmlViewer.Enabled = isEnabled;
        }
        /// <summary>
        /// The caller passes the script as FileName and the quoted paths as arguments. Relative
        /// script paths resolve against the current directory.
        /// </summary>
        private ProcessStartInfo DirectoryStartInfo(string fileName, string arguments)
        {
            return new ProcessStartInfo
            {
                WorkingDirectory = Directory.GetCurrentDirectory(),
                WindowStyle = ProcessWindowStyle.Normal,
                FileName = fileName,
                Arguments = arguments,
                RedirectStandardInput = true,
                UseShellExecute = false
            };
        }

        /// <summary>
        /// Output and error lines of the viewer script are both written to the log at info level.
        /// </summary>
        private void BtnHtmlViewer_Clicked(object sender, EventArgs ev)
        {
            var startInfo = DirectoryStartInfo("./validateXRechnungScript/ViewXRechnung.cmd", "\"" + XmlFilePath + "\"");
            // The script's output and errors are read as they come and logged.
            startInfo.RedirectStandardOutput = startInfo.RedirectStandardError = true;
            var process = Process.Start(startInfo);
            process.OutputDataReceived += (s, e) => Bite.Diagnostics.Log.Info(e.Data);
            process.ErrorDataReceived += (s, e) => Bite.Diagnostics.Log.Info(e.Data);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        private void BtnValidate_Click(object sender, EventArgs e)
        {
            // The script runs in a visible window. Its output is not redirected, so it appears
            // there and is not logged.
            Process.Start(DirectoryStartInfo("./validateXRechnungScript/ValidateXRechnung.cmd", "\"" + ConfigFilePath + "\" \"" + XmlFilePath + "\""));
        }
    }
}
