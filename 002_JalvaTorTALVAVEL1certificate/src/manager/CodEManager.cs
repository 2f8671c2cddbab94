/*
 * Manages the Ecod reference table through the ORM base class, with one lazily created shared
 * instance. The table can be replaced in two ways. InsertNewData deletes and inserts inside one
 * transaction. UpdateReference parses downloaded XML, clears the table in its own transaction,
 * inserts row by row, then records the file version against the Arm. IsElementByTitleExists checks
 * for an exact title.
 */
using System;
using System.Collections.Generic;
using System.Text;

using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using System.Collections;
using NHibernate;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util.xml;
using JalvaTor.Framework.settings;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Framework.model;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class CodEManager : OrmModelManager<Ecod>, ICodEManager
    {
        /// <summary>
        /// Reading Nested.CodEManager creates the instance on first access; the empty static
        /// constructor in Nested stops the runtime from initialising it earlier.
        /// </summary>
        public static CodEManager Instance
        {
            get { return Nested.CodEManager; }
        }

        /// <summary>
        /// получение типа модели
        /// </summary>
        /// <returns></returns>
        public override Type getModelClass()
		{
            return typeof(Ecod);
		}
        /// <summary>
        /// Добавляет новые данные в техническую таблицу
        /// </summary>
        /// <param name="list"></param>
        public void InsertNewData(IList<Ecod> list)
        {
            // A null session throws inside the try, so the catch below still rolls back and
            // rewraps it as error_system. The finally closes the session on every path.
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                SessionManager.BeginTransaction();
                DeleteAllRows(session);
                foreach (Ecod ecod in list)
                {
					createModelInTransaction(session,ecod);
                }
                SessionManager.CommitTransaction();
            }
            catch (Exception ex)
            {
                // The delete and the inserts are one transaction: a failure leaves the old rows.
                SessionManager.RollbackTransaction();
                throw new AppException("error_system", ex);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        /// <summary>
        /// Удаляет все записи из таблицы категорий
        /// </summary>
        /// <param name="session"></param>
		private void DeleteAllRows(ISession session)
		{
			if (session == null || !session.IsOpen)
			{
                throw new AppException("error_ecod_deleteallrows");
			}
			// Deletes every Ecod row with an HQL query. The Flush sends these deletes to the
			// database before the caller queues its inserts in the same session.
			session.Delete("FROM Ecod ec");
			session.Flush();			
        }

        public void UpdateReference(Arm arm, JalvaTor.Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            // The stream is read as UTF-8; empty content returns before anything is cleared.
            System.IO.StreamReader sr = new System.IO.StreamReader(e.Content, System.Text.Encoding.UTF8);
            String content = sr.ReadToEnd();
            if (String.IsNullOrEmpty(content))
            {
                return;
            }
            try
            {
                // Parsing is checked against ecod.xsd, and a null or empty result also returns
                // with the table untouched.
                IList<Ecod> list = JalvaTor.TALVAVEL1_certificate.util.xml.XmlParser.ParseEcod(content, "ecod.xsd");
                if (list == null || 0 == list.Count)
                {
                    return;
                }
                // ClearReference commits on its own, so the old rows are gone before the first new
                // row is inserted.
                ClearReference();
                foreach (Ecod model in list)
                {
                    // A row that fails to insert ends the update, and the version is not saved.
                    createModel(model);
                }
                SaveReferenceFileVersion(arm, e.FileVersion);
            }
            catch (AppParseException ape)
            {
                throw ape;
            }
            catch (AppException aex)
            {
                throw aex;
            }
            catch (Exception ex)
            {
                throw new AppException("error_update_reference_ecod", ex);
            }
        }

        /// <summary>
        /// Stores the received version number on the Arm's version record for this file name; if no
        /// record exists, nothing is saved. A version string that is not an integer makes
        /// Int32.Parse throw, and that error is wrapped under a key ending in the file name.
        /// </summary>
        private void SaveReferenceFileVersion(Arm arm, JalvaTor.Framework.util.xml.PojoClasses.FileVersion fileVersion)
        {
            IArmFileVersionManager avMgr = ArmFileVersionManager.Instance;
            ArmFileVersion armFileVersion = avMgr.GetArmFileVersion(arm, fileVersion.name);
            if (armFileVersion == null) { return; }
            try
            {
                armFileVersion.Version = Int32.Parse(fileVersion.version);
                avMgr.updateModel(armFileVersion);
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception ex)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }

        /// <summary>
        /// Deletes all rows in a transaction of its own and closes the session on success. A
        /// non-AppException failure is rolled back, the session closed, and the error wrapped as
        /// system_error.
        /// </summary>
        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("FROM Ecod ecod");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
            }
            catch (AppException aa)
            {
                throw aa;
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("system_error", ex);
            }
        }

        public bool IsElementByTitleExists(String title)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                // The title is bound as a named parameter, so the count matches exact titles only;
                // one or more matching rows gives true.
                long cnt = session.CreateQuery("select count(o) from Ecod o where o.Title=:title")
                    .SetParameter("title", title).UniqueResult<long>();
                return 0 < cnt;
            }
            catch (AppException aa)
            {
                throw aa;
            }
			catch (Exception ex)
			{
                throw new AppException("system_error", ex);
			}
        }

        class Nested
        {
            static Nested() { }
            internal readonly static CodEManager CodEManager = new CodEManager();
        }
    }
}
