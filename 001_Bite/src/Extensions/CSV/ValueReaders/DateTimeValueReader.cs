/*
 * Reads DateTime? cells in one fixed format under the invariant culture. Blank cells give
 * DateTime.MinValue, and text not matching the format throws FormatException.
 */
using System;
using System.Globalization;

namespace Bite.Extensions.CSV.ValueReaders
{
    public class DateTimeValueReader : CellValueReader<DateTime?>
    {
        private readonly string _format;

        public DateTimeValueReader(string format)
        {
            _format = format;

        }
        public override object ReadValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return DateTime.MinValue;
            return DateTime.ParseExact(value, _format, CultureInfo.InvariantCulture);
        }
    }
}
