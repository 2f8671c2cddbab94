using System;
using System.Configuration;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using System.Globalization;
using JalvaTor.Framework.settings;
using JalvaTor.TALVAVEL1_certificate;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>A fresh database from Data/schema.sql, once per run; the program's session manager points at it.</summary>
	public class Database
	{
		public Database()
		{
			string cs = ConfigurationManager.ConnectionStrings["TALVAVEL1db"].ConnectionString;
			FbConnection.ClearAllPools();
			FbConnection.CreateDatabase(cs, 16384, true, true);
			using (var connection = new FbConnection(cs))
			{
				connection.Open();
				var script = new FbScript(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "schema.sql")));
				script.Parse();
				var batch = new FbBatchExecution(connection);
				batch.AppendSqlStatements(script);
				batch.Execute(true);
			}
			Init();
		}

		/// <summary>What Program.Main and FrmStarter set up before any form opens.</summary>
		public static void Init()
		{
			GlobalContextService.SetAssembly(typeof(Certificate).Assembly);
			Program.appSettings = AppSettings.Instance;
			GlobalContextService.SetGlobalResourseManager(new GlobalResourceManager(new CultureInfo(AppSettings.Instance.Culture)));
			XmlParser.Init();
			FrmStarter.AddSeedUser();
		}

		/// <summary>The one value of an SQL query with positional parameters, read through the program's session.</summary>
		public static object Scalar(string sql, params object[] values)
		{
			var query = NHibernateSessionManager.Instance.GetSession().CreateSQLQuery(sql);
			for (int i = 0; i < values.Length; i++) query.SetParameter(i, values[i]);
			return query.UniqueResult();
		}

		public static readonly string SampleIcod = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "registration", "i.cod"));

		/// <summary>A new workstation of a new chamber with the sample's expired key, made current, with the seed user current.</summary>
		public static Arm NewArm(int belmevelIdx)
		{
			var session = NHibernateSessionManager.Instance.GetSession();
			var belmevel = new Belmevel { Idx = belmevelIdx, Title = "ТПП " + belmevelIdx };
			var arm = new Arm { Idx = 1, Belmevel = belmevel, Version = "1.0", Icod = File.ReadAllBytes(SampleIcod) };
			using (var tx = session.BeginTransaction())
			{
				session.Save(belmevel);
				session.Save(arm);
				tx.Commit();
			}
			GlobalContextService.SetCurrentArm(arm);
			GlobalContextService.SetCurrentUser(UserProfileManager.Instance.findModelById(1));
			return arm;
		}
	}

	[CollectionDefinition("db")]
	public class DatabaseCollection : ICollectionFixture<Database> { }
}
