using System;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    /// <summary>Класс для передачи параметров в обработчик события изменения размера шрифта поля</summary>
    public class MacroStringFontChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are fixed at construction and exposed read-only, so a handler cannot alter
        /// them for other subscribers.
        /// </summary>
        private float newFontSize;
        private string fieldName;

        public float NewFontSize
        {
            get { return newFontSize; }
        }

        public string FieldName
        {
            get { return fieldName; }
        }


        /// <summary>Конструктор класта передачи параметров</summary>
        public MacroStringFontChangeEventArgs(float newFontSize, string fieldName)
        {
            this.newFontSize = newFontSize;
            this.fieldName = fieldName;
        }
        

    }


    

}
