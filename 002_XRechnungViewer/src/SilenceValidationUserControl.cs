/*
 * Runs an external command script that checks the invoice XML against a chosen validation
 * configuration, then shows the outcome in this control. StartSilenceValidation stores the buttons
 * control, fills the version combo box once and starts the first run; each later change of the
 * combo selection starts another run. A run picks the configuration path, creates a fresh
 * time-named report folder under TempFolderPath, and runs the script on a worker thread. It then
 * parses the first XML report in that folder to classify the result. The outcome and the error
 * text pass from the worker to the UI-thread code through fields.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using XRechnung.Core;

namespace XRechnung.Viewer
{
    public partial class SilenceValidationUserControl : UserControl
    {
        /// <summary>
        /// Report folder of the current run; set just before the script starts and read when it has
        /// finished.
        /// </summary>
        private string _xmlReportFolderPath;

        /// <summary>
        /// Captured once, when the control is created; the script path and its working directory
        /// are both built from it.
        /// </summary>
        private readonly string _applicationRunTimePath = Directory.GetCurrentDirectory();

        /// <summary>
        /// CorrectFormat means no failing validation step in the report. WrongFormat means a
        /// failing step or a non-zero script exit code. ValidationScriptFailed means something
        /// threw, or the script was not found.
        /// </summary>
        private enum XRechnungSilenceValidationResult
        {
            CorrectFormat,
            WrongFormat,
            ValidationScriptFailed
        }

        public string XmlFilePath { get; set; }

        /// <summary>
        /// Used as a plain string prefix for the report folder name, so it must end with a path
        /// separator; a prefix of Temp\ gives Temp\XmlTempReport_3_07_15.042.
        /// </summary>
        public string TempFolderPath { get; set; }

        /// <summary>
        /// Overwritten at the start of every run with the path of the chosen version; the combo
        /// handler then copies it to the buttons control.
        /// </summary>
        public string CurrentSelectedConfigPath { get; set; }

        /// <summary>
        /// Its numeric value picks the initial combo index, and its version is compared with the
        /// chosen one to word the error label.
        /// </summary>
        public XRechnungValidationSelector.ValidationConfigVersion DocumentValidationVersion { get; set; }

        /// <summary>
        /// Static, so every instance of this control shares the last buttons control passed to
        /// StartSilenceValidation.
        /// </summary>
        private static XRechnungButtons _xRechnungButtons;

        /// <summary>
        /// Text shown by the Details button. It is reset to null at the start of each run and
        /// filled only on error paths.
        /// </summary>
        private string _validationErrorMsg;

        /// <summary>
        /// Version of the configuration chosen for the current run, read from the selector after
        /// the path is picked.
        /// </summary>
        private Version _currentSelectedValidationVersion;



        public SilenceValidationUserControl()
        {
            InitializeComponent();
            // Result widgets stay hidden until a run begins.
            HideValidationControls();


        }
        /// <summary>
        /// The XPath queries in CheckValidationReport use only the rep prefix; the report's
        /// elements must be in that namespace or the queries find nothing.
        /// </summary>
        private XmlNamespaceManager CreateNameSpaceManagerOfReportFile(XmlDocument doc)
        {
            var namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("rep", "http://www.xoev.de/de/validator/varl/1");
            namespaceManager.AddNamespace("rep:report", "http://www.w3.org/2001/XMLSchema-instance");
            namespaceManager.AddNamespace("rep:scenarioMatched", "http://www.w3.org/2001/XMLSchema-instance");
            namespaceManager.AddNamespace("rep:validationStepResult", "http://www.w3.org/2001/XMLSchema-instance");
            namespaceManager.AddNamespace("a", "urn:un:unece:uncefact:data:standard:QualifiedDataType:100");
            namespaceManager.AddNamespace("rsm", "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100");
            namespaceManager.AddNamespace("qdt", "urn:un:unece:uncefact:data:standard:QualifiedDataType:10");
            namespaceManager.AddNamespace("ram", "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100");
            namespaceManager.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
            namespaceManager.AddNamespace("udt", "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100");
            return namespaceManager;

        }
        /// <summary>
        /// Each run gets its own folder, named after the current time down to milliseconds, so the
        /// report check sees only that run's file.
        /// </summary>
        private void CreateTempFoldersBasedOnTimeSpan()
        {

            if (!Directory.Exists(TempFolderPath))
            {
                Directory.CreateDirectory(TempFolderPath);
            }

            // Joined by string concatenation, not a path join, which is why TempFolderPath needs
            // its trailing separator.
            string reportFolderPath = TempFolderPath + "XmlTempReport_" + DateTime.Now.ToString("h_mm_ss.fff");

            _xmlReportFolderPath = reportFolderPath.TrimEnd();

            Directory.CreateDirectory(_xmlReportFolderPath);


        }
        private void CbDisplayValidationVersions()
        {
            var validationSelector = new XRechnungValidationSelector();
            var cbItems = comboBoxSelectValidationVer.Properties;
            // Each available configuration enum value becomes its version string, in the order the
            // selector returns them.
            var versions = validationSelector.GetAvailableValidationVersions()
                    .Select(x => validationSelector.GetVersionOfValidationConfigEnum(x).ToString()).ToList();

            // The items are added only once, so calling StartSilenceValidation again does not
            // duplicate the list.
            if (cbItems.Items.Count == 0)
            {
                cbItems.Items.AddRange(
                    versions
                    .Select(x => "Version: " + x)
                    .ToList()
                );
            }
            // The enum value is used as the list position, so enum values must match the item
            // order.
            comboBoxSelectValidationVer.SelectedIndex = (int)DocumentValidationVersion;
            // Not awaited: this method returns while the script runs, and the result is applied
            // when the worker finishes.
            RunSilenceValidation((XRechnungValidationSelector.ValidationConfigVersion)comboBoxSelectValidationVer.SelectedIndex).ConfigureAwait(false);
            // Hiding the text editor means the user can only pick a listed version.
            cbItems.TextEditStyle = TextEditStyles.HideTextEditor;
        }
        /// <summary>
        /// Host entry point. XmlFilePath, TempFolderPath and DocumentValidationVersion should be
        /// set before this call.
        /// </summary>
        public void StartSilenceValidation(XRechnungButtons xRechnungButtons)
        {
            _xRechnungButtons = xRechnungButtons;
            CbDisplayValidationVersions();
        }

        /// <summary>
        /// Reads the first XML file in the report folder. An empty folder makes the index throw,
        /// which becomes ValidationScriptFailed with the exception text. Any step marked
        /// valid='false' gives WrongFormat with every error-level message. Otherwise the result is
        /// CorrectFormat.
        /// </summary>
        private XRechnungSilenceValidationResult CheckValidationReport(string xmlFolderLocation)
        {
            try
            {
                var reportFile = Directory.GetFiles(xmlFolderLocation, "*.xml")[0];

                if (File.Exists(reportFile))
                {
                    var reportText = File.ReadAllText(reportFile);
                    var xmlDoc = new XmlDocument();
                    // With no resolver, external resources referenced by the report are not
                    // fetched while loading.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(reportText);
                    var namespaceManager = CreateNameSpaceManagerOfReportFile(xmlDoc);

                    var xmlErrorReportNodeList = xmlDoc.SelectNodes("/rep:report/rep:scenarioMatched/rep:validationStepResult[@valid='false']", namespaceManager);
                    var xmlCorrectReportNodeList = xmlDoc.SelectNodes("/rep:report/rep:assessment/rep:accept", namespaceManager);

                    // When there is neither a failing step nor an accept element, the covering
                    // panel is shown, but the method still goes on to return CorrectFormat.
                    if (xmlErrorReportNodeList.Count == 0 && xmlCorrectReportNodeList.Count == 0)
                    {
                        // This runs on the worker thread, so the change to the control goes
                        // through Invoke.
                        hideValidationElementsPanel.Invoke((MethodInvoker)delegate
                        {
                            hideValidationElementsPanel.Visible = true;
                        });


                    }
                    if (xmlErrorReportNodeList.Count > 0)
                    {

                        var errorMsgNodeList = xmlDoc.SelectNodes("/rep:report/rep:scenarioMatched/rep:validationStepResult/rep:message[@level='error']", namespaceManager);

                        // Two error messages become one string with a line break between them.
                        var errorMsg = string.Join("\r\n", errorMsgNodeList.Cast<XmlNode>().Select(o => o.InnerText));

                        _validationErrorMsg = "XRechnung XML Format Fehler " + Environment.NewLine + " " + Environment.NewLine + " " + errorMsg;

                        return XRechnungSilenceValidationResult.WrongFormat;

                    }

                    return XRechnungSilenceValidationResult.CorrectFormat;
                }

                // Reached when the listed file no longer exists; the catch turns it into the
                // failure result.
                throw new Exception();
            }
            catch (Exception e)
            {

                _validationErrorMsg = "Validierungsskript fehlgeschlagen" + Environment.NewLine + Environment.NewLine + e.ToString();
                return XRechnungSilenceValidationResult.ValidationScriptFailed;



            }

        }

        /// <summary>
        /// UseShellExecute must be false for the redirected streams; the window stays hidden.
        /// </summary>
        private ProcessStartInfo DirectoryStartInfoSilence(string scriptName, string arguments)
        {
            return new ProcessStartInfo
            {
                WorkingDirectory = _applicationRunTimePath,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = scriptName,
                Arguments = arguments,
                RedirectStandardInput = true,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
        }

        /// <summary>
        /// Runs on a worker thread. The script gets the configuration, the invoice and the report
        /// folder as quoted arguments, and the method waits for it to exit. Exit code 0 leads to
        /// parsing the report. Any other code gives WrongFormat with the message left null, so the
        /// Details button stays hidden. A throw gives ValidationScriptFailed.
        /// </summary>
        private XRechnungSilenceValidationResult RunValidationProcess()
        {

            // The covering panel from the previous run is hidden again through Invoke, because
            // this runs off the UI thread.
            hideValidationElementsPanel.Invoke((MethodInvoker)delegate
            {
                hideValidationElementsPanel.Visible = false;
            });
            // Each run starts without the previous run's message.
            _validationErrorMsg = null;

            CreateTempFoldersBasedOnTimeSpan();
            var executableCmdPath = _applicationRunTimePath + "\\validateXRechnungScript\\ValidateXRechnungSilent.cmd";

            try
            {

                // Each path is wrapped in double quotes so paths with spaces stay single
                // arguments.
                var processStartInfo = DirectoryStartInfoSilence(executableCmdPath,
                    "\"" + CurrentSelectedConfigPath + "\" \"" + XmlFilePath + "\" \"" + _xmlReportFolderPath + "\"");

                processStartInfo.RedirectStandardError = true;

                using var process = Process.Start(processStartInfo);

                var outputData = new StringBuilder();
                // Output and error lines arrive on reader threads and share one buffer, hence the
                // lock; lines are appended with no separator.
                process.OutputDataReceived += (sender, args) => { lock (outputData) outputData.Append(args.Data ?? string.Empty); };
                process.ErrorDataReceived += (sender, args) => { lock (outputData) outputData.Append(args.Data ?? string.Empty); };
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();
                // The streams are read asynchronously before this wait, so a script that writes a
                // lot cannot block on a full pipe.
                process.WaitForExit();

                // Checked only after the script has run. A missing script gives
                // ValidationScriptFailed with no message.
                if (!File.Exists(executableCmdPath))
                {
                    return XRechnungSilenceValidationResult.ValidationScriptFailed;
                }

                if (process.ExitCode == 0)
                {
                    Bite.Diagnostics.Log.Info($"Validation completed, output: {outputData}");
                    return CheckValidationReport(_xmlReportFolderPath);
                }

                Bite.Diagnostics.Log.Error($"Error running validation: {outputData}");
                return XRechnungSilenceValidationResult.WrongFormat;
            }
            catch (Exception e)
            {
                Bite.Diagnostics.Log.Error(e);
                _validationErrorMsg = "Validierungsskript fehlgeschlagen" + Environment.NewLine + Environment.NewLine + e.ToString();
                return XRechnungSilenceValidationResult.ValidationScriptFailed;
            }
        }

        private void HideValidationControls()
        {
            labelValidationResult.Visible = false;
            svgSucceededImg.Visible = false;
            svgErrorImg.Visible = false;
            silenceValidationProgressSpinner.Visible = false;
            btnShowValidationError.Visible = false;
        }

        /// <summary>
        /// On success the Details button is hidden; on failure its visibility is left to the
        /// caller.
        /// </summary>
        private void DisplaySilenceValidationResultImages(bool isValidationSucceeded)
        {
            if (isValidationSucceeded)
            {
                labelValidationResult.Visible = true;
                svgSucceededImg.Visible = true;
                svgErrorImg.Visible = false;
                silenceValidationProgressSpinner.Visible = false;
                btnShowValidationError.Visible = false;

            }
            else
            {
                silenceValidationProgressSpinner.Visible = false;
                labelValidationResult.Visible = true;
                svgSucceededImg.Visible = false;
                svgErrorImg.Visible = true;
            }
        }
        private void BtnShowValidationError_Click(object sender, EventArgs e)
        {
            MessageBox.Show(_validationErrorMsg);
        }
        /// <summary>
        /// Starts on the UI thread and, after the await, continues there, so controls are set
        /// directly. The chosen version's path and number are stored first so that the worker and
        /// the label logic use them.
        /// </summary>
        private async Task RunSilenceValidation(XRechnungValidationSelector.ValidationConfigVersion validationVersion)
        {
            HideValidationControls();

            silenceValidationProgressSpinner.Visible = true;

            var validationSelector = new XRechnungValidationSelector();

            CurrentSelectedConfigPath = validationSelector.GetValidationVersionPath(validationVersion);
            _currentSelectedValidationVersion = validationSelector.SelectedValidationVersion;

            // The script runs off the UI thread so the spinner keeps animating.
            var xRechnungResult = await Task.Run(() => RunValidationProcess());


            if (xRechnungResult == XRechnungSilenceValidationResult.CorrectFormat)
            {
                labelValidationResult.Text = "XRechnung Format der XML ist richtig";
                DisplaySilenceValidationResultImages(true);
            }
            else if (xRechnungResult == XRechnungSilenceValidationResult.WrongFormat)
            {


                // The hint naming the document's version appears when major, minor or build
                // differ. For example, 2.3.1 against 2.3.0 shows the hint, but 2.3.1 against
                // 2.3.1 shows the plain error.
                var version = new XRechnungValidationSelector().GetVersionOfValidationConfigEnum(DocumentValidationVersion);

                labelValidationResult.Text = version.Major != _currentSelectedValidationVersion.Major ||
                                             version.Minor != _currentSelectedValidationVersion.Minor ||
                                             version.Build != _currentSelectedValidationVersion.Build
                    ? $"Ihre XRechnung ist Konform mit Version: {version}, bitte ändern Sie die Validierung."
                    : "XRechnung Format der XML ist falsch";

                btnShowValidationError.Visible = true;
                DisplaySilenceValidationResultImages(false);
                // This final assignment decides: Details appears only if a message was stored,
                // after a failing report step but not after a non-zero exit code.
                btnShowValidationError.Visible = _validationErrorMsg != null;
            }
            else
            {
                // Failure path; the Details button shows the stored exception text, if there is
                // one.
                labelValidationResult.Text = "Validierungsskript fehlgeschlagen.";

                btnShowValidationError.Visible = true;
                DisplaySilenceValidationResultImages(false);
            }

            silenceValidationProgressSpinner.Visible = false;
        }
        /// <summary>
        /// StartSilenceValidation must have run first so the buttons control is set. The combo box
        /// and the buttons are disabled while the run lasts, so no second run can start and no
        /// stale configuration is used. Afterwards the buttons get the new configuration path.
        /// </summary>
        private async void CBValidationVersionSelectIndexEventHandler(object sender, EventArgs e)
        {
            comboBoxSelectValidationVer.Enabled = false;
            _xRechnungButtons.Enabled = false;
            await RunSilenceValidation((XRechnungValidationSelector.ValidationConfigVersion)comboBoxSelectValidationVer.SelectedIndex);
            _xRechnungButtons.ConfigFilePath = CurrentSelectedConfigPath;
            _xRechnungButtons.Enabled = true;
            comboBoxSelectValidationVer.Enabled = true;

        }
    }
}
