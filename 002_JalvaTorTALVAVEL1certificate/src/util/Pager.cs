/*
 * Tracks a current page number against a total and keeps per-page validation flags. Navigation
 * methods stay within 1..total, while the constructor, SetPageCurrent and LastPage assign without
 * checks. ErrorPages maps a page to a ValidationResult holding error and warning flags. The add,
 * remove and query methods update and read these two flags independently, and every method assumes
 * ErrorPages is not null.
 */
using System.Collections.Generic;

using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.util
{
    public class Pager
    {
        /// <summary>
        /// Neither value is checked, so Pager(0, 5) starts on page 0 until Forward or Reset moves
        /// it.
        /// </summary>
        public Pager(int page, int totalPages)
        {
            this.pageTotal = totalPages;
            this.pageCurrent = page;
            ErrorPages = new Dictionary<int, ValidationResult>();
        }

        public IDictionary<int, ValidationResult> ErrorPages { get; set; }



        private int pageCurrent;
        private int pageTotal;

        /// <summary>
        /// On page 3 of 3 this is false, and Forward then leaves the page unchanged.
        /// </summary>
        public bool HasNext()
        {
            return pageCurrent < pageTotal;
        }

        public bool HasPrevious()
        {
            return pageCurrent > 1;
        }

        public void Reset()
        {
            this.pageCurrent = 1;
        }

        public void Forward()
        {
            if (pageCurrent < pageTotal)
            {
                pageCurrent++;
            }
        }

        public void Previous()
        {
            if (pageCurrent > 1)
            {
                pageCurrent--;
            }
        }

        public int GetPageCurrent()
        {
            return pageCurrent;
        }

        public void SetPageCurrent(int value)
        {
            pageCurrent = value;
        }

        public int GetPageTotal()
        {
            return pageTotal;
        }

        public void FirstPage()
        {
            pageCurrent = 1;
        }

        /// <summary>
        /// With a total of 0 this sets the current page to 0.
        /// </summary>
        public void LastPage()
        {
            pageCurrent = pageTotal;
        }

        #region ErrorPage
        /// <summary>
        /// An existing entry gets its error flag set and keeps any warning; a page with a stored
        /// null stays null. A new entry is created as ValidationResult(true, false), the
        /// counterpart of AddWarningPage's (false, true).
        /// </summary>
        public void AddErrorPage(int page)
        {
            if (ErrorPages.ContainsKey(page))
            {
                ValidationResult result = ErrorPages[page];
                if (result != null)
                {
                    result.IsError = true;
                }
            }
            else
            {
                ErrorPages.Add(page, new ValidationResult(true, false));
            }
        }

        /// <summary>
        /// Mirrors AddErrorPage for the warning flag, leaving any error flag as it is.
        /// </summary>
        public void AddWarningPage(int page)
        {
            if (ErrorPages.ContainsKey(page))
            {
                ValidationResult result = ErrorPages[page];
                if (result != null)
                {
                    result.IsWarning = true;
                }
            }
            else
            {
                ErrorPages.Add(page, new ValidationResult(false, true));
            }
        }

        /// <summary>
        /// Удаляет страницу из коллекции ошибочных, сохраняя warning.
        /// Удаляет вместе с warning, если warning не выставлен.
        /// </summary>
        /// <param name="page">Номер страницы для удаления</param>
        public void RemoveErrorPage(int page)
        {
            // Traced cases: error plus warning clears only the error; error alone removes the
            // entry; warning alone keeps the entry unchanged; neither flag removes it.
            if (ErrorPages.ContainsKey(page))
            {
                ValidationResult result = ErrorPages[page];
                // A null entry, or one with neither flag, is removed outright; a warning is kept.
                if (result != null && result.IsError)
                {
                    if (result.IsWarning)
                    {
                        result.IsError = false;
                    }
                    else
                    {
                        ErrorPages.Remove(page);
                    }
                }
                else if (result == null || !result.IsWarning)
                {
                    ErrorPages.Remove(page);
                }
            }
        }

        /// <summary>
        /// Удаляет страницу из коллекции ошибочных, полностью.
        /// </summary>
        /// <param name="page">Номер страницы для удаления</param>
        public void DeleteErrorPage(int page)
        {
            // Removes the entry whatever its flags, unlike RemoveErrorPage.
            if (ErrorPages.ContainsKey(page))
            {
                ErrorPages.Remove(page);
            }
        }

        /// <summary>
        /// Показать, является ли страница ошибочной.
        /// </summary>
        /// <param name="page">Номер страницы для проверки</param>
        /// <returns>true - является ошибочной</returns>
        public bool IsErrorPage(int page)
        {
            // A missing page or a stored null both report false; IsWarningPage follows the same
            // rule.
            if (ErrorPages.ContainsKey(page))
            {
                ValidationResult result = ErrorPages[page];
                if (result != null)
                {
                    return result.IsError;
                }
            }
            return false;
        }

        public bool IsWarningPage(int page)
        {
            if (ErrorPages.ContainsKey(page))
            {
                ValidationResult result = ErrorPages[page];
                if (result != null)
                {
                    return result.IsWarning;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null both for a missing page and for a page stored with null.
        /// </summary>
        public ValidationResult GetValue(int page)
        {
            if (ErrorPages.ContainsKey(page))
            {
                return ErrorPages[page];
            }
            return null;
        }

        /// <summary>
        /// Сбрасывает значения ошибочности страницы.
        /// </summary>
        /// <param name="page">Номер страницы со сбросом ошибки</param>
        public void SetValue(int page)
        {
            // An existing entry has both flags cleared; otherwise an empty ValidationResult is
            // stored, so afterwards the page has an entry that counts as neither error nor
            // warning.
            ValidationResult result = GetValue(page);
            if (result != null)
            {
                result.IsWarning = false;
                result.IsError = false;
            }
            else
            {
                ErrorPages[page] = new ValidationResult();
            }
        }
        #endregion

    }
}
