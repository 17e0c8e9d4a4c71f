namespace XRechnung.Viewer
{
    partial class XRechnungButtons
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnValidate = new DevExpress.XtraEditors.SimpleButton();
            this.btnHtmlViewer = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(284, 6);
            this.btnValidate.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(252, 64);
            this.btnValidate.TabIndex = 16;
            this.btnValidate.Text = "Zeige Validierungsreport";
            this.btnValidate.Click += new System.EventHandler(this.BtnValidate_Click);
            // 
            // btnHtmlViewer
            // 
            this.btnHtmlViewer.Location = new System.Drawing.Point(3, 6);
            this.btnHtmlViewer.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnHtmlViewer.Name = "btnHtmlViewer";
            this.btnHtmlViewer.Size = new System.Drawing.Size(274, 64);
            this.btnHtmlViewer.TabIndex = 15;
            this.btnHtmlViewer.Text = "HTML Viewer";
            this.btnHtmlViewer.Click += new System.EventHandler(this.BtnHtmlViewer_Clicked);
            // 
            // XRechnungButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.btnHtmlViewer);
            this.Name = "XRechnungButtons";
            this.Size = new System.Drawing.Size(538, 72);
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.SimpleButton btnValidate;
        private DevExpress.XtraEditors.SimpleButton btnHtmlViewer;
    }
}
