/*
 * Event data carrying a field name and an available size, both set once in the constructor and
 * exposed only through read-only properties.
 */
using System;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    public class MacroStringEventArgs : EventArgs
    {
        private string fieldName;
        private int available_size;

        public String FieldName
        {
            get { return this.fieldName; }
        }
        public int Available_size
        {
            get { return this.available_size; }
        }
        public MacroStringEventArgs(String fieldName, int available_size)
        {
            this.fieldName = fieldName;
            this.available_size = available_size;
        }
    }
}
