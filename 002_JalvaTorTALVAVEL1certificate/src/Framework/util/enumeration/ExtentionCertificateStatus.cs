/*
 * Maps certificate statuses to resource keys, display colours and the list offered in search.
 * Values arrive as ints or enum members. GetStatusByValue turns undefined ints into ALL, so every
 * lookup through it lands on a key present in descriptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace JalvaTor.Framework.util.enumeration
{
	/// <summary>
	/// Описания (ключи ресурсов), цвета и списки статусов сертификата.
	/// </summary>
	public static class ExtentionCertificateStatus
	{
		private static readonly CertificateStatus[] searchStatuses =
		{
			CertificateStatus.ALL, CertificateStatus.PROJECT, CertificateStatus.PREISSUED, CertificateStatus.ACTIVE,
			CertificateStatus.EXPIRED_CORRECTED, CertificateStatus.CANCELED, CertificateStatus.DUPLICATE, CertificateStatus.EXPIRED
		};

		/// <summary>
		/// Holds one entry per distinct numeric value. Synonyms such as Issued share ACTIVE's entry
		/// because they are the same value.
		/// </summary>
		private static readonly Dictionary<CertificateStatus, string> descriptions = new Dictionary<CertificateStatus, string>
		{
			{ CertificateStatus.ALL, "status_all" }, { CertificateStatus.PREISSUED, "status_preissued" },
			{ CertificateStatus.ACTIVE, "status_issued" }, { CertificateStatus.EXPIRED_CORRECTED, "status_corrupted" },
			{ CertificateStatus.CANCELED, "status_canceled" }, { CertificateStatus.DUPLICATE, "status_duplicate" },
			{ CertificateStatus.EXPIRED, "status_expired" }, { CertificateStatus.PROJECT, "status_project" },
			{ CertificateStatus.DELETED, "status_deleted" }
		};

		/// <summary>
		/// Ключ ресурса с названием статуса, например "status_issued".
		/// </summary>
		public static string GetDescription(CertificateStatus status)
		{
			// Because the value passes through GetStatusByValue, an out-of-range cast such as
			// (CertificateStatus)5 yields "status_all" instead of a missing-key exception.
			return descriptions[GetStatusByValue((int)status)];
		}

		public static string GetDescription(int status)
		{
			return GetDescription(GetStatusByValue(status));
		}

		/// <summary>
		/// Неизвестное значение даёт ALL.
		/// </summary>
		public static CertificateStatus GetStatusByValue(int status)
		{
			return Enum.IsDefined(typeof(CertificateStatus), status) ? (CertificateStatus)status : CertificateStatus.ALL;
		}

		/// <summary>
		/// Статусы для выбора в поиске; первый - "все" (0).
		/// </summary>
		public static IEnumerable<CertificateStatus> GetValuesByCertificateType(CertificateType type)
		{
			// The same array is returned for each application type, and it starts with ALL.
			return searchStatuses;
		}

		public static Color GetColor(CertificateStatus status)
		{
			switch (status)
			{
				case CertificateStatus.PREISSUED: return Color.LightYellow;
				case CertificateStatus.ACTIVE: return Color.PaleGreen;
				case CertificateStatus.EXPIRED_CORRECTED: return Color.Silver;
				case CertificateStatus.CANCELED: return Color.LightPink;
				case CertificateStatus.DUPLICATE: return Color.LightSkyBlue;
				case CertificateStatus.EXPIRED: return Color.Gainsboro;
				// ALL, PROJECT and DELETED have no case here, so they get white.
				default: return Color.White;
			}
		}
	}
}
