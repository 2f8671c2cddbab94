/*
 * Exception type derived from AppException that can carry an extra version string; only the
 * message-plus-string constructor sets NewVerion, so the other three constructors leave it null.
 */
using System;
using JalvaTor.Framework.exception;

namespace JalvaTor.TALVAVEL1_certificate.util.exception
{
    public class AppSyncNewVersion : AppException
    {
        public readonly string NewVerion = null;

        public AppSyncNewVersion(string message)
            : base(message)
        {
        }

        public AppSyncNewVersion(string message, Exception ex)
            : base(message, ex)
        {
        }

        public AppSyncNewVersion(Exception ex)
            : base(ex)
        {
        }

        /// <summary>
        /// The second argument is stored as given, so passing null also leaves NewVerion null.
        /// </summary>
        public AppSyncNewVersion(String message, string newVerion)
            : base(message)
        {
            NewVerion = newVerion;
        }
    }
}
