/*
 * Replaces the stored Ok2cod records from an XML reference file and looks single records up by
 * code, as a lazily created singleton on the generic ORM manager. UpdateReference first commits a
 * full delete through ClearReference. It then inserts every parsed record in one transaction on
 * the NHibernateSessionManager session, logs how long the clear and the inserts took, and finally
 * stores the file's version number for the given Arm.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NHibernate;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.events;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using System.Diagnostics;
using log4net;
namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class Ok2codManager : OrmModelManager<Ok2cod>, IOk2codManager
    {

        #region Singleton
        private class Nested
        {
            static Nested()
            {
            }
            internal static readonly Ok2codManager Ok2codManager = new Ok2codManager();
        }

        public static Ok2codManager Instance
        {
            get
            {
                return Nested.Ok2codManager;
            }
        }
        #endregion       

        /// <summary>
        /// Shared logger; UpdateReference writes its timing line through it at Info level.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(Ok2codManager));               

        public override System.Type getModelClass()
        {
            return typeof(Ok2cod);
        }


        public void UpdateReference(Arm arm, JalvaTor.Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            // Empty content returns before anything is deleted, as does a parse against okcod.xsd
            // that yields no records, so the table and the stored version stay untouched.
            System.IO.StreamReader sReader = new System.IO.StreamReader(e.Content, Encoding.UTF8);
            string content = sReader.ReadToEnd();
            if (String.IsNullOrEmpty(content))
            {
                return;
            }
            try
            {
                IList<Ok2cod> ok2codList = XmlParser.ParseOk2cod(content, "okcod.xsd");
                if (ok2codList == null || ok2codList.Count == 0)
                {
                    return;
                }
                // The stopwatch spans the clear and the insert transaction but not the version
                // save, so the logged time covers the data reload alone.
                Stopwatch sw = new Stopwatch();
                sw.Start();
                // This delete is committed before the insert transaction opens, so if an insert
                // fails afterwards the table stays empty rather than reverting to the old rows.
                this.ClearReference();
                NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
                ISession session = sessionManager.GetSession();
                ITransaction transaction = session.BeginTransaction();
                // A record that fails to insert ends the load: none of the records is committed
                // and the version is not recorded.
                foreach (Ok2cod okcod in ok2codList)
                {
                    this.createModelInTransactionQuiet(session, okcod);
                }
                // Flush sends the pending inserts before Commit. The session is closed only on
                // this success path, and the version is saved only after the data is committed.
                session.Flush();
                transaction.Commit();
                session.Close();
                sw.Stop();
                log.Info(String.Format("Ok2cod method UpdateReference time: {0}", sw.Elapsed));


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
                // Only exceptions other than AppException and AppParseException reach this
                // rollback and become error_update_reference_okcod; framework errors pass through
                // unchanged.
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("error_update_reference_okcod", ex);
            }
        }

        /// <summary>
        /// A missing ArmFileVersion entry skips the update silently. A non-integer version such as
        /// "2a" is wrapped with a key ending in the file name.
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

        /// <summary>
        /// Deletes every Ok2cod row in a transaction of its own and commits at once; non-framework
        /// errors roll back, close the session and become system_error.
        /// </summary>
        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("FROM Ok2cod ok2cod");                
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


        public Ok2cod FindByCode(string code)
        {
            // With several matches the first row in the returned list is taken; no match gives
            // null.
            ICollection<Expression> queryExpressions = new List<Expression>();
            queryExpressions.Add(new Expression(JalvaTor.Framework.util.enumeration.Condition.EQ, "Code", false, false, null, code));
            IList<Ok2cod> result = this.getList(null, queryExpressions, null).RetList;
            if (result != null && result.Count > 0)
            {
                return result[0];
            }
            return null;
        }

    }
}
