/*
 * Manages Contragent records through NHibernate sessions obtained from SessionManager, and is
 * exposed as a lazily created singleton. FillContragentList rebuilds the whole contragent table
 * from certificate senders and recipients in one transaction. Clear deletes every Contragent
 * through HQL, and IsElementByTitleExists checks whether a title is present. FillContragentList
 * closes the session in finally, while Clear closes it on success and on failures other than
 * AppException. Failures other than AppException are wrapped in an AppException with a message
 * key.
 */
using System;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.exception;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class ContragentManager : OrmModelManager<Contragent>, IContragentManager
    {
        public static ContragentManager Instance
        {
            get { return Nested.ContragentManager; }
        }

        public override Type getModelClass()
        {
            return typeof(Contragent);
        }

        public Contragent InsertNew(string value, uint type)
        {
            return null;
        }
        public void FillContragentList()
        {
            try
            {
                var session = SessionManager.GetSession();
                // A null session means there is no database connection, and this is reported
                // before any transaction is begun.
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                SessionManager.BeginTransaction();
                // The delete and the insert run inside one transaction, so if the insert fails the
                // rollback also undoes the delete and the old rows remain.
                var query = session.CreateSQLQuery("Delete from CONTRAGENT");
                query.UniqueResult();
                // Rebuilds rows from certificates with status 7. Distinct trimmed non-empty
                // senders get TYPE 0, distinct trimmed non-empty recipients get TYPE 1, and each
                // row gets an id from GEN_CONTRAGENT_ID. DISTINCT applies to each branch
                // separately, so a name used as both sender and recipient yields two rows. For
                // example, ' Alpha ' as sender twice and as recipient once gives (0,'Alpha') and
                // (1,'Alpha').
                query = session.CreateSQLQuery("insert into contragent (id, \"TYPE\", title) "+
                    "select next value for GEN_CONTRAGENT_ID, \"TYPE\", title "+
                    "    from (select distinct 0 as \"TYPE\", " +
                    "    trim(coalesce(sender, '')) title from certificate where char_length(trim(coalesce(sender, ''))) > 0 and certificate.status = 7 "+
                    "union all select distinct 1 as \"TYPE\", trim(coalesce(recipient, '')) title from certificate where char_length(trim(coalesce(recipient, ''))) > 0 and certificate.status = 7 )c");
                query.UniqueResult();
                session.Flush();
                SessionManager.CommitTransaction();
            }
            catch (AppException ex)
            {
                SessionManager.RollbackTransaction();
                throw ex;
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                throw new AppException("error_system", ex);
            }
            finally
            {
                // Runs on both success and failure, so the session is released whichever path is
                // taken.
                SessionManager.CloseSession();
            }
        }

        public void Clear()
        {
            try
            {
                var session = SessionManager.GetSession();
                SessionManager.BeginTransaction();

                // The HQL delete removes every Contragent entity, and the flush pushes the deletes
                // to the database before the commit.
                session.Delete("from Contragent");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("system_error", ex);

            }
        }

        public bool IsElementByTitleExists(string title, uint type)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                // Counts Contragent rows whose Title equals title exactly, and any count above
                // zero means the title exists.
                long count = session.CreateQuery("select count(o) from Contragent o where o.Title=:title")
                        .SetParameter("title", title).UniqueResult<long>();
                return count > 0;
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("system_error", ex);

            }
        }
        
        /// <summary>
        /// Holder whose static constructor creates the single instance on the first access to
        /// Instance. The explicit static constructor keeps the runtime from initialising the
        /// instance any earlier.
        /// </summary>
        private class Nested
        {
            static internal readonly ContragentManager ContragentManager;

            static Nested()
            {
                ContragentManager = new ContragentManager();
            }
        }        
        
        }
}
