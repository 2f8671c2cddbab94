using System;
using System.Globalization;

namespace JalvaTor.Framework.util
{
	/// <summary>
	/// Даты: начало и конец дня, года, квартала.
	/// </summary>
	public class DateUtil
	{
		public static DateTime BeginOfDay(DateTime date)
		{
			return date.Date;
		}

		public static DateTime EndOfDay(DateTime date)
		{
			return date.Date.AddDays(1).AddMilliseconds(-1);
		}

		public static DateTime BeginOfYear(DateTime date)
		{
			return new DateTime(date.Year, 1, 1);
		}

		public static DateTime EndOfYear(DateTime date)
		{
			return EndOfDay(new DateTime(date.Year, 12, 31));
		}

		/// <summary>Начало дня три года назад.</summary>
		public static DateTime Get3YearsAgo()
		{
			return BeginOfDay(DateTime.Now.AddYears(-3));
		}

		public static DateTime GetEndOfCurrentQuarter()
		{
			DateTime now = DateTime.Now;
			int lastMonth = (now.Month - 1) / 3 * 3 + 3;
			return EndOfDay(new DateTime(now.Year, lastMonth, DateTime.DaysInMonth(now.Year, lastMonth)));
		}

		/// <summary>Последняя цифра текущего года.</summary>
		public static string GetLastNumOfYear()
		{
			return (DateTime.Now.Year % 10).ToString();
		}

		/// <summary>
		/// Дата из файла регистрации: "yyyy-MM-dd", "yyyyMMdd" или "dd.MM.yyyy" (со временем или без).
		/// </summary>
		public static DateTime GetDateFromString(string date)
		{
			return DateTime.ParseExact(date.Trim(), new[] { "yyyy-MM-dd", "yyyyMMdd", "dd.MM.yyyy", "yyyy-MM-ddTHH:mm:ss", "dd.MM.yyyy HH:mm:ss" },
				CultureInfo.InvariantCulture, DateTimeStyles.None);
		}
	}
}
