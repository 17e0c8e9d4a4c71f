/*
 * Calendar helpers built on Monday-first weeks: ISO 8601 week numbers, boundaries of months,
 * quarters, half-years and years, weeks and months within a range, inclusive overlap tests and
 * text labels for ranges. FirstDateOfCurrentMonth and LastDateOfCurrentMonth feed the month
 * counting and labelling methods. Between feeds DatesOverlapping, which TimesOverlapping and
 * CalculateWithTimeCorrection use. TimeCorrections is a public static list shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Bite.Extensions
{

    public static class DateEx
    {
        /// <summary>
        /// Only from is formatted, as month name and year in the current culture; to serves just
        /// the order check.
        /// </summary>
        public static string GetMonthYearString(DateTime from, DateTime to)
        {
            from = from.Date;
            to = to.Date;

            if (from > to)
                throw new ArgumentException("from should be smaller than to");

            string format = "MMMM yyyy";
            return from.ToString(format);

        }

        /// <summary>
        /// DayOfWeek counts Sunday as 0; this maps Monday to 1 through Sunday to 7.
        /// </summary>
        public static int GetDay(this DateTime tmsDate)
        {
            var isoDay = 0;
            if (tmsDate.DayOfWeek == DayOfWeek.Sunday)
            {
                isoDay = 7;
            }
            else
            {
                isoDay = (int)tmsDate.DayOfWeek;
            }
            return isoDay;
        }
        
        public static int GetIso8601WeekOfYear(this DateTime time)
        {

            DayOfWeek day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(time);
            // FirstFourDayWeek matches ISO weeks except for Monday to Wednesday at a year end.
            // Moving those days to Thursday to Saturday of the same week fixes them, so a
            // late-December Monday that the calendar counts as week 53 comes out as week 1.
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                time = time.AddDays(3);
            }


            //get this by CalendarWeekRule
            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(time, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Without a culture, en-US is used, whose short pattern writes month/day/year without
        /// leading zeros.
        /// </summary>
        public static string ToShortDateCultureString(this DateTime date, CultureInfo culture = null)
        {
            if (culture == null)
            {
                culture = new CultureInfo("en-US");
            }
            return date.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
        }

        /// <summary>
        /// Puts the end's hour and minute on the begin day, dropping seconds; a result not after
        /// begin moves to the next day. Begin 22:00 and end 06:30 give 06:30 the following day, and
        /// equal times give a full day.
        /// </summary>
        public static DateTime CorrectEndDay(this DateTime dt_end, DateTime dt_begin)
        {
            var correctedEndDate = new DateTime(dt_begin.Year, dt_begin.Month, dt_begin.Day, dt_end.Hour, dt_end.Minute, 0);
            return correctedEndDate <= dt_begin ? correctedEndDate.AddDays(1) : correctedEndDate;
        }
        public static List<TimeCorrection> TimeCorrections = new List<TimeCorrection>();

        public static TimeSpan CalculateWithTimeCorrection(DateTime from, DateTime to)
        {
            // Find returns default(TimeCorrection) when nothing overlaps, and the Year > 2000
            // check tells that case apart. Only the first overlapping entry is subtracted.
            var timeCorrection = TimeCorrections.Find(p => DatesOverlapping(from, to, p.from, p.to));
            // For 08:00 to 17:00 with an entry from 12:00 to 12:30, the result is 8.5 hours.
            if (timeCorrection.from.Year > 2000)
                return to - from - (timeCorrection.to - timeCorrection.from);
            return to - from;
        }

        /// <summary>
        /// Looks up the local offset at the date moved back by the base offset, then subtracts it.
        /// With base +1 hour and +2 in force in summer, 14:00 looks up 13:00, finds +2 and returns
        /// 12:00.
        /// </summary>
        public static DateTime ToUTC(this DateTime date)
        {

            var offset = TimeZoneInfo.Local.BaseUtcOffset;
            return date.AddHours(-(TimeZoneInfo.Local.GetUtcOffset(date.AddHours(-offset.TotalHours)).TotalHours));
        }

        /// <summary>
        /// A Wednesday moves back 2 days and a Sunday back 6; the time of day is kept.
        /// </summary>
        public static DateTime StartOfCurrentWeek(this DateTime date)
        {
            var dayOfWeek = date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek;
            return date.AddDays(-dayOfWeek + 1);
        }

        /// <summary>
        /// A Wednesday moves forward 4 days and a Sunday stays.
        /// </summary>
        public static DateTime EndOfCurrentWeek(this DateTime date)
        {
            var dayOfWeek = date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek;
            return date.AddDays(7 - dayOfWeek);
        }

        /// <summary>
        /// Going through the first of the next month works for every month length and for December,
        /// where AddMonths rolls into the next year.
        /// </summary>
        public static DateTime LastDateOfCurrentMonth(this DateTime date)
        {
            var actuallMonthDateTime = new DateTime(date.Year, date.Month, 1);
            actuallMonthDateTime = actuallMonthDateTime.AddMonths(1);
            return actuallMonthDateTime.AddDays(-1);

        }

        public static DateTime FirstDateOfCurrentMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);

        }

        public static DateTime FirstDateOfQuarter(this DateTime date)
        {
            if (date.Month <= 3)
            {
                return new DateTime(date.Year, 1, 1);
            }

            if (date.Month <= 6)
            {
                return new DateTime(date.Year, 4, 1);
            }

            if (date.Month <= 9)
            {
                return new DateTime(date.Year, 7, 1);
            }
            return new DateTime(date.Year, 10, 1);
        }

        public static DateTime LastDateOfQuarter(this DateTime date)
        {
            if (date.Month <= 3)
            {
                return new DateTime(date.Year, 3, 31);
            }

            if (date.Month <= 6)
            {
                return new DateTime(date.Year, 6, 30);
            }

            if (date.Month <= 9)
            {
                return new DateTime(date.Year, 9, 30);
            }
            return new DateTime(date.Year, 12, 31);
        }

        public static DateTime FirstDateOfHalfYear(this DateTime date)
        {
            if (date.Month <= 6)
            {
                return new DateTime(date.Year, 1, 1);
            }
            return new DateTime(date.Year, 7, 1);
        }

        public static DateTime LastDateOfHalfYear(this DateTime date)
        {
            if (date.Month <= 6)
            {
                return new DateTime(date.Year, 6, 30);
            }
            return new DateTime(date.Year, 12, 31);
        }


        public static DateTime FirstDateOfYear(this DateTime date)
        {
            return new DateTime(date.Year, 1, 1);
        }

        public static DateTime LastDateOfYear(this DateTime date)
        {
            return new DateTime(date.Year, 12, 31);
        }

        public static int DaysOfMonth(this DateTime date)
        {
            return Convert.ToInt32((date.LastDateOfCurrentMonth() - date.FirstDateOfCurrentMonth()).TotalDays);
        }


        public static decimal TotalDays(this DateTime dt_from, DateTime dt_to)
        {
            return Convert.ToDecimal((dt_to - dt_from).TotalDays);
        }

        /// <summary>
        /// Steps a week at a time while that week's Monday is before dt_to, adding each step's ISO
        /// week. From a Wednesday to the Tuesday six days later gives two weeks; crossing a year
        /// end can give 52 then 1.
        /// </summary>
        public static List<int> WeeksIn(this DateTime dt_from, DateTime dt_to)
        {

            var list = new List<int>();
            for (var cdate = dt_from; cdate.StartOfCurrentWeek() < dt_to; cdate = cdate.AddDays(7))
            {
                list.Add(cdate.GetIso8601WeekOfYear());
            }
            return list;
        }

        /// <summary>
        /// Returns the first date of each month the range touches. From the 15th of January to the
        /// 10th of March, the loop adds January and February and the check after it adds March.
        /// </summary>
        public static List<DateTime> MonthsIn(this DateTime dt_from, DateTime dt_to)
        {
            var monthEnd = dt_from.LastDateOfCurrentMonth();
            if (monthEnd >= dt_to)
            {

                return new List<DateTime> { dt_from.FirstDateOfCurrentMonth() };

            }

            var list = new List<DateTime>();
            // AddMonths(1) from the 28th of February lands on the 28th of March, so
            // LastDateOfCurrentMonth moves it to the month end.
            for (; monthEnd <= dt_to; monthEnd = monthEnd.AddMonths(1).LastDateOfCurrentMonth())
            {
                if ((dt_from <= monthEnd.FirstDateOfCurrentMonth()) && (dt_to >= monthEnd) || ((dt_to >= monthEnd.FirstDateOfCurrentMonth()) && dt_from.Date <= monthEnd))
                {
                    list.Add(monthEnd.FirstDateOfCurrentMonth());
                }
            }

            if ((monthEnd > dt_to) && (dt_to >= monthEnd.FirstDateOfCurrentMonth()))
            {
                list.Add(monthEnd.FirstDateOfCurrentMonth());
            }
            return list;
        }

        /// <summary>
        /// A range inside one month is its days over DaysOfMonth. Otherwise each month wholly
        /// inside adds 1, and the parts of the last and first months add fractions. From the 15th
        /// of January to the 10th of March, February adds 1, while March's 9 days and January's 16
        /// days are each divided by DaysOfMonth.
        /// </summary>
        public static decimal TotalMonths(this DateTime dt_from, DateTime dt_to)
        {
            var dt_last_month_end = dt_from.LastDateOfCurrentMonth();
            var dt_first_month_start = dt_from.FirstDateOfCurrentMonth();
            decimal dif_months = 0;
            if (dt_last_month_end >= dt_to)
            {
                var monthFraction = Convert.ToDecimal((dt_to - dt_from).TotalDays / dt_last_month_end.DaysOfMonth());

                return monthFraction;
            }

            for (; dt_last_month_end <= dt_to; dt_last_month_end = dt_last_month_end.AddMonths(1).LastDateOfCurrentMonth())
            {


                if ((dt_from <= dt_last_month_end.FirstDateOfCurrentMonth()) && (dt_to >= dt_last_month_end))
                {
                    dif_months += 1;
                }
                else if ((dt_to >= dt_last_month_end.FirstDateOfCurrentMonth()) && dt_from >= dt_last_month_end)
                {
                    var monthFraction = Convert.ToDecimal((dt_last_month_end - dt_from).TotalDays / dt_last_month_end.DaysOfMonth());
                    dif_months += monthFraction;
                }
            }
            if ((dt_last_month_end > dt_to) && (dt_to >= dt_last_month_end.FirstDateOfCurrentMonth()))
            {
                var monthFraction = Convert.ToDecimal((dt_to - dt_last_month_end.FirstDateOfCurrentMonth()).TotalDays / dt_last_month_end.DaysOfMonth());
                dif_months += monthFraction;
            }

            if (dt_first_month_start < dt_from)
            {
                var monthFraction = Convert.ToDecimal((dt_from.LastDateOfCurrentMonth() - dt_from).TotalDays / dt_first_month_start.DaysOfMonth());

                dif_months += monthFraction;
            }

            return dif_months;
        }



        /// <summary>
        /// Compares times of day only; an end earlier than its start is taken as the next day, so
        /// 22:00 to 06:00 runs past midnight.
        /// </summary>
        public static bool TimesOverlapping(object start1, object end1, object start2, object end2)
        {
            var correctedStart1 = start1.ToDateTime().TimeOfDay.ToDateTime();
            var correctedEnd1 = end1.ToDateTime().TimeOfDay.ToDateTime();
            if (correctedEnd1 < correctedStart1)
                correctedEnd1 = correctedEnd1.Add(TimeSpan.FromDays(1));

            var correctedStart2 = start2.ToDateTime().TimeOfDay.ToDateTime();
            var correctedEnd2 = end2.ToDateTime().TimeOfDay.ToDateTime();
            if (correctedEnd2 < correctedStart2)
                correctedEnd2 = correctedEnd2.Add(TimeSpan.FromDays(1));

            var overlapping = DatesOverlapping(correctedStart1, correctedEnd1, correctedStart2, correctedEnd2);
            return overlapping;
        }
        /// <summary>
        /// yyyyMMdd text sorts in the same order as the dates.
        /// </summary>
        public static string GetDateSortString(this DateTime date)
        {
            return date.ToString("yyyyMMdd");
        }

        public static string GetHoursMinutes(this DateTime date)
        {
            return $"{date.Hour.ToString("00")}:{date.Minute.ToString("00")}";
        }

        /// <summary>
        /// Inclusive at both ends.
        /// </summary>
        public static bool Between(this DateTime dtime, object begin, object end)
        {
            return begin.ToDateTime(DateTime.MinValue) <= dtime && end.ToDateTime(DateTime.MaxValue) >= dtime;
        }

        /// <summary>
        /// True when either range's start or end lies inside the other, so ranges that only touch,
        /// like 08:00–12:00 and 12:00–13:00, overlap, and a range wholly inside the other is caught
        /// by its start.
        /// </summary>
        public static bool DatesOverlapping(object start1, object end1, object start2, object end2)
        {
            if (start1.ToDateTime().Between(start2, end2)
                || end1.ToDateTime(DateTime.MaxValue).Between(start2, end2)
                || start2.ToDateTime().Between(start1, end1)
                || end2.ToDateTime(DateTime.MaxValue).Between(start1, end1))

                return true;
            return false;
        }

        /// <summary>
        /// One day is written dd.MM.yyyy and one whole month as month name and year. Anything else
        /// is written dd.MM. - dd.MM.yyyy, with the first year only when years differ, so the 5th
        /// of March to the 20th of April gives 05.03. - 20.04. and the year.
        /// </summary>
        public static string GetTimeRangeName(DateTime from, DateTime to)
        {
            from = from.Date;
            to = to.Date;

            if (from > to)
                throw new ArgumentException("from should be smaller than to");

            string format = "MMMM yyyy";
            string range = from.ToString(format);


            if (from == to)
                range = from.ToString("dd.MM.yyyy");
            else if (CheckIfLongNameIsWarranted(from, to))
            {
                range = from.ToString("dd.MM.");
                if (to.Year != from.Year)
                    range += from.ToString("yyyy");

                range += " - " + to.ToString("dd.MM.yyyy");
            }
            return range;
        }

        /// <summary>
        /// False only for a range from the 1st to the last date of one month.
        /// </summary>
        private static bool CheckIfLongNameIsWarranted(DateTime from, DateTime to)
        {
            return (from.Day != 1) || (to.Month != from.Month) || (from.LastDateOfCurrentMonth() != to);
        }

        /// <summary>
        /// TimeSpan.Hours leaves out whole days, so 26 hours gives 02:00.
        /// </summary>
        public static string GetHoursMinutes(this TimeSpan time)
        {
            return $"{time.Hours.ToString("00")}:{time.Minutes.ToString("00")}";
        }
    }
}
