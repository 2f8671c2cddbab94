/*
 * Carries the row before whose item a new item is to be inserted. The row is fixed at construction
 * and exposed read-only through CurrentMacroString.
 */
using System;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    /// <summary>
    /// Строка, перед товаром которой вставляется новый товар (страница - редактору).
    /// </summary>
    public class InsertMacroStringBeforeEventArgs : EventArgs
    {
        private MacroString currentMacroString;
        public MacroString CurrentMacroString
        {
            get { return currentMacroString; }
        }

        public InsertMacroStringBeforeEventArgs(MacroString macroString)
        {
            currentMacroString = macroString;
        }
    }
}
