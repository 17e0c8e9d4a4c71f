/*
 * Writes lists of objects to CSV text and reads them back, using reflection over the public
 * properties of T. Writing runs from ToCsv or ToSortedCsv into CreateCsvString, which adds a
 * header from CreateCsvHeaderString and one line per object from ToCsvFields. Reading runs from
 * ModelsFromCsv, which maps header names to cell indices through CSVColumnAttribute. It then
 * splits each later line with LineToPropertiesArray and builds each object in GetModel, which
 * needs T to be creatable by Activator.CreateInstance, such as a type with a public parameterless
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Bite.Extensions.CSV
{
    public static class CSVExtensions
    {
        /// <summary>
        /// Called on each non-null property value before quoting; the ToString of its result is
        /// what gets written.
        /// </summary>
        public delegate string FormatCellValue(object value);
        public delegate TCellType FormattedCellValueRead<TCellType>(object value);


        /// <summary>
        /// Columns follow the order GetProperties returns, not CSVColumnAttribute.Sort. Every line,
        /// the last included, ends with Environment.NewLine.
        /// </summary>
        public static string ToCsv<T>(this IEnumerable<T> objectlist, string separator, FormatCellValue formatCellValue = null, bool disableHeader = false)
        {
            var properties = typeof(T).GetProperties().Where(x => !x.GetCustomAttributes(typeof(CSVIgnoreAttribute), false).Any()).ToArray();

            return CreateCsvString(properties, separator, objectlist, formatCellValue, disableHeader);            
        }        

        public static IEnumerable<T> ModelsFromCsv<T>(this string csv, string separator
                            , IEnumerable<ICellValueReader> valueReaders = null, string dataQuotation = null)
        {
            var properties = typeof(T).GetProperties().Where(x => !x.GetCustomAttributes(typeof(CSVIgnoreAttribute), false).Any()).ToArray();
            // Lines are split on Windows and Unix line breaks and empty lines are dropped. The
            // first remaining line must be the header.
            var lines = csv.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Header names are split without quote handling and must equal an attribute Name
            // exactly, case included. An empty csv leaves no lines, so lines[0] throws
            // IndexOutOfRangeException.
            var columns = lines[0].Split(new string[] { separator }, StringSplitOptions.None);
            // Every property that is not ignored needs a CSVColumnAttribute, or First() throws. A
            // property whose name is missing from the header is not read.
            var csvIndexToProperty = properties.Select(x => new KeyValuePair<int, PropertyInfo>(
                    Array.IndexOf(columns, (x.GetCustomAttributes(typeof(CSVColumnAttribute), false).First() as CSVColumnAttribute).Name), x)).Where(x => x.Key >= 0).ToDictionary(x => x.Key, x => x.Value);

            List<T> list = new List<T>();
            // Starts at 1 to skip the header; a csv holding only a header gives an empty list.
            for (int i = 1; i < lines.Length; i++)
                list.Add(GetModel<T>(LineToPropertiesArray(lines[i], separator, dataQuotation), separator, dataQuotation, csvIndexToProperty, valueReaders));
                
            return list;
        }

        /// <summary>
        /// The keys of propertiesToCSVIndexes are cell indices into line, so a row with fewer cells
        /// than the largest key throws IndexOutOfRangeException.
        /// </summary>
        public static T GetModel<T>(string[] line, string separator, string dataQuotation, Dictionary<int, PropertyInfo> propertiesToCSVIndexes, IEnumerable<ICellValueReader> valueReaders = null)
        {
            // The first character of the separator is trimmed from both ends of every cell, and
            // then the quote character is trimmed as well; a doubled quote inside stands for one.
            // Both must be single characters for Convert.ToChar.
            line = line.Select(x => x.Trim(Convert.ToChar(separator))).ToArray();
            if (!string.IsNullOrWhiteSpace(dataQuotation))
                line = line.Select(x => x.Length > 1 && x.StartsWith(dataQuotation) && x.EndsWith(dataQuotation)
                    ? x.Substring(1, x.Length - 2).Replace(dataQuotation + dataQuotation, dataQuotation) : x.Trim(Convert.ToChar(dataQuotation))).ToArray();

            T csvObj = Activator.CreateInstance<T>();
            foreach (var i in propertiesToCSVIndexes.Keys)
            {
                var propertyInfo = propertiesToCSVIndexes[i];
                object val;
                // A reader is used only when its CellType equals the property type exactly, so a
                // DateTime? reader does not serve a DateTime property; among several matches the
                // first wins.
                if (valueReaders != null && valueReaders.Any(x => x.CellType == propertyInfo.PropertyType))
                    val = valueReaders.First(x => x.CellType == propertyInfo.PropertyType).ReadValue(line[i]);
                else
                    val = Convert.ChangeType(line[i], propertyInfo.PropertyType);
                propertyInfo.SetValue(csvObj, val, null);
            }            
            return csvObj;
        }

        /// <summary>
        /// Splits one line into raw cells, keeping quotes for GetModel to strip; stepping one past
        /// a separator assumes it is one character. With separator , and quote ", the line a,"x,y",
        /// yields a, "x,y" and an empty last cell.
        /// </summary>
        private static string[] LineToPropertiesArray(string line, string separator, string dataQuotation)
        {
            List<string> list = new List<string>();
            int position = 0;
            while (position < line.Length)
            {
                var posStart = position;

                // A separator right at the start position means an empty cell, as in the middle of
                // a,,b.
                if (line.IndexOf(separator, posStart) == posStart)
                {
                    list.Add(string.Empty);
                    position = posStart + 1;
                    continue;
                }

                var posEnd = line.IndexOf(separator, posStart + 1);
                if (posEnd == -1) posEnd = line.Length;
                // When a cell starts with the quote, it ends just after the closing quote; a
                // doubled quote inside does not close it, and a separator inside is kept.
                if (!string.IsNullOrWhiteSpace(dataQuotation))
                    if (line.Substring(posStart, posEnd - posStart).StartsWith(dataQuotation))
                    {
                        posEnd = line.IndexOf(dataQuotation, posStart + 1);
                        // A quote followed by another quote is an escaped pair, so the search
                        // resumes past it.
                        while (posEnd > 0 && string.CompareOrdinal(line, posEnd + 1, dataQuotation, 0, dataQuotation.Length) == 0)
                            posEnd = line.IndexOf(dataQuotation, posEnd + 2);
                        posEnd = posEnd + 1;
                    }
                list.Add(line.Substring(posStart, posEnd - posStart));
                position = posEnd + 1;
            }
            // The loop stops at the end of the text, so a trailing separator adds its empty last
            // cell here.
            if (line.EndsWith(separator)) list.Add(string.Empty);
            return list.ToArray();
        }

        /// <summary>
        /// A property without CSVColumnAttribute gets the key Convert.ToInt32(IsSpecialName), which
        /// is 0 for an ordinary property. OrderBy is stable, so ties keep reflection order.
        /// CSVIgnoreAttribute is not checked here.
        /// </summary>
        public static string ToSortedCsv<T>(this IEnumerable<T> objectlist, string separator)
        {
            var properties = typeof(T).GetProperties().OrderBy(f => f.GetCustomAttributes(typeof(CSVColumnAttribute), false).Any()
                                                ? (f.GetCustomAttributes(typeof(CSVColumnAttribute), false).First() as CSVColumnAttribute).Sort
                                                    : Convert.ToInt32(f.IsSpecialName)).ToArray();

            return CreateCsvString(properties, separator, objectlist);
        }

        /// <summary>
        /// The header is an empty string only when every property has a CSVColumnAttribute and none
        /// has ShowHeaders set. The second test runs only when all carry the attribute, so its cast
        /// is never null. Each header cell is the attribute Name or else the property name,
        /// unquoted.
        /// </summary>
        private static string CreateCsvHeaderString(PropertyInfo[] properties, string separator)
        {            
            if (properties.Any(x => x.GetCustomAttribute(typeof(CSVColumnAttribute), false) as CSVColumnAttribute == null) 
                || properties.Any(x => (x.GetCustomAttribute(typeof(CSVColumnAttribute), false) as CSVColumnAttribute).ShowHeaders))
            {
                var headers = properties.Select(f => f.GetCustomAttributes(typeof(CSVColumnAttribute), false).Any()
                                                ? (f.GetCustomAttributes(typeof(CSVColumnAttribute), false).First() as CSVColumnAttribute).Name
                                                    : f.Name).ToArray();

                return string.Join(separator, headers);
            }
            return string.Empty;
        }

        private static string CreateCsvString<T>(PropertyInfo[] properties, string separator, IEnumerable<T> objectlist, FormatCellValue formatCellValue = null, bool disableHeader = false)
        {                        
            StringBuilder csvData = new StringBuilder();

            if(!disableHeader)
            {
                var header = CreateCsvHeaderString(properties, separator);
                if (header != string.Empty)
                    csvData.AppendLine(header);
            }

            foreach (T o in objectlist)
                csvData.AppendLine(ToCsvFields(separator, properties, o, formatCellValue));

            return csvData.ToString();
        }

        /// <summary>
        /// With separator , the values 1, null and a,b give 1,,"a,b".
        /// </summary>
        private static string ToCsvFields(string separator, PropertyInfo[] properties, object o, FormatCellValue formatCellValue = null)
        {            
            StringBuilder line = new StringBuilder();

            foreach (PropertyInfo pi in properties)
            {
                object value = pi.GetValue(o, null);
                if (value != null)
                {
                    if (formatCellValue != null)
                        value = formatCellValue(value);
                    // A text holding the separator, a quote or a line break is quoted, its quotes
                    // doubled.
                    var text = value.ToString();
                    if (text.Contains(separator) || text.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0)
                        text = "\"" + text.Replace("\"", "\"\"") + "\"";
                    line.Append(text);
                }
                line.Append(separator);
            }
            // Removes the trailing separator. Null values become empty cells.
            if (properties.Length > 0)
                line.Remove(line.Length - separator.Length, separator.Length);
            return line.ToString();
        }
    }
}
