/*
 * Application exception that can carry the certificate changes that were not found. GetErrorString
 * turns that list into a readable report, one line per change.
 */
using System;
using System.Collections.Generic;
using System.Text;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.TALVAVEL1_certificate.util.exception
{
	public class AppSyncCertificateChangeException : AppException
	{
		private IList<CertificateChange> notFoundCertificates = new List<CertificateChange>();

		public AppSyncCertificateChangeException(String message, IList<CertificateChange> notFoundCertificates)
			: base(message)
		{
			// The single-argument constructor keeps the initial empty list, so its report has only
			// the header and a blank line.
			this.notFoundCertificates = notFoundCertificates;
		}
		public AppSyncCertificateChangeException(String message)
			:base(message){}

		public StringBuilder GetErrorString()
		{
			StringBuilder retstr = new StringBuilder();
			retstr.AppendLine("Не найдены следующие заключения для внесения изменений из ЦБД:");
			retstr.AppendLine();
			foreach (CertificateChange change in notFoundCertificates)
			{
				// Blank numbers are padded to six digits, so 42 prints as "000042".
				retstr.Append("Номер: ").Append(change.oldReferenceNo).Append(" Номер бланка: ").AppendLine(change.oldBlankNo.ToString("000000"));
			}
			return retstr;
		}
	}
}
