/*
 * Accepts null or empty input; otherwise requires nine digits whose last equals the weighted sum
 * of the first eight modulo 11, never 10.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace JalvaTor.TALVAVEL1_certificate.util.helper
{
	public static class BelarusInnValidator
	{
		const string Pattern = @"^\b(\d{9})\b$";

		// Весовые коэфициенты для определения контрольного числа для ИНН РБ.
		static readonly int[] Weights = new[] {29, 23, 19, 17, 13, 7, 5, 3};


		public static bool Validate(string innStr)
		{
			if (string.IsNullOrEmpty(innStr)) {
				return true;
			}

			// Сначала проверим ИНН регулярным выражением
			var flag = Regex.Matches(innStr, Pattern, RegexOptions.Singleline).Count == 1;

			// и на числовой формат
			if (!flag || !long.TryParse(innStr, out _)) {
				return false;
			}

			var sum = 0;
			var indWeight = 0;

			// The format checks guarantee nine ASCII digits, so bytes 0 to 8 exist.
			var chars = Encoding.ASCII.GetBytes(innStr);

			for (var i = 0; i < 8; i++) {
				var b = chars[i];
				sum += (b - Convert.ToByte('0')) * Weights[indWeight++];
			}

			// This is sum % 11; for 12345678x the sum is 366 and check is 3, so only 123456783
			// passes.
			var check = sum - (11 * (sum / 11));
			if (check == 10 || check != (chars[8] - Convert.ToByte('0'))) {
				flag = false;
			}

			return flag;
		}
	}
}
