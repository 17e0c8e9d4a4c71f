/*
 * Exercises the Bite extension helpers: CSV writing and reading through models whose properties
 * carry CSVColumn attributes, value conversion and padding, dictionary and DataRow helpers, date
 * arithmetic, XML serialisation, the session organisation filters and the test-dialog hooks. Each
 * fact builds its own input and checks results only through public calls. The session fact sets
 * static SessionData properties, which stay set for any later test in the same process. CsvLine
 * feeds the CSV fact and Invoice the XML fact.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Bite.Extensions;
using Bite.Extensions.CSV;
using Bite.Extensions.CSV.ValueReaders;
using Bite.FrameworkMVP.Exstensions;
using Ralrorio.Common;
using Xunit;

namespace Tests.Bite
{
    /// <summary>
    /// The CSVColumn attributes give each column a position and a header text, which differ from
    /// the order in which the properties are declared, so the two CSV writers can be told apart.
    /// </summary>
    public class CsvLine
    {
        [CSVColumn(2, "Datum")]
        public DateTime? Date { get; set; }
        [CSVColumn(1, "Name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// A plain model with public settable properties, as the XML round trip needs.
    /// </summary>
    public class Invoice
    {
        public string Number { get; set; }
        public decimal Total { get; set; }
    }

    public class ExtensionsTests
    {
        [Fact]
        public void CsvIsWrittenSortedAndReadBack()
        {
            var lines = new[] { new CsvLine { Name = "Anna", Date = new DateTime(2026, 1, 31) }, new CsvLine { Name = "Bert" } };
            // ToSortedCsv orders the columns by their CSVColumn index, so the header is Name then
            // Datum. The ToCsv calls below keep the declared property order, Date first.
            var csv = lines.ToSortedCsv(";");
            // RemoveEmptyEntries drops the empty piece after the final newline. That leaves
            // rows[0] as the header and rows[1] and rows[2] as the records, and the record without
            // a date ends in an empty cell.
            var rows = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Name;Datum", rows[0]);
            Assert.StartsWith("Bert;", rows[2]);

            var text = "Name;Datum" + Environment.NewLine + "Anna;31.01.2026" + Environment.NewLine + "Bert;";
            // Columns are matched to properties by their header text, and each value reader turns
            // cell text into a property value. Here dates are parsed with a day.month.year
            // pattern.
            var read = text.ModelsFromCsv<CsvLine>(";", new[] { new DateTimeValueReader("dd.MM.yyyy") }).ToList();
            Assert.Equal(new DateTime(2026, 1, 31), read[0].Date);
            // The empty date cell is expected back as DateTime.MinValue, not null, although the
            // property is nullable.
            Assert.Equal(DateTime.MinValue, read[1].Date);
            Assert.Equal("Bert", read[1].Name);
            // The delegate passed to ToCsv formats every cell. Because ToCsv keeps the declared
            // order, the ISO-style date comes before the name.
            Assert.Contains("2026-01-31;Anna", lines.ToCsv(";", v => v is DateTime d ? d.ToString("yyyy-MM-dd") : v.ToString()));

            // a cell holding the separator or quotes is quoted and read back whole; an empty header cell keeps the columns in place
            var quoted = new[] { new CsvLine { Name = "Meier; \"Anna\"" } }.ToCsv(";", disableHeader: true);
            // disableHeader leaves out the header row. The null date gives an empty first cell,
            // and the name, which holds the separator and quotes, is wrapped in quotes with each
            // inner quote doubled.
            Assert.Equal(";\"Meier; \"\"Anna\"\"\"" + Environment.NewLine, quoted);
            // Reading back needs a header naming both columns, written here in the same
            // date-then-name order. The last argument is the quote character, which keeps the
            // separator inside the cell part of a single field.
            Assert.Equal("Meier; \"Anna\"", ("Datum;Name" + Environment.NewLine + quoted).ModelsFromCsv<CsvLine>(";", new[] { new DateTimeValueReader("dd.MM.yyyy") }, "\"").Single().Name);
            // The middle column has an empty header, so its stray value is skipped. The date is
            // still found in the third column because matching goes by header text and not by
            // position.
            Assert.Equal(new DateTime(2026, 1, 31), ("Name;;Datum" + Environment.NewLine + "Anna;x;31.01.2026").ModelsFromCsv<CsvLine>(";", new[] { new DateTimeValueReader("dd.MM.yyyy") }).Single().Date);
        }

        [Fact]
        public void ConversionStringDictionaryAndRowHelpers()
        {
            Assert.Equal(12, "12".ToInt());
            // With no default given, DBNull converts to -1. With an explicit null default, text
            // that is not a number gives null.
            Assert.Equal(-1, DBNull.Value.ToInt());
            Assert.Null(((object)"x").ToInt(null));
            Assert.Equal(2.5m, "2.5".ToDecimal(0m));
            Assert.True(DBNull.Value.IsValueNullOrZero());
            // FillPrefixWithChar pads on the left to the given width, so two digits gain three
            // leading zeros. FillSuffixWithChar with a width shorter than the text cuts it down to
            // its first three characters.
            Assert.Equal("00042", "42".FillPrefixWithChar(5));
            Assert.Equal("123", "12345".FillSuffixWithChar(3));

            var dict = new Dictionary<string, string>();
            // The second call replaces the value instead of adding a duplicate key. Reading a
            // missing key gives an empty string, not an exception.
            dict.AddOrChangeValue("a", "1");
            dict.AddOrChangeValue("a", "2");
            Assert.Equal("2", dict.GetValueByKey("a"));
            Assert.Equal(string.Empty, dict.GetValueByKey("b"));

            // The source has an id column that the target lacks, and the target has an extra
            // column that the source lacks.
            var source = new DataTable();
            source.Columns.Add("id", typeof(int));
            source.Columns.Add("name");
            var target = new DataTable();
            target.Columns.Add("name");
            target.Columns.Add("extra");
            var row = target.Rows.Add("alt", "bleibt");
            // CopyFrom copies only the columns both rows share by name. The name is overwritten,
            // the extra column keeps its value and the id is ignored.
            row.CopyFrom(source.Rows.Add(1, "neu"));
            Assert.Equal("neu", row["name"]);
            Assert.Equal("bleibt", row["extra"]);
            // AcceptChanges makes the copied value the row's original version. After Delete,
            // reading the current value of the row throws in ADO.NET, but oldCellValue still reads
            // the original version.
            target.AcceptChanges();
            row.Delete();
            Assert.Equal("neu", row.oldCellValue("name"));

            var file = Path.GetTempFileName();
            File.WriteAllText(file, "Inhalt");
            // The file is held open for reading and writing with sharing allowed, and ReadAllText
            // is expected to read it all the same.
            using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                Assert.Equal("Inhalt", FileOperations.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void DateHelpers()
        {
            // GetDay counts Monday as 1, so a Sunday gives 7. A week runs from Monday to Sunday:
            // its start is six days earlier and its end is the Sunday itself.
            var sunday = new DateTime(2026, 12, 13);
            Assert.Equal(7, sunday.GetDay());
            Assert.Equal(new DateTime(2026, 12, 7), sunday.StartOfCurrentWeek());
            Assert.Equal(sunday, sunday.EndOfCurrentWeek());
            // ISO weeks belong to the year that holds their Thursday. So a Thursday at year end
            // can fall in week 53, while a Monday in late December can already open week 1 of the
            // next year.
            Assert.Equal(53, new DateTime(2026, 12, 31).GetIso8601WeekOfYear());
            Assert.Equal(1, new DateTime(2024, 12, 30).GetIso8601WeekOfYear());
            // The end of February depends on leap years: in a leap year it is the 29th.
            Assert.Equal(new DateTime(2024, 2, 29), new DateTime(2024, 2, 10).LastDateOfCurrentMonth());
            Assert.Equal(new DateTime(2026, 10, 1), new DateTime(2026, 12, 13).FirstDateOfQuarter());
            // MonthsIn yields the first day of every month the range touches, and it counts the
            // end month even when only a few of its days fall inside.
            Assert.Equal(new[] { new DateTime(2026, 1, 1), new DateTime(2026, 2, 1), new DateTime(2026, 3, 1) },
                new DateTime(2026, 1, 15).MonthsIn(new DateTime(2026, 3, 2)));
            // A start late in the day on the last day of a month adds no extra month: two months
            // are expected.
            Assert.Equal(new[] { new DateTime(2026, 1, 1), new DateTime(2026, 2, 1) },
                new DateTime(2026, 1, 31, 10, 0, 0).MonthsIn(new DateTime(2026, 2, 5)));
            // Fifteen days counted from the first of a month are expected to give 0.5 months.
            Assert.Equal(0.5m, new DateTime(2026, 1, 1).TotalMonths(new DateTime(2026, 1, 16)));
            // Two ranges that share some days count as overlapping.
            Assert.True(DateEx.DatesOverlapping(new DateTime(2026, 1, 1), new DateTime(2026, 1, 10), new DateTime(2026, 1, 5), new DateTime(2026, 1, 20)));
            // An end date before the start date is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => DateEx.GetMonthYearString(sunday, sunday.AddDays(-1)));
            // The sort string is year, month and day, zero-padded and with no separators.
            Assert.Equal("20261213", sunday.GetDateSortString());
        }

        [Fact]
        public void XmlIsSerialisedAndReadBack()
        {
            var invoice = new Invoice { Number = "RE-1", Total = 12.5m };
            var xml = invoice.Serialize(null, new Dictionary<string, string> { { "", "" } });
            // The XML declaration of the serialised text is expected to name UTF-8.
            Assert.Contains("UTF-8", xml);
            var file = Path.GetTempFileName();
            // The file is written in code page 1250, and its declaration is changed to match.
            // Reading it back therefore has to follow the declared encoding instead of assuming
            // UTF-8.
            File.WriteAllText(file, xml.Replace("UTF-8", "windows-1250"), System.Text.Encoding.GetEncoding(1250));
            var back = XmlExtensions.DeserializeXMLFileToObject<Invoice>(file);
            File.Delete(file);
            Assert.Equal("RE-1", back.Number);
            Assert.Equal(12.5m, back.Total);
            // An empty path gives null rather than an exception, and serialising a null object
            // gives an empty string.
            Assert.Null(XmlExtensions.DeserializeXMLFileToObject<Invoice>(""));
            Assert.Equal(string.Empty, ((Invoice)null).Serialize());
        }

        [Fact]
        public void SessionOrgFiltersAndParameters()
        {
            SessionData.OrgID = 7;
            SessionData.ChildrenNodesAllowedUsage = "3,4,9";
            SessionData.ParentNodes = "1,2";
            SessionData.ChildrenNodes = "2,5";
            // The where clauses are built from the org id and from the comma list of allowed child
            // nodes, once against an org column and once against an id column.
            Assert.Equal("org = 7", SessionData.OrgWhereClause);
            Assert.Equal("org IN (3,4,9)", SessionData.OrgWhereTopDownAllowedUsage);
            Assert.Equal("id IN (3,4,9)", SessionData.SelectOrgWhereTopDownAllowedUsage);
            // OrgTopDownList joins the parent and child lists in that order and keeps the
            // duplicated 2.
            Assert.Equal(new[] { 1, 2, 2, 5 }, SessionData.OrgTopDownList);
            Assert.Equal(new[] { 3, 4, 9 }, SessionData.OrgDownAllowedUsage);

            SessionData.DBParameters = new Dictionary<string, string> { { "Farbe", "blau" } };
            // GetParameterString gives the stored value when the key exists and the supplied
            // default when it is missing.
            Assert.Equal("blau", SessionData.GetParameterString("Farbe", "rot"));
            Assert.Equal("rot", SessionData.GetParameterString("Fehlt", "rot"));
            // No assertion follows: the fact only requires this call not to throw.
            SessionData.RefreshBackgroundImage();
        }

        [Fact]
        public void TestHooksAnswerOnlyUnderNUnit()
        {
            object caught = null;
            SimulateUserInteraction.TestDialogSetCatcher = dialog => caught = dialog;
            // This suite runs under xUnit, so IsWithinTest is false. GetTestDialogResult then
            // answers false and never hands the dialog to the catcher.
            Assert.False(SimulateUserInteraction.IsWithinTest);
            Assert.False(SimulateUserInteraction.GetTestDialogResult("Dialog"));
            Assert.Null(caught);
        }
    }
}
