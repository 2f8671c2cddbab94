/*
 * Checks the certificate managers and the list action straight against the database, without
 * forms: numbers drawn from a workstation's range, the unsynced check, uniqueness of numbers and
 * the format that a template of an old medical format becomes. Each test makes its own workstation
 * with a distinct chamber index, so its numbers do not meet rows of other tests.
 */
using System;
using System.Collections.Generic;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>Managers, models and list actions against Firebird.</summary>
	[Collection("db")]
	public class DataLayerTests
	{
		/// <summary>
		/// The blank number is the reference from its fifth character on: "6108108001" gives
		/// 108001, "6102000007" gives 7.
		/// </summary>
		static Certificate NewCertificate(Arm arm, string referenceNo, int status)
		{
			return CertificateManager.Instance.createModel(new Certificate(CertificateFormat.Format2)
			{
				Arm = arm, ReferenceNo = referenceNo, BlankNo = int.Parse(referenceNo.Substring(4)), Status = status,
				Issued = DateTime.Today, Declaration = DateTime.Today, Sender = "ООО Экспортер " + referenceNo, Recipient = "Импортер " + referenceNo
			});
		}

		[Fact]
		public void ReferenceAndBlankNumbersComeFromTheWorkstationRange()
		{
			Arm arm = Database.NewArm(102);
			var manager = CertificateManager.Instance;
			string first = manager.GenerateReferenceNr(arm, "RU", 5, 7);
			// With no certificate yet, the range 5 to 7 yields its lowest number, padded to six
			// digits after the year digit and chamber index.
			Assert.Equal(DateTime.Now.Year % 10 + "102000005", first);

			NewCertificate(arm, first, (int)CertificateStatus.ACTIVE);
			NewCertificate(arm, DateTime.Now.Year % 10 + "102000006", (int)CertificateStatus.PROJECT);
			NewCertificate(arm, DateTime.Now.Year % 10 + "102000007", (int)CertificateStatus.ACTIVE);
			// Numbers 5 and 7 are active while 6 is only a project, so 6 is offered again. The
			// next blank is 8, one above the highest blank, 7.
			Assert.Equal(6, manager.GenerateNextReferenceNr(arm, 5, 7));
			Assert.Equal(8, manager.GenerateBlankNr(arm));

			NewCertificate(arm, DateTime.Now.Year % 10 + "102000006", (int)CertificateStatus.ACTIVE);
			// An active certificate now also holds number 6, so the whole range is taken and
			// generation throws.
			Assert.Throws<ReferenceNrGenerateException>(() => manager.GenerateNextReferenceNr(arm, 5, 7));
		}

		/// <summary>An empty list of ids to leave out checks every unsynced certificate of the workstation; projects do not count.</summary>
		[Fact]
		public void AnEmptyListOfIdsLeftOutChecksEveryUnsyncedCertificate()
		{
			Arm arm = Database.NewArm(103);
			NewCertificate(arm, "6103000002", (int)CertificateStatus.PROJECT);
			Assert.False(CertificateManager.Instance.IsExistsUnsync(arm, new List<int>()));
			NewCertificate(arm, "6103000001", (int)CertificateStatus.ACTIVE);
			Assert.True(CertificateManager.Instance.IsExistsUnsync(arm, new List<int>()));
		}

		[Fact]
		public void ASavedCertificateMayNotTakeAnotherOnesNumbers()
		{
			Arm arm = Database.NewArm(108);
			Certificate first = NewCertificate(arm, "6108108001", 12);
			Certificate second = NewCertificate(arm, "6108108002", 12);
			var manager = CertificateManager.Instance;
			// Passing first's own id lets first keep its blank, while second's blank or reference
			// counts as taken.
			Assert.True(manager.CheckUniqueBlankNo(first.BlankNo, false, first.Id));
			Assert.False(manager.CheckUniqueBlankNo(second.BlankNo, false, first.Id));
			Assert.False(manager.CheckUniqueReferenceNo(second.ReferenceNo, "108", false, first.Id));
		}

		[Fact]
		public void TemplatesOfOldMedicalFormatsBecomeTheirPp1875Successors()
		{
			Arm arm = Database.NewArm(109);
			var action = new CertificateListAction();
			foreach (var pair in new[] { (CertificateFormat.Format3, CertificateFormat.Format14), (CertificateFormat.Format6, CertificateFormat.Format15) })
			{
				// The reference ends in the format's number, so both saved templates differ.
				var old = new Certificate(pair.Item1) { Arm = arm, ReferenceNo = DateTime.Now.Year % 10 + "10900000" + (int)pair.Item1, BlankNo = 9000 + (int)pair.Item1, Status = 8, Issued = DateTime.Today, Declaration = DateTime.Today };
				old = CertificateManager.Instance.createModel(old);
				Assert.Equal(pair.Item2, action.GetNewModelByTemplate(old.Id, "RU").CertificateFormatType);
			}
		}
	}
}
