/*
 * Checks the control digits of a Russian INN. Each check digit is a weighted sum of the digits
 * before it, taken mod 11 and then mod 10.
 */
using System.Linq;

namespace JalvaTor.Framework.util.helper
{
	/// <summary>
	/// Проверка ИНН РФ по контрольным цифрам: 10 цифр (организация) или 12 цифр (физическое лицо).
	/// </summary>
	public static class RussianInnValidator
	{
		private static readonly int[] weights10 = { 2, 4, 10, 3, 5, 9, 4, 6, 8 };
		private static readonly int[] weights11 = { 7, 2, 4, 10, 3, 5, 9, 4, 6, 8 };
		private static readonly int[] weights12 = { 3, 7, 2, 4, 10, 3, 5, 9, 4, 6, 8 };

		public static bool Validate(string inn)
		{
			// Null, empty input or any non-digit character fails before the length is examined.
			if (string.IsNullOrEmpty(inn) || !inn.All(char.IsDigit))
			{
				return false;
			}
			int[] digits = inn.Select(c => c - '0').ToArray();
			if (digits.Length == 10)
			{
				return Check(digits, weights10) == digits[9];
			}
			// A 12-digit number needs both the 11th and the 12th check digits to match; any other
			// length fails.
			return digits.Length == 12 && Check(digits, weights11) == digits[10] && Check(digits, weights12) == digits[11];
		}

		private static int Check(int[] digits, int[] weights)
		{
			// For example, a weighted sum of 120 gives 120 % 11 = 10, then 10 % 10 = 0.
			return weights.Select((w, i) => w * digits[i]).Sum() % 11 % 10;
		}
	}
}
