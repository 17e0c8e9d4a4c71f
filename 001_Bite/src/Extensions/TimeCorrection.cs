/*
 * Plain mutable value pairing a year and month with a date range.
 */
using System;
using System.Linq;

namespace Bite.Extensions
{
    public struct TimeCorrection
    {
        public int year;
        public int month;
        public DateTime from;
        public DateTime to;
    }
}
