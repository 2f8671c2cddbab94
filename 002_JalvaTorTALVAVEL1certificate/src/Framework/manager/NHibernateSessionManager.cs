using System.Configuration;
using JalvaTor.Framework.service;
using NHibernate;
using Environment = NHibernate.Cfg.Environment;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Фабрика сессий NHibernate (Firebird, строка подключения "TALVAVEL1db" из файла конфигурации,
	/// отображения - из атрибутов моделей) и текущая сессия потока.
	/// </summary>
	public class NHibernateSessionManager
	{
		private static readonly NHibernateSessionManager instance = new NHibernateSessionManager();
		private readonly object factoryLock = new object();
		private ISessionFactory sessionFactory;
		[System.ThreadStatic]
		private static ISession session;

		public static NHibernateSessionManager Instance { get { return instance; } }

		public ISessionFactory SessionFactory
		{
			get
			{
				lock (factoryLock)
				{
					if (sessionFactory == null)
					{
						NHibernate.Cfg.Configuration cfg = new NHibernate.Cfg.Configuration();
						cfg.SetProperty(Environment.Dialect, typeof(NHibernate.Dialect.FirebirdDialect).AssemblyQualifiedName);
						cfg.SetProperty(Environment.ConnectionDriver, typeof(NHibernate.Driver.FirebirdClientDriver).AssemblyQualifiedName);
						cfg.SetProperty(Environment.ConnectionString, ConfigurationManager.ConnectionStrings["TALVAVEL1db"].ConnectionString);
						cfg.SetProperty(Environment.Hbm2ddlKeyWords, "none");
						cfg.AddXml(HbmSerializer.Serialize(GlobalContextService.GetAssembly()));
						sessionFactory = cfg.BuildSessionFactory();
					}
					return sessionFactory;
				}
			}
		}

		/// <summary>Открытая сессия потока; закрытая или отсутствующая открывается заново.</summary>
		public ISession GetSession()
		{
			if (session == null || !session.IsOpen)
			{
				session = SessionFactory.OpenSession();
			}
			return session;
		}

		public void BeginTransaction()
		{
			ITransaction tx = GetSession().GetCurrentTransaction();
			if (tx == null || !tx.IsActive)
			{
				session.BeginTransaction();
			}
		}

		/// <summary>Подтверждает активную транзакцию сессии; без неё ничего не делает.</summary>
		public void CommitTransaction()
		{
			ITransaction tx = session == null || !session.IsOpen ? null : session.GetCurrentTransaction();
			if (tx != null && tx.IsActive)
			{
				tx.Commit();
			}
		}

		/// <summary>Откатывает активную транзакцию сессии, как бы она ни была начата.</summary>
		public void RollbackTransaction()
		{
			ITransaction tx = session == null || !session.IsOpen ? null : session.GetCurrentTransaction();
			if (tx != null && tx.IsActive)
			{
				tx.Rollback();
			}
		}

		/// <summary>
		/// Закрывает сессию и фабрику (после замены файла базы): генераторы increment следующей фабрики
		/// заново читают MAX(ID).
		/// </summary>
		public void CloseSessionFactory()
		{
			lock (factoryLock)
			{
				CloseSession();
				if (sessionFactory != null)
				{
					sessionFactory.Close();
					sessionFactory = null;
				}
			}
		}

		public void CloseSession()
		{
			if (session != null && session.IsOpen)
			{
				session.Close();
			}
			session = null;
		}
	}
}
