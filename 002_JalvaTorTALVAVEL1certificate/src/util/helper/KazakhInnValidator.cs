using System.Text;
using System.Text.RegularExpressions;

namespace JalvaTor.TALVAVEL1_certificate.util.helper
{
    /*
     * Класс упрощенной валидации ИИН или БИН Формат: ХХХХХХХХХХХХ”, где первые 11 цифр 
     * совпадают с цифрами Х1, Х2, Х3, Х4, Х5, Х6, Х7, Х8, Х9, Х10, Х11 соответственно 
     * порядка включения, а Х12 - контрольный разряд, определяемый из следующих 
     * соотношений: 
     * 1) 
     * N1: = ( Х1*1 + Х2*2 + Х3*3 + Х4*4 + Х5*5 + Х6*6 + Х7*7 + Х8*8 + Х9*9 + X10*10 + Х11*11 ) % 11; 
     * 2) 
     * если N1 < 10, то N1 - искомое значение контрольного разряда; 
     * 3) 
     * если N1 = 10, то N1 вычисляется по формуле: 
     * N2: = ( Х1*3 + Х2*4 + Х3*5 + Х4*6 + Х5*7 + Х6*8 + Х7*9 + Х8*10 + Х9*11 + X10*1 + Х11*2 ) 
     * % 11 ; 
     * 4) 
     * если значение N2 < 10, то N2 принимается за контрольный разряд; 
     * 5) 
     * если N2 = 10, то ИИН (БИН) считается несуществующим. 
     */
    public static class KazakhInnValidator
    {
        private const string Pattern = @"^\b(\d{12})\b$";
        private static readonly int[] Weights1 = {1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11};
        private static readonly int[] Weights2 = {3, 4, 5, 6, 7, 8, 9, 10, 11, 1, 2};

        public static bool Validate(string innStr)
        {
            // Null or empty input counts as valid, so only a filled-in value is checked.
            if (string.IsNullOrEmpty(innStr)) return true;

            // \d also matches non-ASCII Unicode digits, and long.TryParse rejects those. So after
            // this check every byte is '0'–'9', and twelve digits always fit in a long.
            bool result = Regex.Matches(innStr, Pattern, RegexOptions.Singleline).Count == 1;
            long inn;
            if (!result || !long.TryParse(innStr, out inn))
                return false;

            var k = 0;
            var p = 0;
            var b = Encoding.ASCII.GetBytes(innStr);

            // Subtracting 0x30 turns an ASCII digit byte into its value. For "000000000113": k =
            // 1*10 + 1*11 = 21, and 21 % 11 = 10.
            for (var i = 0; i < 11; i++)
                k += (b[i] - 0x30) * Weights1[p++];
            var n = k % 11;

            if (n == 10)
            {
                k = 0;
                p = 0;
                // Second pass for the example: 1*1 + 1*2 = 3, which matches the last digit 3, so
                // the number is valid.
                for (var i = 0; i < 11; i++)
                    k += (b[i] - 0x30) * Weights2[p++];
                n = k % 11;
            }

            // If the second pass also gives 10, the number is rejected whatever its last digit is.
            if (n == 10 || n != b[11] - 0x30)
            {
                result = false;
            }

            return result;
        }
    }
}
