/*
 * Checks that a string is eight digits beginning with zero, and treats null or empty input as
 * valid.
 */
using System.Text.RegularExpressions;

namespace JalvaTor.TALVAVEL1_certificate.util.helper
{
	public static class ArmenianInnValidator
	{
		const string Pattern = @"^\b(0\d{7})\b$";
		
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
			return true;
		}
	}
}
