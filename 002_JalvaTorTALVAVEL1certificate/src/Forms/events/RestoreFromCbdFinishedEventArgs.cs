/*
 * Event data that passes the restored certificates to subscribers once the restore has finished.
 */
using System;
using System.Collections.Generic;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    ///<summary>Восстановление сертификатов из файла центральной базы закончено: восстановленные сертификаты</summary>
    public class RestoreFromCbdFinishedEventArgs : EventArgs
    {
        public RestoreFromCbdFinishedEventArgs(IList<Certificate> certificates)
        {
            Certificates = certificates;
        }

        /// <summary>
        /// Only the constructor sets this. It holds the same list instance the caller passed, so
        /// later changes to that list show here.
        /// </summary>
        public IList<Certificate> Certificates { get; private set; }
    }
}
