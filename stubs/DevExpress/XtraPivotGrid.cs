// Stand-in for DevExpress.XtraPivotGrid and DevExpress.Data.PivotGrid: a pivot grid that computes
// its cells from a DataTable and its fields and shows them in a DataGridView; layouts are saved
// as XML; a print preview shows the cells. Written from its callers; no DevExpress code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;

namespace DevExpress.Data.PivotGrid
{
    /// <summary>
    /// Only three summary types exist here; DevExpress also offers Average, Min, Max and others.
    /// </summary>
    public enum PivotSummaryType { Sum, Count, Custom }
}

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
    public enum PivotGroupInterval { Default, DateDayOfWeek, DateMonth, DateQuarter, DateYear, Alphabetical, Numeric, Custom }
    public enum PivotSortOrder { Ascending, Descending }
    public enum PivotGridScrolling { Control, CellsArea }

    public class PivotGridField
    {
        public PivotArea Area { get; set; } = PivotArea.FilterArea;
        public int AreaIndex { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public PivotGroupInterval GroupInterval { get; set; }
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo ValueFormat { get; } = new FormatInfo();
        public string EmptyCellText { get; set; } = "";
        public PivotSummaryType SummaryType { get; set; }
        public PivotSortOrder SortOrder { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }

    /// <summary>
    /// The fields of a pivot grid; any change computes the pivot again.
    /// </summary>
    public class PivotGridFieldCollection : CollectionBase
    {
        private readonly PivotGridControl _owner;

        public PivotGridFieldCollection( PivotGridControl owner )
        {
            _owner = owner;
        }

        public void Add( PivotGridField field )
        {
            List.Add( field );
        }

        protected override void OnClearComplete() { _owner.Compute(); }
        protected override void OnInsertComplete( int index, object value ) { _owner.Compute(); }
        protected override void OnRemoveComplete( int index, object value ) { _owner.Compute(); }
    }

    public class PivotDrillDownDataRow
    {
        private readonly DataRow _row;

        public PivotDrillDownDataRow( DataRow row )
        {
            _row = row;
        }

        /// <summary>
        /// The row's value of the named column; null for DBNull or a column it lacks.
        /// </summary>
        public object this[string fieldName] {
            get {
                if( !_row.Table.Columns.Contains( fieldName ) || _row[fieldName] == DBNull.Value ) return null;
                return _row[fieldName];
            }
        }
    }

    public class PivotDrillDownDataSource : IEnumerable
    {
        private readonly List<PivotDrillDownDataRow> _rows;

        public PivotDrillDownDataSource( IEnumerable<DataRow> rows )
        {
            _rows = rows.Select( r => new PivotDrillDownDataRow( r ) ).ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return _rows.GetEnumerator();
        }
    }

    public class PivotGridCustomSummaryEventArgs : EventArgs
    {
        private readonly IEnumerable<DataRow> _rows;

        public PivotGridCustomSummaryEventArgs( PivotGridField dataField, IEnumerable<DataRow> rows )
        {
            DataField = dataField;
            _rows = rows;
        }

        public PivotGridField DataField { get; }
        public string FieldName { get { return DataField.FieldName; } }
        public object CustomValue { get; set; }

        public PivotDrillDownDataSource CreateDrillDownDataSource()
        {
            return new PivotDrillDownDataSource( _rows );
        }
    }

    public delegate void PivotGridCustomSummaryEventHandler( object sender, PivotGridCustomSummaryEventArgs e );

    public class PivotCustomGroupIntervalEventArgs : EventArgs
    {
        public PivotCustomGroupIntervalEventArgs( PivotGridField field, object value )
        {
            Field = field;
            Value = value;
            GroupValue = value;
        }

        public PivotGridField Field { get; }
        public object Value { get; }
        public object GroupValue { get; set; }
    }

    public delegate void PivotCustomGroupIntervalEventHandler( object sender, PivotCustomGroupIntervalEventArgs e );

    public class PivotCellDisplayTextEventArgs : EventArgs
    {
        public PivotCellDisplayTextEventArgs( PivotGridField dataField, object value, string displayText )
        {
            DataField = dataField;
            Value = value;
            DisplayText = displayText;
        }

        public PivotGridField DataField { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void PivotCellDisplayTextEventHandler( object sender, PivotCellDisplayTextEventArgs e );

    public class OptionsColumnLayout
    {
        public bool RemoveOldColumns { get; set; } = true;
        public bool AddNewColumns { get; set; } = true;
    }

    public class OptionsLayoutPivotGrid : OptionsLayoutBase
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    public class PivotGridOptionsBehavior
    {
        public PivotGridScrolling HorizontalScrolling { get; set; }
    }

    public class PivotPageSettings
    {
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public bool Landscape { get; set; }
    }

    public class PivotGridOptionsPrint
    {
        public PivotPageSettings PageSettings { get; } = new PivotPageSettings();
        public bool PrintUnusedFilterFields { get; set; } = true;
        public DefaultBoolean PrintFilterHeaders { get; set; }
        public DefaultBoolean PrintDataHeaders { get; set; }
    }

    /// <summary>
    /// Computes the pivot of DataSource whenever it or the fields change: rows grouped by the row
    /// fields, columns by the column fields, one cell per data field, with grand totals.
    /// </summary>
    public class PivotGridControl : UserControl, ISupportInitialize
    {
        /// <summary>
        /// The grand-total caption is this fixed text, while DevExpress takes it from its
        /// localizer.
        /// </summary>
        private const string Total = "Gesamtergebnis";
        private readonly DataGridView _grid;
        private object _dataSource;

        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection( this );
            _grid = new DataGridView {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                BackgroundColor = SystemColors.Window
            };
            Controls.Add( _grid );
        }

        public PivotGridFieldCollection Fields { get; }
        /// <summary>
        /// The scrolling mode is stored but never read here, so it has no effect, unlike
        /// DevExpress.
        /// </summary>
        public PivotGridOptionsBehavior OptionsBehavior { get; } = new PivotGridOptionsBehavior();
        public PivotGridOptionsPrint OptionsPrint { get; } = new PivotGridOptionsPrint();

        public object DataSource {
            get { return _dataSource; }
            set { _dataSource = value; Compute(); }
        }

        public event PivotGridCustomSummaryEventHandler CustomSummary;
        public event PivotCustomGroupIntervalEventHandler CustomGroupInterval;
        public event PivotCellDisplayTextEventHandler CustomCellDisplayText;

        public void BeginInit() { }
        public void EndInit() { }

        private List<PivotGridField> InArea( PivotArea area )
        {
            var fields = Fields.Cast<PivotGridField>().ToList();
            return fields.Where( f => f.Area == area ).OrderBy( f => f.AreaIndex ).ThenBy( f => fields.IndexOf( f ) ).ToList();
        }

        private object GroupValue( PivotGridField field, DataRow row )
        {
            object value = row.Table.Columns.Contains( field.FieldName ) ? row[field.FieldName] : null;
            if( value == DBNull.Value ) value = null;
            switch( field.GroupInterval ) {
                case PivotGroupInterval.DateYear: return value is DateTime y ? (object) y.Year : value;
                case PivotGroupInterval.DateQuarter: return value is DateTime q ? (object) ( ( q.Month - 1 ) / 3 + 1 ) : value;
                case PivotGroupInterval.DateMonth: return value is DateTime m ? (object) m.Month : value;
                case PivotGroupInterval.DateDayOfWeek: return value is DateTime d ? (object) d.DayOfWeek : value;
                case PivotGroupInterval.Alphabetical: return value == null ? null : Convert.ToString( value ).Substring( 0, Math.Min( 1, Convert.ToString( value ).Length ) ).ToUpper();
                case PivotGroupInterval.Custom:
                    var args = new PivotCustomGroupIntervalEventArgs( field, value );
                    CustomGroupInterval?.Invoke( this, args );
                    return args.GroupValue;
                // Numeric falls through to here and groups by the plain value, unlike DevExpress,
                // which groups numbers into ranges of a set width.
                default: return value;
            }
        }

        private static string ValueText( PivotGridField field, object value )
        {
            if( value == null ) return "";
            switch( field.GroupInterval ) {
                case PivotGroupInterval.DateMonth: return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName( (int) value );
                case PivotGroupInterval.DateDayOfWeek: return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName( (DayOfWeek) value );
                case PivotGroupInterval.DateQuarter: return "Quartal " + value;
            }
            return field.ValueFormat.Format( value );
        }

        private static int CompareValues( object a, object b )
        {
            if( a == null || b == null ) return a == null ? ( b == null ? 0 : -1 ) : 1;
            if( a.GetType() == b.GetType() && a is IComparable comparable ) return comparable.CompareTo( b );
            return string.Compare( Convert.ToString( a ), Convert.ToString( b ), StringComparison.CurrentCulture );
        }

        /// <summary>
        /// The distinct keys of the rows over the given fields, sorted field by field.
        /// </summary>
        private List<object[]> Keys( List<DataRow> rows, List<PivotGridField> fields, Dictionary<DataRow, object[]> keyOf )
        {
            var keys = new List<object[]>();
            foreach( var row in rows ) {
                var key = fields.Select( f => GroupValue( f, row ) ).ToArray();
                keyOf[row] = key;
                if( !keys.Any( k => k.SequenceEqual( key ) ) ) keys.Add( key );
            }
            keys.Sort( ( a, b ) => {
                for( int i = 0; i < fields.Count; i++ ) {
                    int c = CompareValues( a[i], b[i] );
                    if( c != 0 ) return fields[i].SortOrder == PivotSortOrder.Descending ? -c : c;
                }
                return 0;
            } );
            return keys;
        }

        private object Summary( PivotGridField dataField, List<DataRow> rows )
        {
            if( dataField.SummaryType == PivotSummaryType.Custom ) {
                var args = new PivotGridCustomSummaryEventArgs( dataField, rows );
                CustomSummary?.Invoke( this, args );
                return args.CustomValue;
            }
            if( rows.Count == 0 ) return null;
            if( dataField.SummaryType == PivotSummaryType.Count ) return rows.Count;
            if( !rows[0].Table.Columns.Contains( dataField.FieldName ) ) return null;
            var values = rows.Select( r => r[dataField.FieldName] ).Where( v => v != DBNull.Value ).ToList();
            return values.Count == 0 ? null : (object) values.Sum( v => Convert.ToDecimal( v ) );
        }

        private string CellText( PivotGridField dataField, object value, bool hasRows )
        {
            string text = hasRows ? dataField.CellFormat.Format( value ) : dataField.EmptyCellText;
            var args = new PivotCellDisplayTextEventArgs( dataField, value, text );
            CustomCellDisplayText?.Invoke( this, args );
            return args.DisplayText;
        }

        /// <summary>
        /// Computes the pivot and shows it: one column per row field, then per column group (and
        /// the grand total) one column per data field.
        /// </summary>
        internal void Compute()
        {
            _grid.Columns.Clear();
            var table = _dataSource as DataTable;
            if( table == null ) return;
            var rowFields = InArea( PivotArea.RowArea );
            var columnFields = InArea( PivotArea.ColumnArea );
            var dataFields = InArea( PivotArea.DataArea );
            var rows = table.Rows.Cast<DataRow>().Where( r => r.RowState != DataRowState.Deleted ).ToList();
            var rowKeyOf = new Dictionary<DataRow, object[]>();
            var columnKeyOf = new Dictionary<DataRow, object[]>();
            var rowKeys = Keys( rows, rowFields, rowKeyOf );
            var columnKeys = Keys( rows, columnFields, columnKeyOf );
            // Only grand totals are added, with no subtotals for outer row or column fields.
            // Column groups become flat headers joined by " | " rather than the nested headers
            // that DevExpress draws.
            if( columnFields.Count > 0 ) columnKeys.Add( null );
            if( rowFields.Count > 0 ) rowKeys.Add( null );

            foreach( var field in rowFields ) _grid.Columns.Add( "r" + _grid.Columns.Count, field.Caption );
            foreach( var columnKey in columnKeys )
                foreach( var dataField in dataFields ) {
                    string group = columnKey == null ? Total : string.Join( " | ", columnKey.Select( ( v, i ) => ValueText( columnFields[i], v ) ) );
                    _grid.Columns.Add( "c" + _grid.Columns.Count, columnFields.Count == 0 ? dataField.Caption : group + " | " + dataField.Caption );
                }
            if( _grid.Columns.Count == 0 ) return;

            foreach( var rowKey in rowKeys ) {
                var cells = new List<string>();
                for( int i = 0; i < rowFields.Count; i++ )
                    cells.Add( rowKey == null ? ( i == 0 ? Total : "" ) : ValueText( rowFields[i], rowKey[i] ) );
                foreach( var columnKey in columnKeys ) {
                    var cellRows = rows.Where( r => ( rowKey == null || rowKeyOf[r].SequenceEqual( rowKey ) ) && ( columnKey == null || columnKeyOf[r].SequenceEqual( columnKey ) ) ).ToList();
                    foreach( var dataField in dataFields )
                        cells.Add( CellText( dataField, Summary( dataField, cellRows ), cellRows.Count > 0 ) );
                }
                _grid.Rows.Add( cells.ToArray() );
            }
        }

        public void SaveLayoutToXml( string path, OptionsLayoutBase options )
        {
            // This writes its own XML with six attributes per field and ignores options, so a
            // layout saved by DevExpress has another form.
            new XElement( "PivotGridLayout", Fields.Cast<PivotGridField>().Select( f => new XElement( "Field",
                new XAttribute( "Name", f.Name ?? "" ), new XAttribute( "FieldName", f.FieldName ?? "" ), new XAttribute( "Caption", f.Caption ?? "" ),
                new XAttribute( "Area", f.Area ), new XAttribute( "AreaIndex", f.AreaIndex ), new XAttribute( "SortOrder", f.SortOrder ) ) ) ).Save( path );
        }

        /// <summary>
        /// Applies a saved layout by field Name; the options say whether fields missing from the
        /// file are removed and fields only in the file are added.
        /// </summary>
        public void RestoreLayoutFromXml( string path, OptionsLayoutBase options )
        {
            var columns = ( options as OptionsLayoutPivotGrid )?.Columns ?? new OptionsColumnLayout();
            var saved = XElement.Load( path ).Elements( "Field" ).ToList();
            var fields = Fields.Cast<PivotGridField>().ToList();
            var result = columns.RemoveOldColumns ? new List<PivotGridField>() : new List<PivotGridField>( fields );
            foreach( var element in saved ) {
                var field = fields.FirstOrDefault( f => f.Name == (string) element.Attribute( "Name" ) );
                if( field == null ) {
                    if( !columns.AddNewColumns ) continue;
                    field = new PivotGridField { Name = (string) element.Attribute( "Name" ) };
                }
                field.FieldName = (string) element.Attribute( "FieldName" );
                field.Caption = (string) element.Attribute( "Caption" );
                field.Area = (PivotArea) Enum.Parse( typeof( PivotArea ), (string) element.Attribute( "Area" ) );
                field.AreaIndex = (int) element.Attribute( "AreaIndex" );
                field.SortOrder = (PivotSortOrder) Enum.Parse( typeof( PivotSortOrder ), (string) element.Attribute( "SortOrder" ) );
                if( !result.Contains( field ) ) result.Add( field );
            }
            Fields.Clear();
            foreach( var field in result ) Fields.Add( field );
        }

        /// <summary>
        /// Shows the pivot's cells on the page settings of OptionsPrint in a print preview.
        /// </summary>
        public void ShowPrintPreview()
        {
            using( var preview = new PivotPrintPreview( _grid, OptionsPrint.PageSettings ) )
                preview.ShowDialog( FindForm() );
        }
    }

    /// <summary>
    /// A print preview of the pivot's cells: the pages are drawn at 100 dpi on A4, so no printer is
    /// needed to see them.
    /// </summary>
    public class PivotPrintPreview : Form
    {
        public PivotPrintPreview( DataGridView grid, PivotPageSettings settings )
        {
            Text = "Druckvorschau";
            Size = new Size( 900, 700 );
            PageSettings = settings;
            var pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
            Controls.Add( pages );
            // PaperKind is not read: the page is always A4, and Landscape only swaps its sides,
            // unlike DevExpress, which prints on the chosen paper.
            var size = settings.Landscape ? new Size( 1169, 827 ) : new Size( 827, 1169 );
            int next = 0;
            using( var font = new Font( FontFamily.GenericSansSerif, 8 ) )
                do {
                    var page = new Bitmap( size.Width, size.Height );
                    using( var graphics = Graphics.FromImage( page ) ) {
                        graphics.Clear( Color.White );
                        var margins = new Rectangle( 50, 50, size.Width - 100, size.Height - 100 );
                        float y = margins.Top, width = margins.Width / (float) Math.Max( 1, grid.Columns.Count ), height = font.GetHeight( graphics ) + 4;
                        for( int c = 0; c < grid.Columns.Count; c++ )
                            graphics.DrawString( grid.Columns[c].HeaderText, font, Brushes.Black, new RectangleF( margins.Left + c * width, y, width, height ) );
                        y += height;
                        while( next < grid.Rows.Count && y + height <= margins.Bottom ) {
                            for( int c = 0; c < grid.Columns.Count; c++ )
                                graphics.DrawString( Convert.ToString( grid.Rows[next].Cells[c].Value ), font, Brushes.Black, new RectangleF( margins.Left + c * width, y, width, height ) );
                            y += height;
                            next++;
                        }
                    }
                    pages.Controls.Add( new PictureBox { Image = page, Size = new Size( size.Width / 2, size.Height / 2 ), SizeMode = PictureBoxSizeMode.Zoom, Margin = new Padding( 10 ) } );
                } while( next < grid.Rows.Count );
        }

        public PivotPageSettings PageSettings { get; }
    }
}
