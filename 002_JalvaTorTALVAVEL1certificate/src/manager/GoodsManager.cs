/*
 * Manages Goods entities. FillGoods rebuilds the GOODS table with native SQL in one transaction:
 * it deletes every row, then inserts one row for each distinct non-null certificate item title
 * whose certificate has status 7, taking ids from GEN_goods_ID and leaving code and enname null.
 * Clear removes all Goods through the ORM instead, and IsElementByTitleExists checks for an exact
 * RuName match.
 */
using System;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using NHibernate;
using NHibernate.Criterion;
using JalvaTor.Framework.exception;
using log4net;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using JalvaTor.Framework.events;

namespace JalvaTor.TALVAVEL1_certificate.manager {
    public class GoodsManager : OrmModelManager<Goods>, IGoodsManager {  
        
        public static GoodsManager Instance {
            get {
                return Nested.GoodsManager;
            }
        }
    
        private class Nested {
            internal static readonly GoodsManager GoodsManager = new GoodsManager();
        }

        public override Type getModelClass()
        {
            return typeof(Goods);
        }

        public void FillGoods() {
            try {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                this.SessionManager.BeginTransaction();
                IQuery query = session.CreateSQLQuery("Delete from GOODS");
                // UniqueResult only executes the statement here; its result is ignored.
                query.UniqueResult();

                // DISTINCT compares raw titles, so titles that differ only by case or outer spaces
                // each get their own row.
                query = session.CreateSQLQuery(
            @"insert into goods (id, code, enname, runame) select next value for GEN_goods_ID, null, null, runame_ from (
                    select distinct ci.title as runame_ 
                    from certificate_item ci inner join certificate as cert on cert.ID = ci.certificate and cert.status = 7
                    where ci.title is not null
                    and not exists( 
                      select id 
                       from goods g
                      where lower(trim(g.runame)) = lower(trim(ci.title))
                    )
                    )");
                query.UniqueResult();


                // The flush is done before commit so both native statements are applied within the
                // transaction.
                session.Flush();
                this.SessionManager.CommitTransaction();
            }
            catch (AppException e)
            {
                // Here, unlike in Clear, an AppException is also rolled back before being
                // rethrown; the finally block closes the session in every case.
                this.SessionManager.RollbackTransaction();
                throw e;
            }
            catch (Exception e)
            {
                this.SessionManager.RollbackTransaction();
                throw new AppException("error_system", e);
            }
            finally {
                this.SessionManager.CloseSession();
            }
        }

        /// <summary>
        /// Deletes every Goods entity through the ORM and closes the session; a failed delete is
        /// rolled back first.
        /// </summary>
        public void Clear() {
            try {
                ISession session = SessionManager.GetSession();

                this.SessionManager.BeginTransaction();
                session.Delete("from Goods");
                this.SessionManager.GetSession().Flush();            
                this.SessionManager.CommitTransaction();
                session.Close();

            }
            catch (AppException e)
            {
                // An AppException is rethrown without rollback or closing; other failures are
                // rolled back, the session is closed, and the error is wrapped as system_error.
                throw e;
            }
            catch (Exception e)
            {
                this.SessionManager.RollbackTransaction();
                this.SessionManager.CloseSession();
                throw new AppException("system_error", e);
            }
        }

        public bool IsElementByTitleExists(string title) {
          
            try {
                ISession s = SessionManager.GetSession();
                // Compares RuName to the title as given, with no trimming or lowercasing, unlike
                // the check inside FillGoods.
                long rowCount = s.CreateQuery("select count(o) from Goods o where o.RuName=:title")
                    .SetParameter("title", title).UniqueResult<Int64>();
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
