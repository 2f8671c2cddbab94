/*
 * Manages the stored Acod records as a process-wide singleton built on the generic ORM manager. It
 * looks records up by code or by a title column and can replace the whole table in two ways.
 * InsertNewData deletes and reinserts inside one transaction on the SessionManager session.
 * UpdateReference parses an XML reference file, clears the table in its own committed transaction,
 * creates each record separately and then stores the file's version number against the given Arm.
 * Failures reach callers as AppException, either passed through or wrapping the original error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JalvaTor.Framework.exception;
using NHibernate;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.events;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class CodAManager : OrmModelManager<Acod>, ICodAManager
    {

        #region Singleton
        /// <summary>
        /// The explicit static constructor makes the runtime create the instance on the first read
        /// of Instance, and only once, without explicit locking.
        /// </summary>
        private class Nested
        {
            static Nested()
            {
            }
            internal static readonly CodAManager CodAManager = new CodAManager();
        }

        public static CodAManager Instance
        {
            get
            {
                return Nested.CodAManager;
            }
        }
        #endregion                       

        public override System.Type getModelClass()
        {
            return typeof(Acod);
        }

        /// <summary>
        /// Called only from InsertNewData after its transaction has begun, so nothing here commits;
        /// Flush sends the delete of every Acod row to the database before the inserts that follow.
        /// </summary>
        private void DeleteAllRows(ISession session)
        {
            if (session == null || !session.IsOpen)
            {
                throw new AppException("error_acod_deleteallrows");
            }
            session.Delete("FROM Acod ac");
            session.Flush();
        }


        /// <summary>
        /// The delete and the inserts commit together. A failure partway is rolled back whole, so
        /// the old rows stay. The session is closed on both success and failure.
        /// </summary>
        public void InsertNewData(IList<Acod> list)
        {
            // Every failure, including the AppException for a missing session, lands in the catch
            // below and is rewrapped as error_system. An empty list commits an empty table. A null
            // list fails at the foreach after the delete, and the rollback keeps the old rows.
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                SessionManager.BeginTransaction();
                this.DeleteAllRows(session);
                foreach (Acod acod in list)
                {
                    this.createModelInTransaction(session, acod);
                }
                SessionManager.CommitTransaction();
            }
            catch (Exception e)
            {

                SessionManager.RollbackTransaction();
                throw new AppException("error_system", e);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }
        
        /// <summary>
        /// get code by title
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public string GetCodeByTitle(string title, string caseField)
        {
            // caseField names the Acod property compared for exact equality, such as Title or
            // TitleEng. With several matches the first row in the returned list wins; no match or
            // a null list gives null.
            ICollection<Expression> queryExpressions = new List<Expression>();
            queryExpressions.Add(new Expression(JalvaTor.Framework.util.enumeration.Condition.EQ, caseField, false, false, null, title));
            IList<Acod> result = this.getList(null, queryExpressions, null).RetList;
            if (result != null && result.Count > 0)
            {
                return result[0].Code;
            }
            return null;
        }
        /// <summary>
        /// get list acod by title
        /// </summary>
        /// <param name="title"></param>
        /// <param name="caseField">Title, TitleEng</param>
        /// <returns></returns>
        public IList<Acod> GetAcodByTitleMask(string title, string caseField)
        {
            ICollection<Expression> queryExpressions = new List<Expression>();
            // ILIKE asks for a case-insensitive pattern match rather than the exact match of
            // GetCodeByTitle; the list from getList is returned as is, null included.
            queryExpressions.Add(new Expression(JalvaTor.Framework.util.enumeration.Condition.ILIKE, caseField, false, false, null, title));
            return this.getList(null, queryExpressions, null).RetList;
        }

        /// <summary>
        /// get acod by code
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public Acod GetAcodByCode(string code)
        {
            ICollection<Expression> queryExpressions = new List<Expression>();
            queryExpressions.Add(new Expression(JalvaTor.Framework.util.enumeration.Condition.EQ, "Code", false, false, null, code));
            // With several rows sharing a code, the first in the returned list is used; no match
            // gives null.
            IList<Acod> result = this.getList(null, queryExpressions, null).RetList;
            if (result != null && result.Count > 0)
            {
                return result[0];
            }
            return null;
        }

        #region acod reference method

        /// <summary>
        /// update reference for acod
        /// </summary>
        /// <param name="arm"></param>
        /// <param name="e"></param>
        public void UpdateReference(Arm arm, JalvaTor.Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            // Empty content returns before anything is deleted, so the rows and the stored version
            // stay as they were.
            System.IO.StreamReader sReader = new System.IO.StreamReader(e.Content, Encoding.UTF8);
            string content = sReader.ReadToEnd();
            if (String.IsNullOrEmpty(content))
            {
                return;
            }
            try
            {
                // A null or empty parse result also returns before ClearReference, so a file with
                // no records never empties the table.
                IList<Acod> acodList = XmlParser.ParseAcod(content, "acod.xsd");
                if (acodList == null || acodList.Count == 0)
                {
                    return;
                }
                // ClearReference commits on its own, so the deletion holds even if a later
                // createModel fails, leaving the table empty or partly filled.
                this.ClearReference();
                foreach (Acod acod in acodList)
                {
                    // Each record is created on its own, unlike the single shared transaction
                    // used for Ok2cod. A failing record ends the update, and the version is not
                    // saved.
                    this.createModel(acod);
                }
                this.SaveReferenceFileVersion(arm, e.FileVersion);
            }
            catch (AppParseException ape)
            {
                throw ape;
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception ex)
            {
                throw new AppException("error_update_reference_acod", ex);
            }
        }


        /// <summary>
        /// clear acod reference
        /// </summary>
        public void ClearReference()
        {
            // Separate transaction that deletes every row and commits at once. An AppException is
            // rethrown without rollback; any other error rolls back, closes the session and
            // becomes system_error.
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("FROM Acod acod");               
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception e)
            {
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("system_error", e);
            }
        }      
        #endregion

        /// <summary>
        /// Saves only when an ArmFileVersion entry already exists for this Arm and file name, and
        /// otherwise returns quietly. The version must parse as an int: "12" stores 12, while "1.2"
        /// throws and is wrapped with a key ending in the file name.
        /// </summary>
        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            IArmFileVersionManager armFileVersionManager = ArmFileVersionManager.Instance;
            ArmFileVersion armFileVersion = armFileVersionManager.GetArmFileVersion(arm, fileVersion.name);
            if (armFileVersion == null)
            {
                return;
            }
            try
            {
                armFileVersion.Version = int.Parse(fileVersion.version);
                armFileVersionManager.updateModel(armFileVersion);
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }        
    }
}
