/*
 * Extends MacroStringEventArgs with a current cursor position, passed through the constructor
 * alongside the inherited field name and available size.
 */
using System;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    public class MacroStringMinimizeEventArgs : MacroStringEventArgs
    {
        private int current_cursor_pos;

        public int Current_cursor_pos
        {
            get { return this.current_cursor_pos; }
        }
        public MacroStringMinimizeEventArgs(String fieldName, int available_size, int current_cursor_pos) : base(fieldName, available_size)
        {
            this.current_cursor_pos = current_cursor_pos;
        }
    }
}
