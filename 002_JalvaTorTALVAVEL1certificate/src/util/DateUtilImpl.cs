/*
 * Static date checks built on the inherited BeginOfDay and EndOfDay. Month arithmetic uses the
 * invariant culture's calendar, so results do not depend on the current culture.
 */
using System;
using System.Globalization;
using JalvaTor.Framework.util;

namespace JalvaTor.TALVAVEL1_certificate.util
{
    class DateUtilImpl : DateUtil
    {
        /// <summary>
        /// The values match the -1, 0 and 1 that DateTime.CompareTo returns, which lets its result
        /// be cast straight to this type.
        /// </summary>
        public enum DateComparisonResult
        {
            Earlier = -1,
            Later = 1,
            TheSame = 0
        }

        public static DateComparisonResult DateLessThan2Month(DateTime date1)
        {
            Calendar providerCalendar = CultureInfo.InvariantCulture.Calendar;
            DateTime date2 = providerCalendar.AddMonths(DateTime.Now, -2);
            // Compares against the start of the day two months before now. For example, if now is
            // 15 May 10:30, any date1 on 14 March gives Earlier, and 15 March 00:00 gives TheSame.
            return (DateComparisonResult)date1.CompareTo(BeginOfDay(date2));
        }

        /// <summary>
        /// Returns true when date1 &lt;= date2 &lt;= the end of the day three months after date1.
        /// date2 must have a value, because .Value throws on null. AddMonths clamps to the last day
        /// of the month, so date1 = 31 Jan allows dates up to 30 Apr 23:59:59.
        /// </summary>
        public static bool DateIn3MonthPeriod(DateTime date1, DateTime? date2)
        {
            Calendar providerCalendar = CultureInfo.InvariantCulture.Calendar;
            DateTime endOfDate1 = providerCalendar.AddMonths(date1, 3);
            var date2Value = date2.Value;

            if (date2Value.CompareTo(date1) == -1)
            {
                return false;
            }
            
            return date2.Value.CompareTo(EndOfDay(endOfDate1)) != 1;
        }

        /// <summary>
        /// This is the same rule with six months. For example, date1 = 31 Aug gives an upper bound
        /// at the end of 28 or 29 Feb.
        /// </summary>
        public static bool DateIn6MonthPeriod(DateTime date1, DateTime? date2)
        {
            Calendar providerCalendar = CultureInfo.InvariantCulture.Calendar;
            DateTime endOfDate1 = providerCalendar.AddMonths(date1, 6);
            var date2Value = date2.Value;

            if (date2Value.CompareTo(date1) == -1)
            {
                return false;
            }
            
            return date2.Value.CompareTo(EndOfDay(endOfDate1)) != 1;
        }

        /// <summary>
        /// This is the same rule with twelve months. A date2 earlier than date1 is rejected.
        /// </summary>
        public static bool DateIn12MonthPeriod(DateTime date1, DateTime? date2)
        {
            Calendar providerCalendar = CultureInfo.InvariantCulture.Calendar;

            DateTime endOfDate1 = EndOfDay(providerCalendar.AddMonths(date1, 12));
            var date2Value = date2.Value;

            if (date2Value.CompareTo(date1) == -1)
            {
                return false;
            }
            
            return date2.Value.CompareTo(EndOfDay(endOfDate1)) != 1;
        }

        /// <summary>
        /// Проверка даты на диапазон ТО ПРО и до
        /// </summary>
        /// <param name="date">Проверяемая дата</param>
        public static bool DateDateLessThan31122016(DateTime? date)
        {
            DateTime endOfDate = EndOfDay(new DateTime(2016, 12, 31));
            if (date == null)
            {
                return true;
            }

            // A null date counts as in range. Otherwise the date must fall strictly before the end
            // of 31 December 2016, so an earlier time on that day still passes.
            return date.Value.CompareTo(endOfDate) < 0;
        }

        public static string GetLastNumOfYear(DateTime date)
        {
            Calendar providerCalendar = CultureInfo.InvariantCulture.Calendar;
            int year = providerCalendar.GetYear(date);
            string strYear = year.ToString();
            // Returns only the final digit of the year; for example, 2016 gives "6".
            return strYear.Substring(strYear.Length-1);
        }

    }
}
