using System.Configuration;
using System.IO;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.manager;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>Archive and restore of the database, full clean of users, ARMs and chambers.</summary>
	[Collection("db")]
	public class AdminTests
	{
		[Fact]
		public void ArchiveHoldsTheDatabaseAndRestoreBringsBackWhatAFullCleanRemoved()
		{
			Arm arm = Database.NewArm(951);
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			ArchiveManager.Instance.CreateArchive(dir, CertificateType.TALVAVEL1);
			string zip = Path.Combine(dir, "TALVAVEL1_951_01.zip");
			using (var archive = Ionic.Zip.ZipFile.Read(zip))
			{
				string database = new FbConnectionStringBuilder(ConfigurationManager.ConnectionStrings["TALVAVEL1db"].ConnectionString).Database;
				Assert.Equal(new FileInfo(database).Length, archive["DBGZCT1.FDB"].UncompressedSize);
			}

			var session = NHibernateSessionManager.Instance.GetSession();
			using (var tx = session.BeginTransaction())
			{
				session.CreateSQLQuery("delete from certificate").ExecuteUpdate();
				tx.Commit();
			}
			new UserProfileListAction().Clear();
			new ArmListAction().Clear();
			new BelmevelListAction().Clear();
			Assert.Empty(new UserProfileListAction().List);
			Assert.Empty(new ArmListAction().List);
			Assert.Empty(new BelmevelListAction().List);

			ArchiveManager.Instance.RestoreFromArchive(zip);
			Assert.Equal("admin", UserProfileManager.Instance.findModelById(1).Login);
			Assert.Equal(951, ArmManager.Instance.findModelById(arm.Id).Belmevel.Idx);
			Directory.Delete(dir, true);
		}

		/// <summary>As the main form's "load XSD schema": encrypted, found by file name, a second load replaces it.</summary>
		[Fact]
		public void AnXsdSchemaIsStoredEncryptedAndReplacedByItsFileName()
		{
			IXsdSchemaManager manager = new XsdSchemaManager();
			foreach (string content in new[] { "<xs:schema id=\"1\"/>", "<xs:schema id=\"2\"/>" })
			{
				byte[] encrypted = AESDecryptor.Encrypt(Encoding.UTF8.GetBytes(content));
				XsdSchema schema = manager.GetXsdSchemaByFileName("admintest.xsd");
				if (schema == null)
				{
					manager.createModel(new XsdSchema { FileName = "admintest.xsd", FileContent = encrypted });
				}
				else
				{
					schema.FileContent = encrypted;
					manager.updateModel(schema);
				}
			}
			NHibernateSessionManager.Instance.CloseSession();
			XsdSchema stored = manager.GetXsdSchemaByFileName("admintest.xsd");
			Assert.NotEqual("<xs:schema id=\"2\"/>", Encoding.UTF8.GetString(stored.FileContent));
			Assert.Equal("<xs:schema id=\"2\"/>", stored.DecryptedContent);
		}

		[Fact]
		public void ArchiveIntoAMissingFolderIsRefused()
		{
			Database.NewArm(952);
			var ex = Assert.Throws<AppException>(() => ArchiveManager.Instance.CreateArchive("/tmp/no-such-folder-951", CertificateType.TALVAVEL1));
			Assert.Equal("error_archivedir_notfound", ex.Message);
		}
	}
}
