/*
 * Picks an INN check by country code: "AM", "BY" and "KZ" go to their own validators, and any
 * other code, including null or lowercase "kz", falls through to the Russian rules.
 */
using JalvaTor.Framework.util.helper;

namespace JalvaTor.TALVAVEL1_certificate.util.helper {
    public static class InnValidator {
        public static bool Validate(string innStr, string countryCode) {
            switch (countryCode) {
                case "AM":
                    return ArmenianInnValidator.Validate(innStr);
                case "BY":
                    return BelarusInnValidator.Validate(innStr);
                case "KZ":
                    return KazakhInnValidator.Validate(innStr);
                default:
                    return RussianInnValidator.Validate(innStr);
            }
        }
    }
}
