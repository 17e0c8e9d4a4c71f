using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Drawing.Imaging;
using System.Collections.Generic;

namespace Bite.Extensions
{
    public static class ConvertExtensions
    {
        /// <summary>
        /// Converts an Object to Int, if not possible it returns the fallback value
        /// </summary>
        /// <param name="value">An Object that could be null</param>
        /// <param name="fallbackValue">The int value if the object is not convertable to int</param>
        /// <returns></returns>
        public static int ToInt(this Object value, int fallbackValue = -1)
        {
            // A value of "7.5" cannot be parsed as an int and returns the fallback, not 7.
            int retValue;
            if (value == null || !int.TryParse(value.ToString(), out retValue))
                retValue = fallbackValue;
            return retValue;
        }

        /// <summary>
        /// Converts an Object to Int, if not possible it returns the fallback value
        /// </summary>
        /// <param name="value">The object that must be converted</param>
        /// <param name="FallbackValue">The value used if the conversion fails</param>
        /// <returns></returns>
        public static int? ToInt(this Object value, int? FallbackValue)
        {
            int retValue;
            if(value == null || !int.TryParse(value.ToString(), out retValue))
                return FallbackValue;
            return retValue;
        }

        /// <summary>
        /// Converts an object to DateTime
        /// </summary>
        /// <param name="value">The object that must be converted</param>
        /// <returns></returns>
        public static DateTime ToDateTime(this Object value)
        {
            DateTime retValue = DateTime.MinValue;
            // null, DBNull and zero all give DateTime.MinValue.
            if (!value.isValueNullOrZero())
                if (! DateTime.TryParse(value.ToString(), out retValue))
                    retValue = DateTime.MinValue;
            return retValue;
        }

        /// <summary>
        /// Converts an object to DateTime
        /// </summary>
        /// <param name="value">The object that must be converted</param>
        /// <param name="Fallback">The value used if the conversion fails</param>
        /// <returns></returns>
        public static DateTime ToDateTime(this Object value, DateTime Fallback)
        {
            DateTime retValue = DateTime.MinValue;
            if (!value.isValueNullOrZero())
                if (!DateTime.TryParse(value.ToString(), out retValue))
                    retValue = DateTime.MinValue;
            // MinValue stands for failure, so a real MinValue also returns Fallback.
            if (retValue == DateTime.MinValue)
                return Fallback;
            return retValue;
        }

        /// <summary>
        /// Converts an object to DateTime
        /// </summary>
        /// <param name="value">The object that must be converted</param>
        /// <param name="Fallback">The value used if the conversion fails</param>
        /// <returns></returns>
        public static DateTime? ToDateTime(this Object value, DateTime? Fallback)
        {
            DateTime retValue = DateTime.MinValue;
            if (!value.isValueNullOrZero())
                if (!DateTime.TryParse(value.ToString(), out retValue))
                    retValue = DateTime.MinValue;
            if (retValue == DateTime.MinValue)
                return Fallback;
            return retValue;
        }

        /// <summary>
        /// Checks if an object is DBValue or null or 0 or "0"
        /// </summary>
        /// <param name="value">The value that must be checked</param>
        /// <returns></returns>
        public static bool isValueNullOrZero(this Object value)
        {
            // True for null, DBNull, and for anything that parses to 0, such as 0, "0", "0.00" or
            // false-free numeric zero strings.
            return (value == DBNull.Value || value == null) ||
                    (value.ToInt(-1) == 0 ||
                     value.ToDecimal(-1) == 0);
        }

        /// <summary>
        /// Converts an object to decimal, if the conversion is not possible it returns the fallback value
        /// </summary>
        /// <param name="value">Te object that must be converted</param>
        /// <param name="FallbackValue">The value that used if the conversion is not possible</param>
        /// <returns></returns>
        public static decimal? ToDecimal(this Object value, decimal? FallbackValue)
        {
            decimal retValue;
            if (value == null || !decimal.TryParse(value.ToString(), out retValue))
                return FallbackValue;
            return retValue;
        }

        /// <summary>
        /// Converts an object to decimal, if the conversion is not possible it returns the fallback value
        /// </summary>
        /// <param name="value">The object that must be converted</param>
        /// <param name="fallbackValue">The value that used if the conversion is not possible</param>
        /// <returns></returns>
        public static decimal ToDecimal(this Object value, decimal fallbackValue = -1)
        {
            decimal retValue;
            if (value == null || !decimal.TryParse(value.ToString(), out retValue))
                retValue = fallbackValue;
            return retValue;
        }

        /// <summary>
        /// Checks if an object is DBValue or null or 0 or "0"
        /// </summary>
        /// <param name="value">The value that must be checked</param>
        /// <returns></returns>
        public static bool IsValueNullOrZero(this Object value)
        {
            return ((value == DBNull.Value) || (value == null)) ||
                    ((value.ToInt(-1) == 0) ||
                     (value.ToDecimal(-1) == 0));
        }

        #region Extensions Befor Clean UP methods not used

        /// <summary>
        /// Value types are boxed copies already, so the cast returns a separate copy. Types that
        /// are neither cloneable nor value types throw.
        /// </summary>
        public static Object MakeCopyOf(Object x)
        {
            if (x is ICloneable)
            {
                return ((ICloneable)x).Clone();
            }
            else if (x is ValueType)
            {
                return (ValueType)x;
            }
            else
            {
                throw new NotSupportedException("object not cloneable");
            }
        }

        /// <summary>
        /// Checks if an object is DBValue or null or 0 or "0"
        /// </summary>
        /// <param name="value">The value that must be checked</param>
        /// <returns></returns>
        public static bool isEmptyString(this Object value)
        {
            // "0" counts as empty.
            bool result = value.isValueNullOrZero() || String.IsNullOrEmpty(value.ToString());
            return result;
        }

        public static string Truncate(this string source, int length)
        {
            // Throws on a null source.
            if (source.Length > length)
            {
                source = source.Substring(0, length);
            }
            return source;
        }

        /// <summary>
        /// Replaces illegal chars from a string that was choosen as file name 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="additionalInvalidChars">Additional chars that have to get replaced</param>
        /// <returns></returns>
        public static string ReplaceIllegalCharsFromFileName(this string filename, string additionalInvalidChars = "")
        {
            // Each additional char goes into the character class as its \u code, so ], \ and ^
            // stay plain chars.
            Regex r = new Regex("[\\\\/:*?\"<>|" + string.Concat(additionalInvalidChars.Select(c => "\\u" + ((int)c).ToString("x4"))) + "]");
            var result = r.Replace(filename, "_");
            return result;
        }

        /// <summary>
        /// Gets the cell value before any changes
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static Object oldCellValue(this DataRow row, string columnName)
        {
            if (!row.Table.Columns.Contains(columnName)) throw new Exception(String.Format("Column {0} doesn't exist in table!", columnName));
            System.Data.DataColumn column = row.Table.Columns[columnName];

            // New rows have no Original version and return the default value; deleted rows have
            // no Current version and return the Original one.
            if (!row.HasVersion(DataRowVersion.Original))
            {
                return row[column];
            }
            if (!row.HasVersion(DataRowVersion.Current))
            {
                return row[column, DataRowVersion.Original];
            }
            return row[column, DataRowVersion.Original];
        }

        /// <summary>
        /// Gets the proposed cell value
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static Object proposedCellValue(this DataRow row, string columnName)
        {
            if (!row.Table.Columns.Contains(columnName)) throw new Exception(String.Format("Column {0} doesn't exist in table!", columnName));
            System.Data.DataColumn column = row.Table.Columns[columnName];

            if (!row.HasVersion(DataRowVersion.Proposed))
            {
                return row[column];
            }
            if (!row.HasVersion(DataRowVersion.Current))
            {
                return row[column];
            }
            return row[column, DataRowVersion.Proposed];
        }

        /// <summary>
        /// extends Object type for converting objects to nullable values for sql querys with ms sql ce
        /// usage: PARAMETER = VALUE.ToDBNull()
        /// </summary>
        /// <param name="value">the value the user wants to convert to a nuullable value</param>
        /// <returns>returns a DBNull whick could be used when parsing the parameters for a sql query
        /// this is necessary because sql ce doesnt support the normal usage of c# nullable types
        /// </returns>
        public static DBNull ToDBNull(this object value)
        {
            // Always returns DBNull.Value, whatever value is.
            return DBNull.Value;
        }
        
        public static void AddOrAssign<X,Y>(this Dictionary<X,Y> dict, X key, Y value)
        {
            if (dict.ContainsKey(key))
                dict[key] = value;
            else
                dict.Add(key, value);
        }

        /// <summary>
        /// checks if value is midnight (0 and 0 minutes)
        /// </summary>
        public static bool IsMidnight(this DateTime value)
        {
            return value.Hour == 0 && value.Minute == 0;
        }

        public static byte[] imageToByteArray(this System.Drawing.Image imageIn)
        {
            using (Bitmap bmp = new Bitmap(imageIn))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        public static bool ToBool(this object value, bool FallbackValue = false)
        {
            // When parsing fails, TryParse overwrites retValue, so the fallback is set again.
            bool retValue = FallbackValue;
            if (value == null || !bool.TryParse(value.ToString(), out retValue))
                retValue = FallbackValue;
            return retValue;
        }

        public static double ToDouble(this object value, double FallbackValue = -1)
        {
            double retValue;
            if (value == null || !double.TryParse(value.ToString(), out retValue))
                retValue = FallbackValue;
            return retValue;
        }

        /// <summary>
        /// Rundungsprozess für Währung. Dieser Prozess ist für alle Währungen gleich.
        /// </summary>
        /// <param name="wert"></param> einzurundender Wert
        /// <param name="CurrencyRoundingFormat"></param> Angabe in welches Format gerundet werden soll
        /// <param name="convertionrate"></param> Auftragskurs der betreffenden Währung
        /// <returns></returns> Liefert den gerunden decimal-Wert zurück
        ///<seealso cref="LogBaseFunctions_G.cCodeHelper.GibRundungsFormatWaehrung(...)"/>
        /// <example>
        /// Sample for usage:
        /// <code>ekEinzel.Mengenpreis = ekEinzel.Mengenpreis.ProcessCurrency();</code>
        /// </example>
        public static decimal ProcessCurrency(this decimal value, string CurrencyRoundingFormat, decimal convertionrate)
        {
            // An empty format means two decimals.
            if (CurrencyRoundingFormat == string.Empty) CurrencyRoundingFormat = "0.00";

            if (CurrencyRoundingFormat == "0.05")
            {
                //mit dem Konvertierungskurs multiplizieren
                if (convertionrate != 0)
                    value *= convertionrate;

                
                // Rounds to the nearest 0.05: 12.37 × 20 = 247.4, which rounds to 247, and 247 ×
                // 0.05 = 12.35.
                value = Math.Round(value * 20.0m ,MidpointRounding.AwayFromZero) * 0.05m;
                return value;
            }

            // The number of characters after the dot sets the decimals: "0.000" rounds to 3
            // places. A format with no dot throws, after the rate has already been applied.
            string[] splittedFormat = CurrencyRoundingFormat.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

            //mit dem Konvertierungskurs multiplizieren
            if (convertionrate != 0)
                value *= convertionrate;

            if (splittedFormat.Length > 1)
                value = Math.Round(value, splittedFormat[1].Length, MidpointRounding.AwayFromZero);
            else
                throw new Exception("Währungsformat (" + CurrencyRoundingFormat + ") hat nicht erwartete Syntax (z. B. 0.00)");

            return value;
        }

      

        public static float ToFloat(this object value, float FallbackValue = -1)
        {
            float retValue;
            if (value == null || !float.TryParse(value.ToString(), out retValue))
                retValue = FallbackValue;
            return retValue;
        }

        public static DateTime? ToDateTimeNullable(this Object value)
        {
            if (value.isValueNullOrZero()) return null;
            DateTime retValue = DateTime.MinValue;
            // This repeats the check above and is always true here.
            if (!value.isValueNullOrZero())
                if (!System.DateTime.TryParse(value.ToString(), out retValue))
                    retValue = DateTime.MinValue;
            return retValue;
        }

        /// <summary>
        /// Get next week day for currentDay. 
        /// DateTime.DayOfWeek  0 - Sunday, 1 - Monday, 2 - Tuesday, 3 - Wednesday, 4 - Thursday, 5 - Friday,  6 - Saturday.
        /// </summary>
        /// <returns></returns>
        public static int GetNextWeekDay(int currentDay, int desiredDay)
        {
            // Number of days forward to desiredDay: from 5 (Friday) to 1 (Monday) is 7 - 4 = 3,
            // and the same day gives 0.
            return (currentDay - desiredDay > 0) ? 7 - (currentDay - desiredDay) : Math.Abs(currentDay - desiredDay);
        }

        public static int GenerateKeyFromDate(DateTime date)
        {
            // yyyymmdd as an int: 15 March 2024 gives 20240315.
            int key = date.Year*10000;
            key += date.Month * 100;
            key += date.Day;
            return key;
        }

        public static string GenerateCompleteKeyFromDate(DateTime date, string typ, int id)
        {
            int key = date.Year * 10000;
            key += date.Month * 100;
            key += date.Day;
            // The parts are joined with no separator, so different typ and id pairs can produce
            // the same text.
            return string.Format( "{0}{1}{2}", key, typ, id );
        }

        public static string Replace( this string source, string oldValue, string newValue, StringComparison comparisonType )
        {
            // An empty oldValue would match at every position, so the source is returned
            // unchanged.
            if( source.Length == 0 || oldValue.Length == 0 )
                return source;

            StringBuilder result = new StringBuilder();
            int startingPos = 0;
            int nextMatch;
            while( ( nextMatch = source.IndexOf( oldValue, startingPos, comparisonType ) ) > -1 ) {
                result.Append( source, startingPos, nextMatch - startingPos );
                result.Append( newValue );
                // The search continues after the replaced text, so a match inside newValue is
                // never replaced.
                startingPos = nextMatch + oldValue.Length;
            }
            result.Append( source, startingPos, source.Length - startingPos );

            return result.ToString();
        }



        /// <summary>
        /// Converts a System.Color to RGB values seperated by comma
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public static string ColorToStringHTML(this System.Drawing.Color col)
        {
            return string.Format( "{0},{1},{2}", col.R, col.G, col.B );            
        }

        public static string ColorToHexHTML(this System.Drawing.Color col)
        {
                return string.Format("#{0:x2}{1:x2}{2:x2}", col.R, col.G, col.B);           
        }

        public static string ColorToString(this System.Drawing.Color col)
        {
            if (col.IsKnownColor)
            {
                return col.Name;
            }
            else
            {
                // Unknown colours are written as R;G;B, which StringToColor reads back.
                return string.Format("{0};{1};{2}", col.R, col.G, col.B);
            }
        }

        public static Color AverageColor(Color col1, Color col2)
        {
            int red = (col1.R + col2.R) /2;
            int green = (col1.G + col2.G) /2;
            int blue = (col1.B + col2.B) / 2;

            // The alpha of both colours is dropped, so the result is opaque.
            return Color.FromArgb(red, green, blue);

        }
        public static Color StringToColor(string str)
        {
            if (str != null && str.Contains(";"))
            {
                string[] rgb = str.Split(new char[] { ';'});
                // Anything other than three parts gives black; a part that is not a number throws
                // FormatException.
                if (rgb.Length == 3)
                {
                    int r = Convert.ToInt32(rgb[0]);                    
                    int g = Convert.ToInt32(rgb[1]);
                    int b = Convert.ToInt32(rgb[2]);
                    
                    return Color.FromArgb(r, g, b);
                }
                else
                    return Color.Black;

            }
            else if (str != null && str != string.Empty)
            {
                // An unknown name gives a colour whose ARGB values are all zero.
                return Color.FromName(str);
            }
            else
            {
                return Color.Transparent;
            }
        }

        public static Color CalulateSelectionColor(Color col, Color selcol, int percentage = 15)
        {
            // Weighted mean that leans towards col: with 15, each channel is (col + 0.15·sel) /
            // 1.15.
            double alpha = percentage / 100f;
            int b = (int)Math.Truncate((col.B + selcol.B * alpha) / (1 + alpha));
            int g = (int)Math.Truncate((col.G + selcol.G * alpha) / (1 + alpha));
            int r = (int)Math.Truncate((col.R + selcol.R * alpha) / (1 + alpha));

            return Color.FromArgb( r, g, b );
        }

        public static Color CalculateForeColor( Color col )
        {
            // Dark backgrounds (a channel mean below 120) get white text.
            if( ( col.R + col.G + col.B ) / 3 < 120 )
                return Color.White;
            return Color.Black;
        }

        #endregion
    }
}
