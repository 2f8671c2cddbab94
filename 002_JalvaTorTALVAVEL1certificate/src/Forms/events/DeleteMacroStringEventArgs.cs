/*
 * Carries the MacroString a delete event refers to. Handlers read it through the read-only
 * CurrentMacroString, which is set once in the constructor.
 */
using System;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    public class DeleteMacroStringEventArgs : EventArgs
    {
        private MacroString currentMacroString;
        public MacroString CurrentMacroString
        {
            get { return currentMacroString; }
        }

        public DeleteMacroStringEventArgs(MacroString macroString)
        {
            currentMacroString = macroString;
        }
    }
}
