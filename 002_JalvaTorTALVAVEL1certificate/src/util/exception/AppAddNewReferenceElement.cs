/*
 * Internal AppException subtype that only forwards its message to the base constructor.
 */
using JalvaTor.Framework.exception;

namespace JalvaTor.TALVAVEL1_certificate.util.exception
{
    class AppAddNewReferenceElement : AppException
    {
        public AppAddNewReferenceElement(string message)
            : base(message)
        {
        }
    }
}
