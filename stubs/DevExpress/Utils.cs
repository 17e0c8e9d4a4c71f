// Stand-in for DevExpress.Utils: the enums, appearance objects and SVG image that the programs'
// designer code uses. Written from its callers; no DevExpress code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum Locations { Default, Top, Bottom, Left, Right }

    /// <summary>
    /// A list that designer code fills with AddRange.
    /// </summary>
    public class ItemCollection<T> : System.Collections.CollectionBase
    {
        public void AddRange( T[] items )
        {
            foreach( var item in items ) List.Add( item );
        }
    }

    public enum FormatType { None, DateTime, Custom }

    /// <summary>
    /// How a value is turned into text: FormatString applies unless FormatType is None.
    /// </summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        public string Format( object value )
        {
            if( value == null || value == DBNull.Value ) return "";
            if( FormatType == FormatType.None || string.IsNullOrEmpty( FormatString ) ) return Convert.ToString( value );
            return string.Format( "{0:" + FormatString + "}", value );
        }
    }

    /// <summary>
    /// What a saved layout restores; FullLayout replaces everything.
    /// </summary>
    public class OptionsLayoutBase
    {
        public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase();
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
    }

    /// <summary>
    /// Font and back colour go straight to the control that the appearance belongs to.
    /// </summary>
    public class AppearanceObject
    {
        private readonly Control _owner;
        private Font _font;
        private Color _backColor;

        public AppearanceObject( Control owner = null )
        {
            _owner = owner;
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public Font Font {
            get { return _font ?? _owner?.Font; }
            set { _font = value; if( _owner != null ) _owner.Font = value; }
        }

        public Color BackColor {
            get { return _backColor; }
            set { _backColor = value; if( _owner != null ) _owner.BackColor = value; }
        }
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>
    /// An SVG image kept as its text; read from resources through its type converter. The
    /// stand-in draws no SVG: the programs ship blank placeholders.
    /// </summary>
    [TypeConverter( typeof( SvgImageConverter ) )]
    public class SvgImage
    {
        public SvgImage( string svgText )
        {
            SvgText = svgText;
        }

        public string SvgText { get; }
    }

    public class SvgImageConverter : TypeConverter
    {
        public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
        {
            return sourceType == typeof( string ) || base.CanConvertFrom( context, sourceType );
        }

        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
            return value is string text ? new SvgImage( text ) : base.ConvertFrom( context, culture, value );
        }
    }
}
