/*
 * Shows a WinForms user control when an invoice XML cannot be read. Two labels state the failure,
 * and a button wired in InitializeComponent shows an explanatory message and then opens the log
 * folder under local application data in Explorer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace XRechnung.Viewer
{
	public class ErrorReadingXMLUserControl : UserControl
	{
		private IContainer components;

		private LabelControl labelControl1;

		private LabelControl labelControl2;

		private SimpleButton simpleButton1;

		public ErrorReadingXMLUserControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// MessageBox.Show blocks until the user confirms, so Explorer opens only after the message
		/// is dismissed. The folder path is wrapped in quotes so that spaces in the profile path
		/// stay one argument.
		/// </summary>
		private void ErrorBtnDetails_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Ihre XRechnungs-Datei konnte nicht ausgelesen werden, eine Log Datei wurde für Sie erstellt der Ordner wird automatisch geöffnet. Bitte senden Sie die darin enthaltende Log Datei unseren Entwickler, um zu analysieren warum Ihre XRechnungs-XML von userem Viewer nicht gelesen worden konnte." + Environment.NewLine + Environment.NewLine + "Drücken Sie auf ok um Fortzufahren.");
			Process.Start(new ProcessStartInfo
			{
				Arguments = "\"" + Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\SynoLio\\XRechnungsViewerLogs\"",
				FileName = "explorer.exe"
			});
		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so this check skips its disposal.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			labelControl1 = new LabelControl();
			labelControl2 = new LabelControl();
			simpleButton1 = new SimpleButton();
			SuspendLayout();
			labelControl1.Appearance.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Point, 0);
			labelControl1.Appearance.Options.UseFont = true;
			labelControl1.Location = new Point(27, 75);
			labelControl1.Margin = new Padding(2, 2, 2, 2);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new Size(312, 23);
			labelControl1.TabIndex = 0;
			labelControl1.Text = "Grund: Falsches XRechnungs Format";
			labelControl2.Appearance.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Point, 0);
			labelControl2.Appearance.Options.UseFont = true;
			labelControl2.Location = new Point(21, 42);
			labelControl2.Margin = new Padding(2, 2, 2, 2);
			labelControl2.Name = "labelControl2";
			labelControl2.Size = new Size(325, 23);
			labelControl2.TabIndex = 1;
			labelControl2.Text = "Ihre XML konnte nicht gelesen werden";
			simpleButton1.Location = new Point(122, 107);
			simpleButton1.Margin = new Padding(2, 2, 2, 2);
			simpleButton1.Name = "simpleButton1";
			simpleButton1.Size = new Size(111, 22);
			simpleButton1.TabIndex = 2;
			simpleButton1.Text = "Fehler Information";
			simpleButton1.Click += ErrorBtnDetails_Click;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(simpleButton1);
			Controls.Add(labelControl1);
			Controls.Add(labelControl2);
			Margin = new Padding(2, 2, 2, 2);
			Name = "ErrorReadingXMLUserControl";
			Size = new Size(358, 149);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
