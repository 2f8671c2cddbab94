/*
 * Event data that carries one downloaded certificate draft to handlers, who can read it but not
 * replace it.
 */
using System;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    /// <summary>
    /// Проект сертификата, полученный с сервера палаты (SIM).
    /// </summary>
    public class SimDownloadDocumentEventArgs : EventArgs
    {
        /// <summary>
        /// Only the constructor assigns this, and Document has no setter, so the reference stays
        /// fixed.
        /// </summary>
        private Certificate document;
        public Certificate Document
        {
            get { return document; }
        }

        public SimDownloadDocumentEventArgs(Certificate document)
        {
            this.document = document;
        }
    }
}
