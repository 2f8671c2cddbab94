/*
 * Manages Fcod rows through NHibernate sessions from SessionManager. The table is replaced in two
 * ways. InsertNewData deletes and inserts inside one transaction. UpdateReference reads a received
 * UTF-8 XML file, parses it against fcod.xsd, clears the table through ClearReference (which
 * commits on its own), creates each row, and then records the file's version in the ARM's
 * ArmFileVersion entry. IsElementByTitleExists counts rows that match a title and type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using NHibernate;
using NHibernate.Criterion;
using JalvaTor.Framework.exception;
using log4net;
using System.Collections;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using System.IO;
using JalvaTor.Framework.events;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class CodFManager : OrmModelManager<Fcod>, ICodFManager
    {

        public static CodFManager Instance {
            get {
                return Nested.CodFManager;
            }
        }

        /// <summary>
        /// The static readonly field is created by the nested type's initializer on first access to
        /// Instance, which gives one lazily built instance.
        /// </summary>
        private class Nested {
            internal static readonly CodFManager CodFManager = new CodFManager();
        }

        public override Type getModelClass()
        {
            return typeof(Fcod);
        }

        /// <summary>
        /// Clears the table and inserts in one transaction, so a failure partway leaves the old
        /// rows.
        /// </summary>
        public void InsertNewData(IList<Fcod> list) {
            try
            {
                ISession session = SessionManager.GetSession();

                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }

                //Очищаем таблицу
                this.SessionManager.BeginTransaction();
                // The delete is flushed before any insert, so the old rows are removed first in
                // the same transaction.
                this.DeleteAllRows(session);

                foreach (Fcod c in list)
                {
                    this.createModelInTransaction(session, c);
                }
                this.SessionManager.CommitTransaction();

            }
            catch (Exception e)
            {
                // Every failure, including the AppException thrown for a missing session, is
                // rolled back and rethrown as error_system.
                this.SessionManager.RollbackTransaction();
                throw new AppException("error_system", e);
            }
            finally
            {
                this.SessionManager.CloseSession();
            }
        }

        private void DeleteAllRows(ISession session)
        {
            //УДАЛЕНИЕ СТРОК
            if (session == null || !session.IsOpen)
                throw new AppException("error_fcod_deleteallrows");

            // The HQL form of Delete removes every Fcod entity that the query matches.
            session.Delete("FROM Fcod fc");
            session.Flush();
        }

        public void UpdateReference(JalvaTor.Framework.model.Arm arm, JalvaTor.Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e) {
            StreamReader reader = new StreamReader(e.Content, System.Text.Encoding.UTF8);
            string xmlReference = reader.ReadToEnd();
            // Empty content returns without touching the table or the stored version.
            if (string.IsNullOrEmpty(xmlReference))
                return;

            try {
                IList<Fcod> list = XmlParser.ParseFcod(xmlReference, "fcod.xsd");
                // A parse result that is null or empty also leaves the existing rows in place.
                if (list == null || list.Count == 0)
                    return;
                //Полное обновление справочника: очищ. таблицы, затем добавление
                this.ClearReference();
                foreach (Fcod fcod in list) {
                    // A row that fails to save ends the update, and the version is not saved.
                    this.createModel(fcod);
                }
                this.SaveReferenceFileVersion(arm, e.FileVersion);
            }
            catch(AppParseException error) {
                throw error;
            }
            catch (AppException ex) {
                throw ex;
            }
            catch (Exception ex) {
                throw new AppException("error_update_reference_fcod", ex);
            }
        }

        private void SaveReferenceFileVersion(JalvaTor.Framework.model.Arm arm, JalvaTor.Framework.util.xml.PojoClasses.FileVersion fileVersion) {
            IArmFileVersionManager manager = JalvaTor.Framework.manager.ArmFileVersionManager.Instance;
            JalvaTor.Framework.model.ArmFileVersion armFileVersion = manager.GetArmFileVersion(arm, fileVersion.name);
            // If there is no stored version entry for this file name, nothing is recorded.
            if (armFileVersion == null)
                return;

            try {
                // A version string that is not a whole number fails here and is reported under the
                // key error_save_fileversion_reference_ followed by the file name.
                armFileVersion.Version = Int32.Parse(fileVersion.version);
                manager.updateModel(armFileVersion);
            }
            catch (AppException ae) {
                throw ae;
            }
            catch (Exception ex) {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }

        public void ClearReference() {
            try {
                ISession session = SessionManager.GetSession();

                this.SessionManager.BeginTransaction();
                session.Delete("FROM Fcod fcod");
                this.SessionManager.GetSession().Flush();            
                this.SessionManager.CommitTransaction();
                session.Close();

            }
            catch (AppException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                this.SessionManager.RollbackTransaction();
                this.SessionManager.CloseSession();
                throw new AppException("system_error", e);
            }
        }

        public bool IsElementByTitleExists(string title, uint type) {
            try {
                ISession s = SessionManager.GetSession();
                // The title may match either Description or Code, but Type must also match; HQL
                // count returns Int64, hence UniqueResult<Int64>.
                long rowCount = s.CreateQuery("select count(o) from Fcod o where (o.Description=:title or o.Code=:title) and o.Type=:objtype")
                    .SetParameter("title", title).SetParameter("objtype", type).UniqueResult<Int64>();
                return rowCount > 0;
            }
            catch (AppException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new AppException("system_error", e);
            }
        }       
    }
}
