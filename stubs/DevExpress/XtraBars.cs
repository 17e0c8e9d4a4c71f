// Stand-in for DevExpress.XtraBars, XtraForm and the skin registration: the bar manager shows each
// bar as a tool strip in the dock control of its side. Written from its callers; no DevExpress
// code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A plain Windows Forms form with nothing added, unlike DevExpress's XtraForm, which paints
    /// its frame with the current skin.
    /// </summary>
    public class XtraForm : Form
    {
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>
    /// Skins are accepted; the stand-in has no look to change.
    /// </summary>
    public static class OfficeSkins
    {
        public static void Register() { }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        /// <summary>
        /// In this stub the name is only stored and no look changes, whereas in DevExpress setting
        /// the default skin name restyles the skinned controls.
        /// </summary>
        public string SkinName { get; set; }
    }
}

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom }
    public enum BarCanDockStyle { All, Bottom }
    public enum BarLinkUserDefines { None, PaintStyle }
    public enum BarItemPaintStyle { Standard, CaptionGlyph }
    public enum BarItemLinkAlignment { Default, Right }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs( BarItem item ) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler( object sender, ItemClickEventArgs e );

    public class ListItemClickEventArgs : EventArgs
    {
        public ListItemClickEventArgs( int index ) { Index = index; }
        public int Index { get; }
    }

    public delegate void ListItemClickEventHandler( object sender, ListItemClickEventArgs e );

    /// <summary>
    /// An item of the bars; its caption, glyph and Enabled show at once on every tool strip item
    /// made for it.
    /// </summary>
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> _shown = new List<ToolStripItem>();
        private string _caption;
        private bool _enabled = true;
        private Image _glyph;

        public BarItem()
        {
            Appearance = new AppearanceObject();
        }

        public string Caption {
            get { return _caption; }
            set { _caption = value; foreach( var item in _shown ) item.Text = value; }
        }

        public bool Enabled {
            get { return _enabled; }
            set { _enabled = value; foreach( var item in _shown ) item.Enabled = value; }
        }

        public Image Glyph {
            get { return _glyph; }
            set { _glyph = value; foreach( var item in _shown ) item.Image = value; }
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public BorderStyles Border { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public AppearanceObject Appearance { get; }
        public BarItemLinkAlignment Alignment { get; set; }

        internal ToolStripItem Show( string caption )
        {
            var item = CreateItem();
            item.Text = caption ?? Caption;
            item.Enabled = Enabled;
            item.Image = Glyph;
            if( Appearance.Font != null ) item.Font = Appearance.Font;
            if( !Appearance.BackColor.IsEmpty ) item.BackColor = Appearance.BackColor;
            if( Alignment == BarItemLinkAlignment.Right ) item.Alignment = ToolStripItemAlignment.Right;
            // In this stub an item shown under a link's own caption is not tracked, so later
            // Caption, Enabled or Glyph changes miss it. In DevExpress such changes reach every
            // link of the item.
            if( caption == null ) _shown.Add( item );
            return item;
        }

        protected virtual ToolStripItem CreateItem()
        {
            return new ToolStripLabel();
        }
    }

    public class BarStaticItem : BarItem
    {
    }

    public class BarButtonItem : BarItem
    {
        public event ItemClickEventHandler ItemClick;

        protected override ToolStripItem CreateItem()
        {
            var button = new ToolStripButton { TextImageRelation = TextImageRelation.ImageBeforeText };
            button.Click += ( s, e ) => ItemClick?.Invoke( this, new ItemClickEventArgs( this ) );
            return button;
        }
    }

    /// <summary>
    /// Drops down its strings; choosing one raises ListItemClick with its index.
    /// </summary>
    public class BarListItem : BarItem
    {
        public List<string> Strings { get; } = new List<string>();

        public bool ShowMenuCaption { get; set; }

        public event ListItemClickEventHandler ListItemClick;

        protected override ToolStripItem CreateItem()
        {
            var button = new ToolStripDropDownButton();
            button.DropDownOpening += ( s, e ) => {
                button.DropDownItems.Clear();
                for( int i = 0; i < Strings.Count; i++ ) {
                    int index = i;
                    button.DropDownItems.Add( Strings[i], null, ( o, a ) => ListItemClick?.Invoke( this, new ListItemClickEventArgs( index ) ) );
                }
            };
            button.DropDownItems.Add( "" );
            return button;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo( BarItem item ) : this( item, false ) { }

        public LinkPersistInfo( BarItem item, bool beginGroup )
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public LinkPersistInfo( BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle ) : this( item )
        {
            PaintStyle = paintStyle;
        }

        /// <summary>
        /// This stub drops userDefines, mostRecentlyUsed and width, which DevExpress keeps on the
        /// link. PaintStyle is stored but CreateStrip never applies it.
        /// </summary>
        public LinkPersistInfo( BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed, bool visible, int width ) : this( item, beginGroup )
        {
            Caption = caption;
            Visible = visible;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public string Caption { get; }
        public bool Visible { get; } = true;
        public BarItemPaintStyle PaintStyle { get; }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar : Component
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public ItemCollection<LinkPersistInfo> LinksPersistInfo { get; } = new ItemCollection<LinkPersistInfo>();
        public OptionsBar OptionsBar { get; } = new OptionsBar();

        internal ToolStrip CreateStrip()
        {
            var strip = new ToolStrip { Text = Text, GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Fill };
            foreach( LinkPersistInfo link in LinksPersistInfo ) {
                if( !link.Visible ) continue;
                if( link.BeginGroup ) strip.Items.Add( new ToolStripSeparator() );
                strip.Items.Add( link.Item.Show( link.Caption ) );
            }
            return strip;
        }
    }

    public class BarDockControl : Panel
    {
    }

    /// <summary>
    /// Once initialised, shows each bar as a tool strip in the dock control of its side.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager( IContainer container )
        {
            container.Add( this );
        }

        public ItemCollection<Bar> Bars { get; } = new ItemCollection<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Control Form { get; set; }
        public ItemCollection<BarItem> Items { get; } = new ItemCollection<BarItem>();
        public int MaxItemId { get; set; }
        public ItemCollection<RepositoryItem> RepositoryItems { get; } = new ItemCollection<RepositoryItem>();
        public Bar StatusBar { get; set; }

        public void BeginInit() { }

        /// <summary>
        /// In this stub bars appear only through this call, each strip built once. Bars or links
        /// added later never show, and a second call adds the strips again, whereas DevExpress
        /// keeps its bars in step with their collections.
        /// </summary>
        public void EndInit()
        {
            foreach( Bar bar in Bars ) {
                var side = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom
                    : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left
                    : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                var dock = DockControls.Find( d => d.Dock == side );
                if( dock == null ) continue;
                var strip = bar.CreateStrip();
                dock.Controls.Add( strip );
                if( side == DockStyle.Top || side == DockStyle.Bottom )
                    dock.Height = strip.PreferredSize.Height;
                else
                    dock.Width = strip.PreferredSize.Width;
            }
        }
    }
}
