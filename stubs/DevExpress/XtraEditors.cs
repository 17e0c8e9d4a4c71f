// Stand-in for DevExpress.XtraEditors: each editor is the Windows Forms control that does the same
// work, with the members that the programs call. Written from its callers; no DevExpress code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    public class SimpleButtonImageOptions
    {
        private readonly ButtonBase _owner;

        public SimpleButtonImageOptions( ButtonBase owner )
        {
            _owner = owner;
        }

        public Image Image {
            get { return _owner.Image; }
            set { _owner.Image = value; _owner.ImageAlign = ContentAlignment.MiddleLeft; _owner.TextImageRelation = TextImageRelation.ImageBeforeText; }
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions = new SimpleButtonImageOptions( this );
        }

        public SimpleButtonImageOptions ImageOptions { get; }
    }

    /// <summary>
    /// Only Default and None exist here; DevExpress also has Horizontal and Vertical, which let the
    /// label grow in one direction.
    /// </summary>
    public enum LabelAutoSizeMode { Default, None }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode;

        public LabelControl()
        {
            Appearance = new AppearanceObject( this );
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; }

        public new LabelAutoSizeMode AutoSizeMode {
            get { return _autoSizeMode; }
            set { _autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; }
        }

        /// <summary>
        /// Draws the text clipped to the bounds, also where the label is lower than a line of its
        /// text, where Mono's Label draws nothing.
        /// </summary>
        protected override void OnPaint( PaintEventArgs e )
        {
            using( var brush = new SolidBrush( ForeColor ) )
                e.Graphics.DrawString( Text, Font, brush, Padding.Left, Padding.Top );
        }
    }

    public class MemoEdit : TextBox
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            Properties = new RepositoryItemMemoEdit( this );
        }

        public RepositoryItemMemoEdit Properties { get; }

        /// <summary>
        /// The controller is kept but never applied here, whereas in DevExpress a style controller
        /// sets the editor's appearance.
        /// </summary>
        public object StyleController { get; set; }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox( this );
        }

        public RepositoryItemComboBox Properties { get; }

        /// <summary>
        /// Raised for every change of SelectedIndex, also when code sets it.
        /// </summary>
        protected override void OnSelectedIndexChanged( EventArgs e )
        {
            base.OnSelectedIndexChanged( e );
            Properties.RaiseSelectedIndexChanged( this, e );
        }
    }

    public class SvgImageBox : Control, ISupportInitialize
    {
        /// <summary>
        /// The image is only stored: this control has no painting of its own, so it never shows,
        /// unlike the DevExpress SvgImageBox, which draws it.
        /// </summary>
        public SvgImage SvgImage { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, Simple, Office2003 }

    public enum ButtonPredefines { Combo }

    /// <summary>
    /// DevExpress also has DisableTextEditor, which this stub lacks.
    /// </summary>
    public enum TextEditStyles { Standard, HideTextEditor }

    public class EditorButton
    {
        public EditorButton( ButtonPredefines kind )
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    /// <summary>
    /// The items of a ComboBoxEdit, kept in the combo box itself.
    /// </summary>
    public class ComboBoxItemCollection
    {
        private readonly ComboBox _owner;

        public ComboBoxItemCollection( ComboBox owner )
        {
            _owner = owner;
        }

        public int Count { get { return _owner.Items.Count; } }

        public void AddRange( ICollection items )
        {
            foreach( var item in items ) _owner.Items.Add( item );
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemMemoEdit : RepositoryItem
    {
        private readonly TextBox _owner;
        private bool _useReadOnlyAppearance = true;

        public RepositoryItemMemoEdit( TextBox owner )
        {
            _owner = owner;
        }

        public bool ReadOnly {
            get { return _owner.ReadOnly; }
            set { _owner.ReadOnly = value; UseReadOnlyAppearance = _useReadOnlyAppearance; }
        }

        /// <summary>
        /// False keeps a read-only memo white like an editable one.
        /// </summary>
        public bool UseReadOnlyAppearance {
            get { return _useReadOnlyAppearance; }
            set {
                _useReadOnlyAppearance = value;
                if( _owner.ReadOnly && !value ) _owner.BackColor = SystemColors.Window;
            }
        }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private readonly ComboBox _owner;
        private TextEditStyles _textEditStyle;

        public RepositoryItemComboBox( ComboBox owner )
        {
            _owner = owner;
            Items = new ComboBoxItemCollection( owner );
        }

        public ComboBoxItemCollection Items { get; }

        public ItemCollection<EditorButton> Buttons { get; } = new ItemCollection<EditorButton>();

        public TextEditStyles TextEditStyle {
            get { return _textEditStyle; }
            set {
                _textEditStyle = value;
                _owner.DropDownStyle = value == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            }
        }

        public event EventHandler SelectedIndexChanged;

        internal void RaiseSelectedIndexChanged( object sender, EventArgs e )
        {
            SelectedIndexChanged?.Invoke( sender, e );
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
    }
}
