// Stand-in for DevExpress.XtraWaitForm: a panel that shows a caption, a description and a running
// progress bar. Written from its callers; no DevExpress code.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : Panel
    {
        private readonly Label _caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 26 };
        private readonly Label _description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee, Height = 12 };

        public ProgressPanel()
        {
            Controls.Add( _bar );
            Controls.Add( _description );
            Controls.Add( _caption );
            Appearance = new AppearanceObject( this );
            AppearanceCaption = new AppearanceObject( _caption );
            AppearanceDescription = new AppearanceObject( _description );
        }

        public AppearanceObject Appearance { get; }
        public AppearanceObject AppearanceCaption { get; }
        public AppearanceObject AppearanceDescription { get; }

        public string Caption {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        public string Description {
            get { return _description.Text; }
            set { _description.Text = value; }
        }

        /// <summary>
        /// Space left of the caption, where the wait image stands.
        /// </summary>
        public int ImageHorzOffset {
            get { return Padding.Left; }
            set { Padding = new Padding( value, Padding.Top, Padding.Right, Padding.Bottom ); }
        }
    }
}
