/*
 * Event data carrying one MacroString instance, set at construction and exposed read-only, for
 * handlers reacting to a font change on it.
 */
using System;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    public class MacroStringFontChangedEventArgs : EventArgs
    {
        private MacroString macroString;

        public MacroString MacroString
        {
            get { return macroString; }
        }

        public MacroStringFontChangedEventArgs(MacroString macroString)
        {
            this.macroString = macroString;
        }
    }
}
