/*
 * Collects validation messages together with separate error and warning flags. Callers add
 * messages through AddError, which filters out blanks and duplicates, and read them back through
 * GetErrorString as one text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTor.TALVAVEL1_certificate.util
{
    /// <summary>
    /// Класс результата валидации
    /// </summary>
    public class ValidationResult
    {
        public ValidationResult()
        {
            IsWarning = false;
            IsError = false;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="error">Ошибка</param>
        /// <param name="warning">Предупреждение</param>
        public ValidationResult(bool error, bool warning)
        {
            IsWarning = warning;
            IsError = error;
        }

        private IList<String> _errors = new List<String>();

        public Boolean Result
        {
            // True only when IsWarning and IsError are both set.
            get { return IsWarning && IsError; }
        }

        public IList<String> Errors
        {
            get { return _errors; }
            set { _errors = value; }
        }

        public Boolean IsWarning { get; set; }
        public Boolean IsError { get; set; }

        public void AddError(String error)
        {
            // Null or empty text is ignored, and duplicates are matched case-insensitively through
            // ToUpper: after "Bad date" is added, "BAD DATE" is dropped.
            if (!string.IsNullOrEmpty(error) && Errors.Count(x => x.ToUpper().Equals(error.ToUpper())) == 0)
                Errors.Add(error);
        }

        public String GetErrorString()
        {
            if (Errors.Count > 0) {
                // Messages are joined with Environment.NewLine in insertion order, so "A" and "B"
                // give "A", a newline, then "B".
                return String.Join(Environment.NewLine, (from x in Errors select x).ToArray());
            }

            // An empty list yields an empty string rather than null.
            return "";
        }
    }
}
