using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>Managers, models and list actions against Firebird.</summary>
	[Collection("db")]
	public class DataLayerTests
	{
		static Certificate NewCertificate(Arm arm, string referenceNo, int status, params string[] titles)
		{
			var c = new Certificate(CertificateFormat.Format2)
			{
				Arm = arm, ReferenceNo = referenceNo, BlankNo = int.Parse(referenceNo.Substring(4)), Status = status,
				Issued = DateTime.Today, Declaration = DateTime.Today, Sender = "ООО Экспортер " + referenceNo, Recipient = "Импортер " + referenceNo
			};
			foreach (string title in titles)
			{
				CertificateItem item = c.AddCertificateItem();
				item.Title = title;
				item.Idx = c.Items.Count;
			}
			return CertificateManager.Instance.createModel(c);
		}

		[Fact]
		public void CertificateWithItemsIsCreatedReadUpdatedAndDeleted()
		{
			Arm arm = Database.NewArm(101);
			Certificate created = NewCertificate(arm, "6101000001", 12, "Стол", "Стул");
			NHibernateSessionManager.Instance.CloseSession();

			Certificate read = CertificateManager.Instance.findModelById(created.Id);
			Assert.Equal(new[] { "Стол", "Стул" }, read.Items.Select(i => i.Title));
			Assert.Equal(0u, read.Sync);

			read.Items.Remove(read.Items[0]);
			read.AddCertificateItem().Title = "Шкаф";
			read.Sender = "ООО Новый";
			NHibernateSessionManager.Instance.CloseSession();
			CertificateManager.Instance.updateModel(read);
			NHibernateSessionManager.Instance.CloseSession();

			read = CertificateManager.Instance.findModelById(created.Id);
			Assert.Equal("ООО Новый", read.Sender);
			Assert.Equal(new[] { "Стул", "Шкаф" }, read.Items.Select(i => i.Title).OrderBy(t => t));

			CertificateManager.Instance.DeleteCertificate(read);
			NHibernateSessionManager.Instance.CloseSession();
			Assert.Null(CertificateManager.Instance.findModelById(created.Id));
		}

		[Fact]
		public void ReferenceAndBlankNumbersComeFromTheWorkstationRange()
		{
			Arm arm = Database.NewArm(102);
			var manager = CertificateManager.Instance;
			string first = manager.GenerateReferenceNr(arm, "RU", 5, 7);
			Assert.Equal(DateTime.Now.Year % 10 + "102000005", first);

			NewCertificate(arm, first, (int)CertificateStatus.ACTIVE);
			NewCertificate(arm, DateTime.Now.Year % 10 + "102000006", (int)CertificateStatus.PROJECT);
			NewCertificate(arm, DateTime.Now.Year % 10 + "102000007", (int)CertificateStatus.ACTIVE);
			Assert.Equal(6, manager.GenerateNextReferenceNr(arm, 5, 7));
			Assert.Equal(8, manager.GenerateBlankNr(arm));

			NewCertificate(arm, DateTime.Now.Year % 10 + "102000006", (int)CertificateStatus.ACTIVE);
			Assert.Throws<ReferenceNrGenerateException>(() => manager.GenerateNextReferenceNr(arm, 5, 7));
		}

		[Fact]
		public void UnsyncedCertificatesAreCountedListedAndMarkedSynced()
		{
			Arm arm = Database.NewArm(103);
			var manager = CertificateManager.Instance;
			Certificate issued = NewCertificate(arm, "6103000001", (int)CertificateStatus.ACTIVE);
			NewCertificate(arm, "6103000002", (int)CertificateStatus.PROJECT);

			Assert.True(manager.IsExistsUnsync(arm));
			Assert.Equal(1, manager.GetUnsyncCount(arm));
			Assert.Equal(new[] { issued.Id }, manager.GetUnsyncCertificates(arm).Select(c => c.Id));
			Assert.False(manager.IsExistsUnsync(arm, new List<int> { issued.Id }));
			Assert.True(manager.IsExistsUnsync(arm, new List<int>()));

			manager.UpdateSyncCertificate(issued);
			Assert.False(manager.IsExistsUnsync(arm));
			Assert.Equal(0, manager.GetUnsyncCount(arm));
		}

		[Fact]
		public void ListActionPagesSortsAndFilters()
		{
			Arm arm = Database.NewArm(104);
			for (int i = 1; i <= 5; i++)
				NewCertificate(arm, "6104" + i.ToString("000000"), i == 3 ? (int)CertificateStatus.ACTIVE : 12, i == 4 ? "Мебель офисная" : "Посуда");
			var action = new CertificateListAction { RowCount = 2 };
			action.find();
			Assert.Equal(5, action.getAllRowCount());
			action.RowCount = 0;
			action.find();
			CertificateManager.Instance.FillSearchCertificate(action.List);
			action.RowCount = 2;
			action.find();
			Assert.Equal(5, action.getAllRowCount());
			Assert.Equal(3, action.getPageAmount());
			action.sort("BlankNo");
			Assert.Equal(new[] { 1, 2 }, action.List.Select(c => c.BlankNo));
			action.next();
			Assert.Equal(new[] { 3, 4 }, action.List.Select(c => c.BlankNo));
			action.sort("BlankNo");
			action.last();
			Assert.Equal(new[] { 1 }, action.List.Select(c => c.BlankNo));

			action.getExpression("ReferenceNo").ExpValue = "_104%2";
			action.find();
			Assert.Equal(new[] { 2 }, action.List.Select(c => c.BlankNo));

			action.defaultFind();
			action.getExpression("Status").ExpValue = (int)CertificateStatus.ACTIVE;
			action.getExpression("Sender").ExpValue = "экспортер 6104000003";
			action.find();
			Assert.Equal(new[] { 3 }, action.List.Select(c => c.BlankNo));

			action.defaultFind();
			action.getExpression("CreatedFrom").ExpValue = DateTime.Now.AddDays(1);
			action.find();
			Assert.Empty(action.List);

			action.defaultFind();
			action.getExpression("CertificateItem.Title").ExpValue = new List<string> { "мебель" };
			action.find();
			Assert.Equal(new[] { 4 }, action.List.Select(c => c.BlankNo));
			action.getExpression("IssuedFrom").ExpValue = DateTime.Today.AddDays(1);
			action.find();
			Assert.Empty(action.List);
		}

		[Fact]
		public void ASavedCertificateMayNotTakeAnotherOnesNumbers()
		{
			Arm arm = Database.NewArm(108);
			Certificate first = NewCertificate(arm, "6108108001", 12);
			Certificate second = NewCertificate(arm, "6108108002", 12);
			var manager = CertificateManager.Instance;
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
				var old = new Certificate(pair.Item1) { Arm = arm, ReferenceNo = DateTime.Now.Year % 10 + "10900000" + (int)pair.Item1, BlankNo = 9000 + (int)pair.Item1, Status = 8, Issued = DateTime.Today, Declaration = DateTime.Today };
				old = CertificateManager.Instance.createModel(old);
				Assert.Equal(pair.Item2, action.GetNewModelByTemplate(old.Id, "RU").CertificateFormatType);
			}
		}

		[Fact]
		public void ReferenceListsAddFindAndClear()
		{
			var fcod = new CodFListAction();
			Assert.Equal("reference_element_added", Assert.Throws<AppAddNewReferenceElement>(() => fcod.InsertNew("П", 3)).Message);
			Assert.Equal("reference_element_added", Assert.Throws<AppAddNewReferenceElement>(() => fcod.InsertNew("Знак", 2)).Message);
			fcod.getExpression("Type").ExpValue = 3u;
			fcod.find();
			Assert.Equal(new[] { "П" }, fcod.List.Select(f => f.Code));
			fcod.Clear();
			fcod.find();
			Assert.Empty(fcod.List);

			CodAManager.Instance.createModel(new Acod { Code = "RU", Titlep = "Российская Федерация" });
			Assert.Equal("RU", new CodAListAction().GetCodeByTitle("Российская Федерация", "Titlep"));
			Assert.Single(CodAManager.Instance.GetAcodByTitleMask("%федерац%", "Titlep"));
			Assert.Null(CodAManager.Instance.GetAcodByCode("NN"));

			OkeicodManager.Instance.createModel(new Okeicod { Code = "796", LocalSymbol = "ШТ" });
			Assert.Equal("796", OkeicodManager.Instance.FindByLocaleSymbol("шт").Code);
			Assert.Null(OkeicodManager.Instance.FindByCode("797"));

			var ecod = new CodEListAction();
			Assert.Equal("reference_element_added", Assert.Throws<AppAddNewReferenceElement>(() => ecod.InsertNew("Коробка")).Message);
			Assert.Equal("reference_element_exists", Assert.Throws<AppAddNewReferenceElement>(() => ecod.InsertNew("Коробка")).Message);
		}

		[Fact]
		public void GoodsListIsRebuiltFromIssuedCertificates()
		{
			Arm arm = Database.NewArm(106);
			NewCertificate(arm, "6106000001", (int)CertificateStatus.ACTIVE, "Кирпич", "Цемент");
			NewCertificate(arm, "6106000002", (int)CertificateStatus.PROJECT, "Песок");
			GoodsManager.Instance.FillGoods();
			var action = new GoodsListAction();
			action.find();
			Assert.Contains(action.List, g => g.RuName == "Кирпич");
			Assert.DoesNotContain(action.List, g => g.RuName == "Песок");
			Assert.True(GoodsManager.Instance.IsElementByTitleExists("Цемент"));
		}

		[Fact]
		public void CodOkTotalIsTheUnionOfOkAndOk2()
		{
			OkcodManager.Instance.createModel(new Okcod { Code = "01.11", Title = "Пшеница", Formats = "1" });
			Ok2codManager.Instance.createModel(new Ok2cod { Code = "26.60", Title = "Аппараты", Formats = "3" });
			OkcodTotalManager.Instance.UpdateReference();
			OkcodTotalManager.Instance.UpdateReference();
			Assert.Equal("Аппараты", OkcodTotalManager.Instance.FindByCode("26.60").Title);
			Assert.True(OkcodTotalManager.Instance.IsExistOkcod("01.11"));
		}

		[Fact]
		public void WorkstationAndUserSettingsAreStoredAndReadBack()
		{
			Arm arm = Database.NewArm(107);
			arm.ArmSettings.SetString("ArchiveFilePath", "/tmp/archive");
			arm.ArmSettings.SetInt("ReferenceNrEnd", 500);
			ArmManager.Instance.SaveArmSettings(arm);
			var reread = new Arm { Id = arm.Id };
			ArmManager.Instance.LoadArmSettings(reread);
			Assert.Equal("/tmp/archive", reread.ArmSettings.GetString("ArchiveFilePath"));
			Assert.Equal(500, reread.ArmSettings.GetInt("ReferenceNrEnd"));

			UserProfile user = UserProfileManager.Instance.findModelById(1);
			user.UserSettings.ItemCountOnPage = 25;
			UserProfileManager.Instance.SaveUserSettings(user);
			var rereadUser = new UserProfile { Id = 1 };
			UserProfileManager.Instance.LoadUserSettings(rereadUser);
			Assert.Equal(25, rereadUser.UserSettings.ItemCountOnPage);
		}
	}
}
