// Stand-in for DevExpress.XtraGrid: a grid control that shows the rows and public properties of
// its data source in a DataGridView, with the caption and options of its grid view. Written from
// its callers; no DevExpress code.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        private BaseView _mainView;

        public GridControl()
        {
            Grid = new DataGridView {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                BackgroundColor = System.Drawing.SystemColors.Window
            };
            Caption = new Label { Dock = DockStyle.Top, Visible = false, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Height = 24 };
            Controls.Add( Grid );
            Controls.Add( Caption );
        }

        internal DataGridView Grid { get; }

        internal Label Caption { get; }

        public object DataSource {
            get { return Grid.DataSource; }
            set { Grid.DataSource = value; }
        }

        public BaseView MainView {
            get { return _mainView; }
            set { _mainView = value; if( value != null ) value.GridControl = this; }
        }

        public DevExpress.Utils.ItemCollection<BaseView> ViewCollection { get; } = new DevExpress.Utils.ItemCollection<BaseView>();

        public object MenuManager { get; set; }

        public void BeginInit() { }

        public void EndInit()
        {
            (MainView as GridView)?.Apply();
        }
    }

}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// A column of a grid view; the programs import its namespace.
    /// </summary>
    public class GridColumn
    {
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public virtual GridControl GridControl { get; set; }

        public string Name { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool ShowViewCaption { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public int BestFitMaxRowCount { get; set; } = -1;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    /// <summary>
    /// Its caption and options show on the grid control once applied (at EndInit and
    /// BestFitColumns).
    /// </summary>
    public class GridView : BaseView
    {
        public string ViewCaption { get; set; }

        public int DetailHeight { get; set; }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        internal void Apply()
        {
            if( GridControl == null ) return;
            GridControl.Caption.Text = ViewCaption;
            GridControl.Caption.Visible = OptionsView.ShowViewCaption;
            var grid = GridControl.Grid;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if( !OptionsSelection.EnableAppearanceFocusedRow ) {
                grid.DefaultCellStyle.SelectionBackColor = grid.DefaultCellStyle.BackColor.IsEmpty ? System.Drawing.SystemColors.Window : grid.DefaultCellStyle.BackColor;
                grid.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Index of the current row, -1 without one.
        /// </summary>
        public int FocusedRowHandle {
            get { return GridControl?.Grid.CurrentRow?.Index ?? -1; }
        }

        /// <summary>
        /// Sizes every column to its content.
        /// </summary>
        public void BestFitColumns()
        {
            Apply();
            if( GridControl != null )
                GridControl.Grid.AutoResizeColumns( DataGridViewAutoSizeColumnsMode.AllCells );
        }
    }
}
