/*
 * Event data that carries only the name of the field whose MacroString size changed; the name is
 * set once by the constructor and is read-only afterwards.
 */
using System;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    public class AfterMacroStringSizeChangeEventArgs : EventArgs
    {
        private String fieldName;
        public String FieldName {
            get
            {
                return fieldName;
            }
        }
        public AfterMacroStringSizeChangeEventArgs(String fieldName) : base()
        {
            this.fieldName = fieldName;
        }
    }
}
