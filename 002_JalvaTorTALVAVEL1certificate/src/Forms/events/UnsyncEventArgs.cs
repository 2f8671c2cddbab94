using System;
using System.Collections.Generic;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    ///<summary>Класс для передачи списка идентификаторов в обработчик события</summary>
    public class UnsyncEventArgs : EventArgs
    {
        public IList<int> Ids
        {
            get {return _ids;}
        }

        /// <summary>
        /// The initial empty list is replaced by the constructor argument, so Ids returns whatever
        /// was passed, including null.
        /// </summary>
        private readonly IList<int> _ids = new List<int>();


        /// <summary>Конструктор класта передачи параметров</summary>
        public UnsyncEventArgs(IList<int> ids)
        {
            _ids = ids;
        }
    }
}
