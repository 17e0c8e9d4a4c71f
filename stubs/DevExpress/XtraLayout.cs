// Stand-in for DevExpress.XtraLayout: a layout control that places its items in a table, each
// control under its caption. Written from its callers; no DevExpress code.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>
    /// At EndInit the items of Root are laid out: in a table with the group's column and row
    /// definitions, each control docked under a label with its item's text.
    /// </summary>
    public class LayoutControl : UserControl, ISupportInitialize
    {
        public LayoutControlGroup Root { get; set; }

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public void BeginInit() { }

        public void EndInit()
        {
            if( Root == null ) return;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill };
            var columns = Root.OptionsTableLayoutGroup.ColumnDefinitions;
            var rows = Root.OptionsTableLayoutGroup.RowDefinitions;
            table.ColumnCount = System.Math.Max( 1, columns.Count );
            table.RowCount = System.Math.Max( 1, rows.Count );
            foreach( ColumnDefinition c in columns ) table.ColumnStyles.Add( new ColumnStyle( c.SizeType, (float) c.Width ) );
            foreach( RowDefinition r in rows ) table.RowStyles.Add( new RowStyle( r.SizeType, (float) r.Height ) );
            int next = 0;
            foreach( BaseLayoutItem baseItem in Root.Items ) {
                var item = baseItem as LayoutControlItem;
                // Nested groups and items without a control are skipped here, unlike DevExpress,
                // which shows nested groups with their own items.
                if( item == null || item.Control == null ) continue;
                var cell = new Panel { Dock = DockStyle.Fill };
                item.Control.Dock = DockStyle.Fill;
                cell.Controls.Add( item.Control );
                if( item.TextVisible ) {
                    var caption = new Label { Text = item.Text, AutoSize = false, Height = item.TextSize.Height + 6 };
                    caption.Dock = item.TextLocation == Locations.Left ? DockStyle.Left
                        : item.TextLocation == Locations.Bottom ? DockStyle.Bottom
                        : item.TextLocation == Locations.Right ? DockStyle.Right : DockStyle.Top;
                    cell.Controls.Add( caption );
                }
                // Regular mode stacks the items one per row in a single column and ignores
                // Location and Size, which DevExpress uses to place each item.
                if( Root.LayoutMode == LayoutMode.Table )
                    table.Controls.Add( cell, item.OptionsTableLayoutItem.ColumnIndex, item.OptionsTableLayoutItem.RowIndex );
                else
                    table.Controls.Add( cell, 0, next++ );
            }
            Controls.Add( table );
        }
    }

    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool TextVisible { get; set; } = true;
        public Point Location { get; set; }
        public Size Size { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class OptionsTableLayoutItem
    {
        public int ColumnIndex { get; set; }
        public int RowIndex { get; set; }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Locations TextLocation { get; set; }
        public Size TextSize { get; set; } = new Size( 100, 19 );
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
    }

    public class ColumnDefinition
    {
        public SizeType SizeType { get; set; }
        public double Width { get; set; }
    }

    public class RowDefinition
    {
        public SizeType SizeType { get; set; }
        public double Height { get; set; }
    }

    public class OptionsTableLayoutGroup
    {
        public ItemCollection<ColumnDefinition> ColumnDefinitions { get; } = new ItemCollection<ColumnDefinition>();
        public ItemCollection<RowDefinition> RowDefinitions { get; } = new ItemCollection<RowDefinition>();
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public ItemCollection<BaseLayoutItem> Items { get; } = new ItemCollection<BaseLayoutItem>();
        public LayoutMode LayoutMode { get; set; }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; } = new OptionsTableLayoutGroup();
        /// <summary>
        /// This is stored but never read when laying out, unlike DevExpress, where it hides the
        /// group's border.
        /// </summary>
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
    }
}

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutMode { Regular, Table }
}
