/*
 * Manages the combined code reference held in the COD_OK_TOTAL table and its `OkcodTotal` ORM
 * model. It can empty the table, look up one entry by code, and check whether a code exists with a
 * raw count query. It can also rebuild the table from the COD_OK and COD_OK2 tables, and widen the
 * TITLE columns. `UpdateReference` and `ClearReference` each do their work inside one transaction
 * taken from `SessionManager`, then commit it. A single shared instance is reached through
 * `Instance`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;

using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using NHibernate.SqlCommand;
using NHibernate.Dialect;
using JalvaTor.Framework.exception;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class OkcodTotalManager : OrmModelManager<OkcodTotal>, IOkcodTotalManager
    {

        /// <summary>
        /// One instance is created and kept by the nested holder class, and every caller gets that
        /// same instance.
        /// </summary>
        public static OkcodTotalManager Instance { get { return Nested.OkcodTotalManager; } }

        public override Type getModelClass()
        {
            return typeof(OkcodTotal);
        }

        // Очистка справочника
        public void ClearReference()
        {
            // The delete, flush and commit all run on the session and transaction that
            // `SessionManager` hands out. `AppException` is passed up unchanged, and any other
            // failure is wrapped as "system_error".
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();

                // This HQL delete has no WHERE clause, so it removes every `OkcodTotal` row.
                session.Delete("FROM OkcodTotal okcodTotal");

                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();

            }
            catch (AppException appException)
            {
                throw appException;
            }
            catch (Exception ex)
            {
                throw new AppException("system_error", ex);
            }
        }

        /// <summary>
        /// Returns the first entry whose `Code` equals the argument, or null when nothing matches.
        /// When several rows share a code, the one returned is whichever the list query yields
        /// first.
        /// </summary>
        public OkcodTotal FindByCode(string code)
        {
            ICollection<Expression> expressions = new List<Expression>();
            // This builds a single EQ condition on the `Code` property. It is the only filter
            // passed to `getList`; no ordering or paging is given.
            expressions.Add(new Expression(Condition.EQ, "Code", false, false, null, code));

            IList<OkcodTotal> okcodTotals = getList(null, expressions, null).RetList;

            if (okcodTotals != null && okcodTotals.Count > 0)
            {
                return okcodTotals[0];
            }

            return null;
        }

        public bool IsExistOkcod(string code)
        {
            try
            {
                // The code is bound as the single positional parameter (index 0), not concatenated
                // into the SQL text.
                String sqlQuery =
                  "select count(c.id) from COD_OK_TOTAL as c where c.code = ?";
                ISQLQuery query = SessionManager.GetSession().CreateSQLQuery(sqlQuery);

                query.SetParameter(0, code);

                long? count = query.UniqueResult<long?>();
                // A null count compares as false. A query error is reported as an error, not as
                // "not found".
                return count > 0;
            }
            catch (Exception ex)
            {
                throw new AppException("system_error", ex);
            }
        }

        /// <summary>
        /// Rebuilds COD_OK_TOTAL from scratch inside one transaction. First it deletes all rows,
        /// then makes sure the id sequence exists, then copies every row of COD_OK followed by
        /// every row of COD_OK2. The union all keeps duplicate codes that appear in both source
        /// tables.
        /// </summary>
        public void UpdateReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();

                session.Delete("FROM OkcodTotal okcodTotal");

                // This Firebird EXECUTE BLOCK looks up the generator in RDB$GENERATORS and creates
                // the sequence only when it is missing. That lets the method run again after the
                // first time without failing on an existing sequence.
                session.CreateSQLQuery("EXECUTE BLOCK AS BEGIN if (not exists(select 1 from RDB$GENERATORS where RDB$GENERATOR_NAME = 'GEN_COD_OK_TOTAL_ID')) then execute statement 'CREATE SEQUENCE GEN_COD_OK_TOTAL_ID;'; END").ExecuteUpdate();
                // Each copied row draws a new id from the sequence. Ids therefore continue from
                // the sequence's current value and do not restart at one after the delete.
                session.CreateSQLQuery("INSERT INTO COD_OK_TOTAL (ID, CODE, TITLE, FORMATS) SELECT next value for GEN_COD_OK_TOTAL_ID, CODE, TITLE, FORMATS FROM COD_OK union all SELECT next value for GEN_COD_OK_TOTAL_ID, CODE, TITLE, FORMATS FROM COD_OK2").ExecuteUpdate();

                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
            }
            catch (AppException appException)
            {
                throw appException;
            }
            catch (Exception ex)
            {
                // Failures other than `AppException` are reported under their own key, which keeps
                // them apart from the generic system error.
                throw new AppException("error_update_reference_okcodtotal", ex);
            }

            return;

        }

        /// <summary>
        /// Плохое решение, но есть подозрение, что система не работает с полями типа text, а только с обычными types
        /// </summary>
        public void FixFieldInDb()
        {
            // Widens the TITLE column of both tables to VARCHAR(5000) in one transaction. On any
            // exception the transaction is rolled back and the method returns without rethrowing.
            // The session is closed in every case where it is still open.
            ISession session = SessionManager.GetSession();
            try
            {
                SessionManager.BeginTransaction();
                session.CreateSQLQuery("ALTER TABLE cod_ok2 ALTER TITLE TYPE VARCHAR(5000);").ExecuteUpdate();
                session.CreateSQLQuery("ALTER TABLE cod_ok_total ALTER TITLE TYPE VARCHAR(5000);").ExecuteUpdate();
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
            }
            catch (AppException)
            {
                SessionManager.RollbackTransaction();
            }
            catch (Exception)
            {
                SessionManager.RollbackTransaction();
            }
            finally
            {
                if (session.IsOpen)
                {
                    session.Close();
                }
            }
            return;
        }

        /// <summary>
        /// Holds the shared instance in a static readonly field, so it is built once by the
        /// runtime's static initialisation.
        /// </summary>
        private class Nested
        {
            internal static readonly OkcodTotalManager OkcodTotalManager = new OkcodTotalManager();
        }
    }
}
