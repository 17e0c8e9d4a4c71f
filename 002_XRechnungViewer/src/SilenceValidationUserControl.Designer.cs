namespace XRechnung.Viewer
{
    partial class SilenceValidationUserControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SilenceValidationUserControl));
            this.svgSucceededImg = new DevExpress.XtraEditors.SvgImageBox();
            this.svgErrorImg = new DevExpress.XtraEditors.SvgImageBox();
            this.labelValidationResult = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxSelectValidationVer = new DevExpress.XtraEditors.ComboBoxEdit();
            this.hideValidationElementsPanel = new System.Windows.Forms.Panel();
            this.btnShowValidationError = new DevExpress.XtraEditors.SimpleButton();
            this.silenceValidationProgressSpinner = new DevExpress.XtraWaitForm.ProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.svgSucceededImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgErrorImg)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSelectValidationVer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // svgSucceededImg
            // 
            this.svgSucceededImg.Location = new System.Drawing.Point(3, 32);
            this.svgSucceededImg.Name = "svgSucceededImg";
            this.svgSucceededImg.Size = new System.Drawing.Size(62, 55);
            this.svgSucceededImg.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgSucceededImg.SvgImage")));
            this.svgSucceededImg.TabIndex = 25;
            this.svgSucceededImg.Text = "svgImageBox1";
            // 
            // svgErrorImg
            // 
            this.svgErrorImg.Location = new System.Drawing.Point(3, 32);
            this.svgErrorImg.Name = "svgErrorImg";
            this.svgErrorImg.Size = new System.Drawing.Size(62, 55);
            this.svgErrorImg.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgErrorImg.SvgImage")));
            this.svgErrorImg.TabIndex = 26;
            this.svgErrorImg.Text = "error img";
            // 
            // labelValidationResult
            // 
            this.labelValidationResult.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelValidationResult.Location = new System.Drawing.Point(87, 32);
            this.labelValidationResult.Name = "labelValidationResult";
            this.labelValidationResult.Size = new System.Drawing.Size(240, 19);
            this.labelValidationResult.TabIndex = 27;
            this.labelValidationResult.Text = "labelValidationResult";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxSelectValidationVer);
            this.panel1.Controls.Add(this.hideValidationElementsPanel);
            this.panel1.Controls.Add(this.btnShowValidationError);
            this.panel1.Controls.Add(this.silenceValidationProgressSpinner);
            this.panel1.Controls.Add(this.labelValidationResult);
            this.panel1.Controls.Add(this.svgSucceededImg);
            this.panel1.Controls.Add(this.svgErrorImg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(344, 112);
            this.panel1.TabIndex = 28;
            // 
            // comboBoxSelectValidationVer
            // 
            this.comboBoxSelectValidationVer.Location = new System.Drawing.Point(3, 3);
            this.comboBoxSelectValidationVer.Name = "comboBoxSelectValidationVer";
            this.comboBoxSelectValidationVer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxSelectValidationVer.Properties.SelectedIndexChanged += new System.EventHandler(this.CBValidationVersionSelectIndexEventHandler);
            this.comboBoxSelectValidationVer.Size = new System.Drawing.Size(181, 28);
            this.comboBoxSelectValidationVer.TabIndex = 29;
            // 
            // hideValidationElementsPanel
            // 
            this.hideValidationElementsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hideValidationElementsPanel.Location = new System.Drawing.Point(0, 0);
            this.hideValidationElementsPanel.Name = "hideValidationElementsPanel";
            this.hideValidationElementsPanel.Size = new System.Drawing.Size(344, 112);
            this.hideValidationElementsPanel.TabIndex = 30;
            this.hideValidationElementsPanel.Visible = false;
            // 
            // btnShowValidationError
            // 
            this.btnShowValidationError.Location = new System.Drawing.Point(87, 72);
            this.btnShowValidationError.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnShowValidationError.Name = "btnShowValidationError";
            this.btnShowValidationError.Size = new System.Drawing.Size(112, 35);
            this.btnShowValidationError.TabIndex = 28;
            this.btnShowValidationError.Text = "Details";
            this.btnShowValidationError.Click += new System.EventHandler(this.BtnShowValidationError_Click);
            // 
            // silenceValidationProgressSpinner
            // 
            this.silenceValidationProgressSpinner.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.silenceValidationProgressSpinner.Appearance.Options.UseBackColor = true;
            this.silenceValidationProgressSpinner.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.silenceValidationProgressSpinner.AppearanceCaption.Options.UseFont = true;
            this.silenceValidationProgressSpinner.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.silenceValidationProgressSpinner.AppearanceDescription.Options.UseFont = true;
            this.silenceValidationProgressSpinner.Caption = "Bitte Warten";
            this.silenceValidationProgressSpinner.Description = "Validiere XML Datei";
            this.silenceValidationProgressSpinner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.silenceValidationProgressSpinner.ImageHorzOffset = 20;
            this.silenceValidationProgressSpinner.Location = new System.Drawing.Point(0, 0);
            this.silenceValidationProgressSpinner.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.silenceValidationProgressSpinner.Name = "silenceValidationProgressSpinner";
            this.silenceValidationProgressSpinner.Size = new System.Drawing.Size(344, 112);
            this.silenceValidationProgressSpinner.TabIndex = 0;
            this.silenceValidationProgressSpinner.Text = "progressPanel2";
            // 
            // SilenceValidationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "SilenceValidationUserControl";
            this.Size = new System.Drawing.Size(344, 112);
            ((System.ComponentModel.ISupportInitialize)(this.svgSucceededImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgErrorImg)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSelectValidationVer.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.SvgImageBox svgSucceededImg;
        private DevExpress.XtraEditors.SvgImageBox svgErrorImg;
        private DevExpress.XtraEditors.LabelControl labelValidationResult;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraWaitForm.ProgressPanel silenceValidationProgressSpinner;
        private DevExpress.XtraEditors.SimpleButton btnShowValidationError;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxSelectValidationVer;
        private System.Windows.Forms.Panel hideValidationElementsPanel;
    }
}
