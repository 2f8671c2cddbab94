/*
 * Manages Certificate records through NHibernate: filtered lists and paged searches for one Arm,
 * reference and blank numbers derived from rows already stored, validation and status changes for
 * issue, preissue, cancel, correction and duplicates, sync-flag bookkeeping, and upkeep of the
 * CertificateSearch title rows. Most lookups build a list of Expression filters and hand it to the
 * inherited getList. Paged searches count first, clamp the scroller window, then fetch one page.
 * Creates and updates through this class's overrides set Sync to 0; UpdateSyncCertificate alone
 * sets it to 1, so the unsync queries keep seeing a certificate until that call. Issue and
 * preissue validate first, then set status, Created and IssuedExpert, then save with updateModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using log4net;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using NHibernate.Type;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using Expression = JalvaTor.Framework.util.Expression;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.exception;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class CertificateManager : OrmModelManager<Certificate>, ICertificateManager
    {
        /// <summary>
        /// The one shared instance is held by the Nested class and is built by its static field
        /// initializer.
        /// </summary>
        public static CertificateManager Instance
        {
            get
            {
                return Nested.CertificateManager;
            }
        }
        /// <summary>
        /// Tells the generic OrmModelManager base which entity type its inherited queries and saves
        /// work on.
        /// </summary>
        public override Type getModelClass()
        {
            return typeof(Certificate);
        }

        /// <summary>
        /// Returns the arm's certificates that are not DELETED and still have Sync 0, i.e. those
        /// that no UpdateSyncCertificate call has marked since their last create or update.
        /// </summary>
        public IList<Certificate> GetListForPost(Arm arm)
        {
            try
            {
                ICollection<Expression> expressions = new List<Expression>();
                // Status is stored as an int, so the enum is cast before it is compared.
                expressions.Add(new Expression(Condition.NOTEQUAL, "Status", false, false, null, (int)CertificateStatus.DELETED));
                expressions.Add(new Expression(Condition.EQUAL, "Arm", false, false, null, arm));
                expressions.Add(new Expression(Condition.EQUAL, "Sync", false, false, null, 0u));

                return getList(null, expressions, null).RetList;
            }
            catch (AppException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other list methods, this one applies no status filter, so DELETED
        /// certificates created on or after certLastDate are included.
        /// </summary>
        public IList<Certificate> GetListByCreationDate(Arm arm, DateTime certLastDate)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.DATE_FROM, "Created", false, false, null, certLastDate));
            expressions.Add(new Expression(Condition.EQUAL, "Arm", false, false, null, arm));

            return getList(null, expressions, null).RetList;
        }

        /// <summary>
        /// Same filter as GetListForPost without the Sync condition: every non-deleted certificate
        /// of the arm, whether synced or not.
        /// </summary>
        public IList<Certificate> GetListForUploadInFile(Arm arm)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.NOTEQUAL, "Status", false, false, null, (int)CertificateStatus.DELETED));
            expressions.Add(new Expression(Condition.EQUAL, "Arm", false, false, null, arm));

            return getList(null, expressions, null).RetList;
        }

        /// <summary>
        /// Blank numbers are matched within the given arm only. When several rows match, the first
        /// row of the returned list is used; null when there is none.
        /// </summary>
        public Certificate GetByBlankNr(Arm arm, int blankNr)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.EQUAL, "Arm", false, false, null, arm));
            expressions.Add(new Expression(Condition.EQUAL, "BlankNo", false, false, null, blankNr));

            IList<Certificate> retList = getList(null, expressions, null).RetList;
            if (retList != null && retList.Count > 0)
            {
                return retList[0];
            }
            return null;
        }

        /// <summary>
        /// Loads the certificates whose Id is in the given list, with one IN condition.
        /// </summary>
        public IList<Certificate> GetListByIdList(IList<int> list)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.IN, "Id", false, false, null, list));

            return getList(null, expressions, null).RetList;
        }

        /// <summary>
        /// Removes every certificate of the arm whose Created is on or before cleanDate, inside one
        /// transaction.
        /// </summary>
        public void DeleteCertificates(Arm arm, DateTime cleanDate)
        {
            try
            {
                ISession session = SessionManager.GetSession();

                SessionManager.BeginTransaction();
                // The two positional parameters are matched in order with the type array: the arm
                // is bound as an Arm entity, cleanDate as a DateTime.
                session.Delete("FROM Certificate cert WHERE cert.Arm = ? AND cert.Created <= ?", new Object[] { arm, cleanDate },
                    new IType[] { NHibernateUtil.Entity(typeof(Arm)), NHibernateUtil.DateTime });
                // The flush pushes the deletes to the database before the commit.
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
                // An AppException is rethrown unchanged. Any other failure rolls back, closes the
                // session and is wrapped as "system_error".
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("system_error", ex);
            }
        }

        /// <summary>
        /// Paged HQL search that combines the generic expressions with a filter on item titles held
        /// in CertificateSearch. orCondition picks whether any or all goods must match. The same
        /// WHERE clause and parameters are used for a count query and for the page query.
        /// </summary>
        public Scroller<Certificate> GetListByGoods(Scroller<Certificate> scroller, ICollection<Expression> expressions,
            ICollection<SortField> sorts, IList goodsList, string goodsCriteria, bool orCondition)
        {
            // The join on c.Id = cs.Id means only certificates that have a CertificateSearch row
            // can be found. AddSearchInfoInTransaction creates that row only when the items have a
            // non-empty title text.
            string HQL_SELECT = "SELECT c From Certificate c, CertificateSearch cs, Arm a";
            string HQL_COUNT = "SELECT count(*) From Certificate c, CertificateSearch cs, Arm a";
            string HQL_WHERE = " WHERE c.Id = cs.Id and c.Arm = a ";

            try
            {
                foreach (Expression exp in expressions)
                {
                    // Expressions with a null value or the NOT_NULL_ONLY condition add no clause.
                    // AddQueryParams skips exactly the same ones, so every named parameter in the
                    // HQL gets a value and no extra one is bound.
                    if (exp.ExpValue != null && exp.FieldCondition != Condition.NOT_NULL_ONLY)
                    {
                        HQL_WHERE = HQL_WHERE + " and " + Expression.produceCriterionForNative(exp, "c");
                    }
                }
                if (goodsList != null)
                {
                    // Each good becomes a numbered parameter. With two goods and orCondition false
                    // the clause reads " and ( lower(cs.GoodTitle) like :Good0 and
                    // lower(cs.GoodTitle) like :Good1)"; with orCondition true the second "and"
                    // becomes "or".
                    HQL_WHERE += " and (";
                    if (!orCondition)
                    {
                        for (int k = 0; k < goodsList.Count; k++)
                        {
                            if (k == 0)
                                HQL_WHERE = HQL_WHERE + " lower(cs.GoodTitle) like :Good" + k;
                            else
                                HQL_WHERE = HQL_WHERE + " and lower(cs.GoodTitle) like :Good" + k;
                        }
                    }
                    else
                    {
                        for (int k = 0; k < goodsList.Count; k++)
                        {
                            if (k == 0)
                                HQL_WHERE = HQL_WHERE + " lower(cs.GoodTitle) like :Good" + k;
                            else
                                HQL_WHERE = HQL_WHERE + " or lower(cs.GoodTitle) like :Good" + k;
                        }
                    }
                    HQL_WHERE += ")";
                }

                if (!string.IsNullOrEmpty(goodsCriteria))
                {
                    // The :Criteria value is bound in AddQueryParams, wrapped in % and
                    // lower-cased.
                    HQL_WHERE += " and lower(cs.Criteria) like :Criteria";
                }

                NHibernateSessionManager instance = NHibernateSessionManager.Instance;
                ISession session = instance.GetSession();

                IQuery queryCount = session.CreateQuery(HQL_COUNT + HQL_WHERE);
                AddQueryParams(queryCount, expressions, goodsList, goodsCriteria);
                // The count query is only run when the scroller asks for it; otherwise the
                // AllRowCount already held by the scroller drives the clamping below.
                if (scroller.GetAllRowCount)
                {
                    Object totalCount = queryCount.UniqueResult();
                    scroller.AllRowCount = (totalCount == null) ? 0 : Convert.ToInt32(totalCount);
                }

                string sortQuery = GetSortQuery("c", sorts);
                IQuery query = session.CreateQuery(HQL_SELECT + HQL_WHERE + sortQuery);
                AddQueryParams(query, expressions, goodsList, goodsCriteria);
                int startPos = scroller.StartPos;
                int rowCount = scroller.RowCount;
                int allRowCount = scroller.AllRowCount;
                // A RowCount of zero or less means all rows. The start is then pulled back so a
                // full page fits and is never negative. With 45 rows, RowCount 20 and StartPos 40,
                // the start becomes 25; with 10 rows and RowCount 20, 10 - 20 = -10 is raised to
                // 0.
                if (rowCount <= 0)
                {
                    rowCount = allRowCount;
                }
                if (startPos > allRowCount - rowCount)
                {
                    startPos = allRowCount - rowCount;
                }
                if (startPos < 0)
                {
                    startPos = 0;
                }
                // The clamped start is written back so the caller sees the page that was actually
                // returned.
                scroller.StartPos = startPos;
                query.SetFirstResult(startPos);
                query.SetMaxResults(rowCount);
                scroller.RetList = query.List<Certificate>();

                return scroller;
            }
            catch (Exception e)
            {
                // Every failure here, an AppException included, is wrapped as "error_model_list".
                throw new AppException("error_model_list", e);
            }


        }

        /// <summary>
        /// Returns null when there are no sorts, and string concatenation turns that into nothing.
        /// Several sort fields are joined by commas.
        /// </summary>
        private string GetSortQuery(string alias, ICollection<SortField> sorts)
        {
            // The alias prefixes each field, so FieldName must be a property of Certificate.
            if (sorts == null || sorts.Count == 0)
            {
                return null;
            }

            String retVal = " ORDER BY ";
            foreach (SortField sortField in sorts)
            {
                // The first field follows the prefix with a space, later ones with a comma. The
                // order is the enum's name. Alias "c" with Created ASC and BlankNo ASC gives "
                // ORDER BY  c.Created ASC, c.BlankNo ASC".
                retVal += (retVal == " ORDER BY " ? " " : ", ") + alias + "." + sortField.FieldName + " " + sortField.Orders;
            }

            return retVal;
        }

        /// <summary>
        /// Binds values for the named parameters that Expression.produceCriterionForNative and
        /// GetListByGoods put into the HQL. It must be called on both the count query and the page
        /// query, because each IQuery is bound separately.
        /// </summary>
        private void AddQueryParams(IQuery query, ICollection<Expression> expressions, IList goodsList, string goodsCriteria)
        {
            foreach (Expression exp in expressions)
            {
                if (exp.ExpValue != null && exp.FieldCondition != Condition.NOT_NULL_ONLY)
                {
                    // Date bounds are bound under the field name plus "From" or "To", so both
                    // bounds of one field can be in the same query; any other condition is bound
                    // under the plain field name.
                    if (exp.FieldCondition == Condition.DATE_FROM)
                    {
                        query.SetParameter(exp.FieldName + "From", exp.ExpValue);
                    }
                    else if (exp.FieldCondition == Condition.DATE_TO)
                    {
                        query.SetParameter(exp.FieldName + "To", exp.ExpValue);
                    }
                    else
                    {
                        query.SetParameter(exp.FieldName, exp.ExpValue);
                    }
                }
            }

            if (goodsList != null)
            {
                for (int k = 0; k < goodsList.Count; k++)
                {
                    // Each good is trimmed, lower-cased and wrapped in %, to match the lower(...)
                    // like clause. "  Milk " becomes "%milk%". The list items must be strings; any
                    // other item fails the cast, and the caller wraps that as error_model_list.
                    query.SetParameter("Good" + k, '%' + ((string)goodsList[k]).Trim().ToLower() + '%');
                }
            }

            if (!string.IsNullOrEmpty(goodsCriteria))
            {
                query.SetParameter("Criteria", '%' + (goodsCriteria).Trim().ToLower() + '%');
            }
        }
      

        /// <summary>
        /// Builds the reference number as the year part, then the Belmevel index padded to three digits,
        /// then the sequence padded to six digits. For example, index 7 and sequence 42 give "007"
        /// and "000042" after the year part. The sequence part is what GenerateNextReferenceNr
        /// reads back from the fifth character on.
        /// </summary>
        public string GenerateReferenceNr(Arm arm, string CountryIssued, int refNrStart, int refNrEnd)
        {
            StringBuilder sb = new StringBuilder();
            // The year part comes first. The later SQL strips four leading characters, so it lines
            // up with the sequence only when the year part and the three-digit index together take
            // four characters.
            sb.Append(DateUtil.GetLastNumOfYear());
            sb.Append(arm.Belmevel.Idx.ToString("000"));
            sb.Append(GenerateNextReferenceNr(arm, refNrStart, refNrEnd).ToString("000000"));
            return sb.ToString();
        }

        /// <summary>
        /// Finds a free sequence number for the arm within refNrStart..refNrEnd, looking only at
        /// numbers used in certificates whose createdmodified falls in the current year. It returns
        /// the start when none are used, otherwise the first value after a gap between used
        /// numbers, otherwise one past the highest. Throws ReferenceNrGenerateException when that
        /// passes refNrEnd.
        /// </summary>
        public int GenerateNextReferenceNr(Arm arm, int refNrStart, int refNrEnd)
        {
            IList<int> numbersList = new List<int>();
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                // "substring(referenceno from 5)" drops the first four characters of the reference
                // number and casts the rest to an integer, so every reference number of the arm in
                // this year needs digits from the fifth character on, or the cast fails and is
                // wrapped as "error_system".
                IQuery query = session.CreateSQLQuery("select cast(substring(referenceno from 5 ) as integer)" +
                " from certificate where arm = :armId " +
                " and cast(substring(referenceno from 5 )as integer) >= :refNrStart" +
                " and cast(substring(referenceno from 5 )as integer) <= :refNrEnd" +
                " and status IN (" + (int)CertificateStatus.CANCELED + ", " + (int)CertificateStatus.DUPLICATE + ", " + (int)CertificateStatus.ACTIVE + ", " + (int)CertificateStatus.EXPIRED + ", " + (int)CertificateStatus.PREISSUED + ", " + (int)CertificateStatus.DELETED + ")" +
                " and createdmodified >= :yearStart and createdmodified <= :yearEnd" +
                " order by cast(substring(referenceno from 5 )as integer) asc")
                    .SetParameter("armId", arm.Id).SetParameter("refNrStart", refNrStart)
                    .SetParameter("refNrEnd", refNrEnd)
                    .SetParameter("yearStart", DateUtil.BeginOfYear(DateTime.Now))
                    .SetParameter("yearEnd", DateUtil.EndOfYear(DateTime.Now));
                // The rows are sorted ascending, which the gap search below relies on.
                numbersList = query.List<int>();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception e)
            {
                throw new AppException("error_system", e);
            }

            if (numbersList == null || numbersList.Count == 0)
            {
                return refNrStart;
            }
            // With one used number the result is always that number plus one, even when it lies
            // above refNrStart. With start 1 and used [5] the result is 6, not 1.
            if (numbersList.Count == 1)
            {
                if (numbersList[0] == refNrEnd)
                {
                    throw new ReferenceNrGenerateException("error_thereIsNoFreeRefNr");
                }
                return numbersList[0] + 1;
            }

            // Only gaps between consecutive used numbers are found; numbers below the lowest used
            // one are not. Used [5, 6, 9] gives 7. Equal neighbours differ by 0 and are passed
            // over.
            for (int i = 0; i < numbersList.Count - 1; i++)
            {
                if ((numbersList[i + 1] - numbersList[i]) > 1)
                {
                    return numbersList[i] + 1;
                }
            }

            // Used [1, 2, 3] with refNrEnd 3: 3 + 1 = 4 is past the end, so no number is free.
            if ((numbersList[numbersList.Count - 1] + 1) > refNrEnd)
            {
                throw new ReferenceNrGenerateException("error_thereIsNoFreeRefNr");
            }
            return numbersList[numbersList.Count - 1] + 1;
        }

        /// <summary>
        /// Sets the back reference from each item to the certificate before saving, stamps Created
        /// with the current time and Sync with 0, then lets the base class create the row.
        /// </summary>
        public override Certificate createModel(Certificate model)
        {
            ISession session = SessionManager.GetSession();
            if (session == null)
            {
                throw new AppException("error_database_connection");
            }
            foreach (CertificateItem item in model.Items)
            {
                // Items that already point to a certificate keep that link; only unset ones are
                // tied to this model.
                if (item.Certificate == null)
                {
                    item.Certificate = model;
                }
            }
            model.Created = DateTime.Now;
            model.Sync = 0;
            return base.createModel(model);
        }

        /// <summary>
        /// Calls the base updateModelWithoutValidate directly. This class's override would set Sync
        /// back to 0.
        /// </summary>
        public Certificate UpdateSyncCertificate(Certificate model)
        {
            model.Sync = 1;
            return base.updateModelWithoutValidate(model);
        }
        /// <summary>
        /// Like createModel, it links unset items to the certificate; Sync is set to 0 so the
        /// change is reported as unsynced. Created is left unchanged.
        /// </summary>
        public override Certificate updateModel(Certificate model)
        {
            ISession session = SessionManager.GetSession();
            if (session == null)
            {
                throw new AppException("error_database_connection");
            }
            foreach (CertificateItem item in model.Items)
            {
                if (item.Certificate == null)
                {
                    item.Certificate = model;
                }
            }
            model.Sync = 0;
            return base.updateModel(model);
        }

        /// <summary>
        /// Producer formats only need ValidTill to have passed and valid quantity rows; all other
        /// formats go through the full save validation plus the Format7 rule. The certificate then
        /// becomes ACTIVE, Created is stamped with the current time, and updateModel saves it with
        /// Sync 0.
        /// </summary>
        public Certificate DoIssue(Certificate certificate, string expert)
        {
            if (ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType))
            {
                ValidateBeforeIssueFormatForProducer(certificate);
            }
            else
            {
                ValidateBeforeIssue(certificate);
            }
            
            certificate.Status = (int)CertificateStatus.ACTIVE;
            certificate.Created = DateTime.Now;
            certificate.IssuedExpert = expert;

            return updateModel(certificate);

        }

        /// <summary>
        /// Cancelling runs no validation; updateModelWithoutValidate still sets Sync to 0.
        /// </summary>
        public Certificate DoCancel(Certificate certificate, string expert)
        {

            certificate.Status = (int)CertificateStatus.CANCELED;
            certificate.ModifierExpert = expert;

            return updateModelWithoutValidate(certificate);

        }

        /// <summary>
        /// If the certificate is a duplicate, the original's HasDuplicate is cleared first, so
        /// GetDuplicateCertificate will again allow a duplicate of it. The status becomes
        /// EXPIRED_CORRECTED, which frees the reference number for CheckUniqueReferenceNo and
        /// GenerateNextReferenceNr, and the signed-contract value is cleared.
        /// </summary>
        public Certificate DoCorrupt(Certificate certificate, string expert)
        {
            if (!string.IsNullOrEmpty(certificate.DuplicateFor))
            {
                Certificate dupForCert = GetCertificateByRefNo(certificate.DuplicateFor);
                if (dupForCert != null)
                {
                    dupForCert.HasDuplicate = null;
                    dupForCert = updateModelWithoutValidate(dupForCert);
                }
                certificate.DuplicateFor = null;
            }

            certificate.Status = (int)CertificateStatus.EXPIRED_CORRECTED;
            certificate.ModifierExpert = expert;
            certificate.ContractSigned = null;

            return updateModelWithoutValidate(certificate);

        }

        /// <summary>
        /// Builds an unsaved duplicate from a stored certificate; CreateDuplicateCertificate is
        /// what persists it. Returns null for an unknown id and throws when the source already
        /// names a duplicate, with that duplicate's reference number in the message.
        /// </summary>
        public Certificate GetDuplicateCertificate(int id)
        {
            Certificate source = findModelById(id);
            if (source == null)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(source.HasDuplicate))
            {
                throw new AppException(string.Format(GlobalContextService.GetGlobalResourseManager().GetString("error_certificate_already_have_duplicate"), source.HasDuplicate));
            }

            Certificate duplicate = source.Clone();
            // The new SupportInfo is the formatted duplicate label (built from the trimmed source
            // reference number and IssuedCert), then ". ", then the source's own SupportInfo.
            duplicate.SupportInfo = string.Format(GlobalContextService.GetGlobalResourseManager().GetString("label_certificate_supportinfo_duplicate"), source.ReferenceNo.Trim(), source.IssuedCert)
                + ". " + source.SupportInfo;
            // Created is set to midnight here, but createModel overwrites it with the current time
            // when the duplicate is saved.
            duplicate.Created = DateUtil.BeginOfDay(DateTime.Now);
            duplicate.DuplicateFor = source.ReferenceNo;
            duplicate.Status = (int)CertificateStatus.DUPLICATE;
            duplicate.Issued = DateTime.Now;
            // Declaration is set equal to Issued, so the "Issued before Declaration" check in
            // ValidateDuplicate passes.
            duplicate.Declaration = duplicate.Issued;

            return duplicate;

        }

        /// <summary>
        /// Exact match on ReferenceNo across all arms; the first row of the list or null.
        /// </summary>
        public Certificate GetCertificateByRefNo(string refNo)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.EQUAL, "ReferenceNo", false, false, null, refNo));

            IList<Certificate> retList = getList(null, expressions, null).RetList;
            if (retList != null && retList.Count > 0)
            {
                return retList[0];
            }
            return null;
        }

        /// <summary>
        /// Steps run in this order: the original must be named and found, the duplicate is
        /// validated as new, saved, the original gets the duplicate's ReferenceNo in HasDuplicate,
        /// and finally the search row is built. FillSearchCertificate closes the session, so it
        /// comes last.
        /// </summary>
        public Certificate CreateDuplicateCertificate(Certificate certificate)
        {
            if (string.IsNullOrEmpty(certificate.DuplicateFor))
            {
                throw new AppException("error_certificate_duplicatefor_isempty");
            }
            Certificate certDuplicateFor = GetCertificateByRefNo(certificate.DuplicateFor);
            if (certDuplicateFor == null)
            {
                throw new AppException("error_certificate_duplicatefor_notfound");
            }
            ValidateDuplicate(certificate, true);

            certificate = createModel(certificate);
            certDuplicateFor.HasDuplicate = certificate.ReferenceNo;
            updateModelWithoutValidate(certDuplicateFor);
            
            FillSearchCertificate(new List<Certificate>(){certificate});

            return certificate;
        }

        /// <summary>
        /// The original's HasDuplicate link is cleared with updateModel before the erase, so a
        /// validation failure on the original stops the delete.
        /// </summary>
        public void DeleteCertificate(Certificate certificate)
        {
            Certificate certDuplicateFor = null;
            if (!string.IsNullOrEmpty(certificate.DuplicateFor))
            {
                certDuplicateFor = GetCertificateByRefNo(certificate.DuplicateFor);
                if (certDuplicateFor != null)
                {
                    certDuplicateFor.HasDuplicate = null;
                    certDuplicateFor = updateModel(certDuplicateFor);
                }
            }
            eraseModel(certificate);
        }

        protected override Certificate validateModel(Certificate model, bool isNew)
        {
            return base.validateModel(model, isNew);
        }

        /// <summary>
        /// Matches as a prefix: "ABC" also finds "ABC1". Certificates in EXPIRED_CORRECTED do not
        /// block the number. A new certificate fails on any match. An existing one (id) fails on a
        /// match other than itself.
        /// </summary>
        public bool CheckUniqueReferenceNo(string referenceNo, string belmevelNr, bool isNew, int id = 0)
        {
            // referenceNo must not be null. The trimmed value gets a trailing % for a LIKE prefix
            // match; belmevelNr does not take part in the query.
            StringBuilder sb = new StringBuilder(referenceNo.Trim());
            sb.Append("%");

            ICollection<Expression> expressionsCert = new List<Expression>();
            expressionsCert.Add(new Expression(Condition.LIKE, "ReferenceNo", false, false, null, sb.ToString()));
            expressionsCert.Add(new Expression(Condition.NOTEQUAL, "Status", false, false, null, (int)CertificateStatus.EXPIRED_CORRECTED));

            IList<Certificate> retList = getList(null, expressionsCert, null).RetList;
            if (retList != null && retList.Count > 0)
            {
                if (isNew)
                {
                    return false;
                }
            }

            // For an existing certificate, a list that holds only its own id passes; any other id
            // fails.
            if (!isNew && retList != null && retList.Any(c => c.Id != id))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Blank numbers are checked across every arm and every status, unlike reference numbers,
        /// where EXPIRED_CORRECTED is ignored. A new number fails on any match; an existing
        /// certificate fails when another id holds it.
        /// </summary>
        public bool CheckUniqueBlankNo(int blankNo, bool isNew, int id = 0)
        {
            ICollection<Expression> expressionsCert = new List<Expression>();
            expressionsCert.Add(new Expression(Condition.EQUAL, "BlankNo", false, false, null, blankNo));

            IList<Certificate> retList = getList(null, expressionsCert, null).RetList;
            if (retList != null && retList.Count > 0)
            {
                if (isNew)
                {
                    return false;
                }
            }

            if (!isNew && retList != null && retList.Any(c => c.Id != id))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Proposes the next blank number from the arm's most recently created certificate. Returns
        /// 0 when the arm has none, when that blank number is 9999999, or when the next number is
        /// already used anywhere. ValidateBeforeSave rejects a BlankNo of 0, so a 0 result cannot
        /// be saved unchanged.
        /// </summary>
        public int GenerateBlankNr(Arm arm)
        {
            object[] objects = null;
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                // "first 1" with "order by 1 desc, 2 desc" takes the row with the latest
                // createdmodified, and on a tie the higher blankno. The base is the newest row,
                // not the highest number.
                IQuery query = session.CreateSQLQuery("select first 1 createdmodified, blankno from certificate where arm = :armId" +
                    " order by 1 desc, 2 desc").SetParameter("armId", arm.Id);
                objects = query.UniqueResult<object[]>();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception e)
            {
                throw new AppException("error_system", e);
            }

            if (objects == null)
            {
                return 0;
            }
            // A blankno that is not read back as an int is treated as 0, so the proposal becomes
            // 1. A last number of 1234566 gives 1234567.
            int lastBlankNr = objects[1] is int ? (int) objects[1] : 0;
            if (lastBlankNr == 9999999)
            {
                return 0;
            }

            int newBlankNr = ++lastBlankNr;

            if (!CheckUniqueBlankNo(newBlankNr, true))
            {
                return 0;
            }
            return newBlankNr;
        }

        /// <summary>
        /// Returns the certificate itself, the original whose HasDuplicate names it, and the
        /// duplicates whose DuplicateFor names it. All three conditions share the :refNr parameter.
        /// </summary>
        public IList<Certificate> GetRelatedCertificates(Certificate certificate)
        {
            try
            {
                NHibernateSessionManager sessMan = NHibernateSessionManager.Instance;
                ISession session = sessMan.GetSession();

                IQuery query = session.CreateQuery("FROM Certificate AS certificate WHERE certificate.ReferenceNo = :refNr OR  \r\n" +
                    "                    certificate.HasDuplicate = :refNr OR certificate.DuplicateFor = :refNr")
                                      .SetParameter("refNr", certificate.ReferenceNo);
                return query.List<Certificate>();

            }
            catch (AppException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads every matching certificate and counts the list in memory; 0 when there is none.
        /// </summary>
        public int GetCountCertificatesByStatus(Arm arm, CertificateStatus status)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.EQUAL, "Arm", false, false, null, arm));
            expressions.Add(new Expression(Condition.EQUAL, "Status", false, false, null, (int)status));
            IList<Certificate> retList = getList(null, expressions, null).RetList;
            if (retList != null && retList.Count > 0)
            {
                return retList.Count;
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as GetByBlankNr: same arm, exact blank number, first row or null.
        /// </summary>
        public Certificate GetCertificateByBlankNr(Arm arm, int blankNr)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.EQUAL, "Arm", false, false, null, arm));
            expressions.Add(new Expression(Condition.EQUAL, "BlankNo", false, false, null, blankNr));
            IList<Certificate> retList = getList(null, expressions, null).RetList;
            if (retList != null && retList.Count > 0)
            {
                return retList[0];
            }
            return null;
        }

        /// <summary>
        /// Counts the arm's ACTIVE and DUPLICATE certificates per status, filtered by item titles,
        /// senders and issue dates, and returns them with report header fields. The dictionary must
        /// contain the keys "Arm", "CertificateItem.Title", "SenderList", "IssuedFrom" and
        /// "IssuedTo"; the ".Or" keys are read only when their list is non-empty.
        /// </summary>
        public CertificateStat GetCertificateStat(IDictionary<string, Expression> expressions)
        {
            ISession session = NHibernateSessionManager.Instance.GetSession();
            
            var expr = session.CreateCriteria<Certificate>("c");

            var arm = expressions["Arm"].ExpValue as Arm;
            expr.Add(Restrictions.Eq("Arm", arm));

            //certTitle
            var certTitles = expressions["CertificateItem.Title"].ExpValue as IList<string>;
            if (certTitles != null && certTitles.Count > 0)
            {
                // The subquery selects CertificateSearch ids whose Title contains the text,
                // ignoring case. CertificateSearch rows share the Certificate's Id, so the IN
                // links them. With titles "milk" and "cheese" and no Or flag, the title text must
                // contain both.
                var subQuery = DetachedCriteria.For<CertificateSearch>();
                if (expressions["CertificateItem.Title.Or"] != null && expressions["CertificateItem.Title.Or"].ExpValue != null && (bool)expressions["CertificateItem.Title.Or"].ExpValue)
                {
                    Disjunction orExpr = Restrictions.Disjunction();
                    foreach (var certTitle in certTitles)
                    {
                        orExpr.Add(Restrictions.InsensitiveLike("Title", "%" + certTitle + "%"));
                    }
                    subQuery.Add(orExpr);
                }
                else
                {
                    Conjunction andExpr = Restrictions.Conjunction();
                    foreach (var certTitle in certTitles)
                    {
                        andExpr.Add(Restrictions.InsensitiveLike("Title", "%" + certTitle + "%"));
                    }
                    subQuery.Add(andExpr);
                }
                subQuery.SetProjection(Projections.ProjectionList().Add(Projections.Property("Id")));
                expr.Add(Property.ForName("Id").In(subQuery));
            }

            //exporter
            var senders = expressions["SenderList"].ExpValue as IList<string>;
            if (senders != null && senders.Count > 0)
            {
                // The Or flag decides whether any sender text or all of them must appear in
                // Sender; a missing or null flag means all.
                if (expressions["SenderListOr"] != null && expressions["SenderListOr"].ExpValue != null && (bool)expressions["SenderListOr"].ExpValue)
                {
                    Disjunction orExpr = Restrictions.Disjunction();
                    foreach (var sender in senders)
                    {
                        orExpr.Add(Restrictions.InsensitiveLike("Sender", "%" + sender + "%"));
                    }
                    expr.Add(orExpr);
                }
                else
                {
                    Conjunction andExpr = Restrictions.Conjunction();
                    foreach (var sender in senders)
                    {
                        andExpr.Add(Restrictions.InsensitiveLike("Sender", "%" + sender + "%"));
                    }
                    expr.Add(andExpr);
                }
            }
            
            //createdFrom
            var dateFrom = new DateTime();
            // A missing or null bound leaves the default DateTime, and that default is still
            // printed in the report's date range.
            if (expressions["IssuedFrom"] != null && expressions["IssuedFrom"].ExpValue != null)
            {
                dateFrom = (DateTime)(expressions["IssuedFrom"].ExpValue is DateTime ? expressions["IssuedFrom"].ExpValue : new DateTime());
                expr.Add(Restrictions.Ge("Issued", expressions["IssuedFrom"].ExpValue));
            }

            //createdTo
            var dateTo = new DateTime();
            if (expressions["IssuedTo"] != null && expressions["IssuedTo"].ExpValue != null)
            {
                dateTo = (DateTime)(expressions["IssuedTo"].ExpValue is DateTime ? expressions["IssuedTo"].ExpValue : new DateTime());
                expr.Add(Restrictions.Le("Issued", expressions["IssuedTo"].ExpValue));
            }

            //exclude status (Deleted)
            expr.Add(Restrictions.In("Status", new[] { (int)CertificateStatus.ACTIVE, (int)CertificateStatus.DUPLICATE }));
            // Each result row is an object array of the status value and its count.
            expr.SetProjection(Projections.ProjectionList().Add(Projections.GroupProperty("Status")).Add(Projections.Count("Id")));

            var queryResult = expr.List();
            var certStat = new CertificateStat();
            certStat.BelmevelInfo = arm.ArmIcod.IcodInfo.belmevelName;
            certStat.Arm = arm.Idx.ToString();
            certStat.DateFrom = dateFrom.ToShortDateString();
            certStat.DateTo = dateTo.ToShortDateString();
            certStat.LstExporters = senders;
            certStat.LstGoods = certTitles;
            certStat.StatList = queryResult;
            var sum = 0;
            var translationManager = GlobalContextService.GetGlobalResourseManager();
            foreach (object[] item in certStat.StatList)
            {
                // The int status in each row is replaced in place by its translated description,
                // in upper case.
                item[0] = translationManager.GetString(ExtentionCertificateStatus.GetDescription(ExtentionCertificateStatus.GetStatusByValue((int)item[0]))).ToUpper();
                // The count is parsed from its string form, so it works whether the provider
                // returns an int or a long.
                sum += int.Parse(item[1].ToString());
            }
            // A final row with a fixed label and the summed count is appended to the same list.
            certStat.StatList.Add(new object[] { "ВСЕГО", sum });

            return certStat;
        }
        
        /// <summary>
        /// Raw SQL count per status for the arm, with no status excluded; each row is an object
        /// array of status and count.
        /// </summary>
        public IList<object[]> GetCertificatesStatusCount(Arm arm)
        {
            var query = SessionManager.GetSession().CreateSQLQuery("select c.status, count(c.id) from certificate c where c.arm=:armId group by c.status");
            return query.SetParameter("armId", arm.Id).List<object[]>();
        }

        /// <summary>
        /// True when the arm has at least one certificate with sync 0, not counting rows with
        /// status 12. A null count is treated as false.
        /// </summary>
        public bool IsExistsUnsync(Arm arm)
        {
            var count = (long?)SessionManager.GetSession().CreateSQLQuery("select count(c.id) from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12")
                .SetParameter(0, arm.Id).UniqueResult();
            return count != null && count.GetValueOrDefault() > 0;
        }

        /// <summary>
        /// Same count, but certificates whose id is in ids are left out. The ids are written into
        /// the SQL as invariant-culture integers; an empty list falls back to the plain overload.
        /// On any failure the stack trace is printed to the console and the result is false.
        /// </summary>
        public bool IsExistsUnsync(Arm arm, IList<int> ids)
        {
            if (ids.Count == 0)
                return IsExistsUnsync(arm);
            try
            {
                var count = (long?)SessionManager.GetSession().CreateSQLQuery("select count(c.id) from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12" +
                    "  and c.id not in (" + string.Join(",", ids.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray()) + ")")
                    .SetParameter(0, arm.Id).UniqueResult();
                return count != null && count.GetValueOrDefault() > 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Same filter as IsExistsUnsync; the long count is narrowed to int?, and a null result
        /// stays null.
        /// </summary>
        public int? GetUnsyncCount(Arm arm)
        {
            var count = SessionManager.GetSession().CreateSQLQuery("select count(*) from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12")
                .SetParameter(0, arm.Id).UniqueResult<long?>();
            return (int?)count;
        }

        /// <summary>
        /// Builds a text listing for the arm's unsynced certificates: a fixed header line, then one
        /// line per row with a running number starting at 1, the reference number, the blank number
        /// padded to seven digits (42 prints as 0000042), and the translated status description.
        /// </summary>
        public StringBuilder GetUnsyncCertificatesToString(Arm arm)
        {
            var mess = new StringBuilder();
            mess.AppendLine("Список несинхронизированных сертификатов:");
            var query = SessionManager.GetSession().CreateSQLQuery("select c.referenceno, c.blankno, c.status from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12");
            var list = query.SetParameter(0, arm.Id).List<object[]>();

            var count = 0;
            var manager = GlobalContextService.GetGlobalResourseManager();
            foreach (var ol in list)
            {
                mess.AppendFormat(" {0}   {1}   {2}   {3}", ++count, ol[0], ((int) ol[1]).ToString("0000000"),
                    manager.GetString(ExtentionCertificateStatus.GetDescription((int) ol[2]))).AppendLine();
            }
            return mess;
        }
        
        /// <summary>
        /// HQL version of the same unsynced filter that returns the entities themselves.
        /// </summary>
        public IList<Certificate> GetUnsyncCertificates(Arm arm)
        {
            return SessionManager.GetSession().CreateQuery("from Certificate c where c.Arm=:arm and c.Sync=0 and c.Status <> 12")
                .SetParameter("arm", arm).List<Certificate>();
        }

        /// <summary>
        /// Same steps as createModel: tie unset items to the certificate, stamp Created with the
        /// current time and Sync with 0, then create through the base class.
        /// </summary>
        private Certificate CreateSyncCertificate(Certificate model)
        {
            ISession session = SessionManager.GetSession();
            if (session == null)
            {
                throw new AppException("error_database_connection");
            }
            foreach (CertificateItem item in model.Items)
            {
                if (item.Certificate == null)
                {
                    item.Certificate = model;
                }
            }
            model.Created = DateTime.Now;
            model.Sync = 0;
            return base.createModel(model);
        }

        /// <summary>
        /// Every save routed here, from DoCancel, DoCorrupt and the duplicate-link updates, marks
        /// the certificate as unsynced again.
        /// </summary>
        public override Certificate updateModelWithoutValidate(Certificate model)
        {
            model.Sync = 0;
            return base.updateModelWithoutValidate(model);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws AppValidateException with its
        /// resource key. The two uniqueness checks query the database and come last; the base
        /// validation runs only after all of them pass.
        /// </summary>
        public Certificate ValidateBeforeSave(Certificate model, bool isNew)
        {
            if (string.IsNullOrEmpty(model.ReferenceNo))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_isEmpty");
            }
            if (model.BlankNo == 0)
            {
                throw new AppValidateException("error_certificate_validate_blankNo_isEmpty");
            }
            if (string.IsNullOrEmpty(model.Sender))
            {
                throw new AppValidateException("error_certificate_validate_senderExporter");
            }
            if (string.IsNullOrEmpty(model.Recipient))
            {
                throw new AppValidateException("error_certificate_validate_recipientImporter");
            }
            // An Issued date that DateLessThan2Month reports as Earlier is rejected as too old.
            if (DateUtilImpl.DateLessThan2Month(model.Issued) == DateUtilImpl.DateComparisonResult.Earlier)
            {
                throw new AppValidateException("error_certificate_validate_createdDateLess2Month");
            }
            // Issued must not be before Declaration; equal dates pass.
            if (DateTime.Compare(model.Issued, model.Declaration) == -1)
            {
                throw new AppValidateException("error_certificate_validate_createdLessThenDeclaration");
            }
            if (!CheckUniqueBlankNo(model.BlankNo, isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_blankNo_exsist");
            }
            if (!CheckUniqueReferenceNo(model.ReferenceNo, model.Arm.Belmevel.Idx.ToString("000"), isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_exsist");
            }
            return base.validateModel(model, isNew);
        }

        /// <summary>
        /// Like ValidateBeforeSave, but Recipient is not required, and ValidTill must lie within 12
        /// months of Issued and must not be before today.
        /// </summary>
        public Certificate ValidateBeforeSaveFormat3(Certificate model, bool isNew)
        {
            if (string.IsNullOrEmpty(model.ReferenceNo))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_isEmpty");
            }
            if (model.BlankNo == 0)
            {
                throw new AppValidateException("error_certificate_validate_blankNo_isEmpty");
            }
            if (string.IsNullOrEmpty(model.Sender))
            {
                throw new AppValidateException("error_certificate_validate_senderExporter");
            }
            if (DateUtilImpl.DateLessThan2Month(model.Issued) == DateUtilImpl.DateComparisonResult.Earlier)
            {
                throw new AppValidateException("error_certificate_validate_createdDateLess2Month");
            }
            if (DateTime.Compare(model.Issued, model.Declaration) == -1)
            {
                throw new AppValidateException("error_certificate_validate_createdLessThenDeclaration");
            }
            if (!DateUtilImpl.DateIn12MonthPeriod(model.Issued, model.ValidTill))
            {
                throw new AppValidateException("error_certificate_validate_validtilldatein12month");
            }
            // Today is taken at midnight, so a ValidTill at any time today passes, while one from
            // yesterday makes the comparison greater than zero and fails.
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(model.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            if (!CheckUniqueBlankNo(model.BlankNo, isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_blankNo_exsist");
            }
            if (!CheckUniqueReferenceNo(model.ReferenceNo, model.Arm.Belmevel.Idx.ToString("000"), isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_exsist");
            }
            return base.validateModel(model, isNew);
        }

        /// <summary>
        /// Same checks as the Format3 variant, in the same order.
        /// </summary>
        public Certificate ValidateBeforeSaveFormat4(Certificate model, bool isNew)
        {
            if (string.IsNullOrEmpty(model.ReferenceNo))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_isEmpty");
            }
            if (model.BlankNo == 0)
            {
                throw new AppValidateException("error_certificate_validate_blankNo_isEmpty");
            }
            if (string.IsNullOrEmpty(model.Sender))
            {
                throw new AppValidateException("error_certificate_validate_senderExporter");
            }
            if (DateUtilImpl.DateLessThan2Month(model.Issued) == DateUtilImpl.DateComparisonResult.Earlier)
            {
                throw new AppValidateException("error_certificate_validate_createdDateLess2Month");
            }
            if (DateTime.Compare(model.Issued, model.Declaration) == -1)
            {
                throw new AppValidateException("error_certificate_validate_createdLessThenDeclaration");
            }
            if (!DateUtilImpl.DateIn12MonthPeriod(model.Issued, model.ValidTill))
            {
                throw new AppValidateException("error_certificate_validate_validtilldatein12month");
            }
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(model.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            if (!CheckUniqueBlankNo(model.BlankNo, isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_blankNo_exsist");
            }
            if (!CheckUniqueReferenceNo(model.ReferenceNo, model.Arm.Belmevel.Idx.ToString("000"), isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_exsist");
            }
            return base.validateModel(model, isNew);
        }

        /// <summary>
        /// Runs the full save validation as for an existing certificate. For Format7 it also looks
        /// up the Acod with code "NN"; when its Titlep equals MadeIn and Issued does not pass
        /// DateDateLessThan31122016, the issue is refused.
        /// </summary>
        public void ValidateBeforeIssue(Certificate certificate)
        {
            ValidateBeforeSave(certificate, false);

            if (certificate.CertificateFormatType.Equals(CertificateFormat.Format7))
            {
                CodAManager mgr = new CodAManager();
                Acod acod = mgr.GetAcodByCode("NN");

                if (acod != null && acod.Titlep != null && acod.Titlep.Equals(certificate.MadeIn) && !DateUtilImpl.DateDateLessThan31122016(certificate.Issued))
                {
                    throw new AppValidateException("Сертификат не может быть выдан, т.к. для заданной страны в поле графы №13 срок выдачи сертификатов ограничен до 31.12.2016");
                }
            }
        }

        /// <summary>
        /// The format must be Format3 and ValidTill must not be before today. Then the Format3 save
        /// checks for an existing certificate run, then the per-item check.
        /// </summary>
        public void ValidateBeforePreissueFormat3(Certificate certificate)
        {
            if (!certificate.CertificateFormatType.Equals(CertificateFormat.Format3))
            {
                throw new AppValidateException("error_certificate_validate_notformat3");
            }
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(certificate.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            ValidateBeforeSaveFormat3(certificate, false);
            ValidateProductTableForPreissue(certificate);
        }

        /// <summary>
        /// As for Format3, plus the "NN" Acod rule, which here tests ValidTill rather than Issued.
        /// </summary>
        public void ValidateBeforePreissueFormat4(Certificate certificate)
        {
            if (!certificate.CertificateFormatType.Equals(CertificateFormat.Format4))
            {
                throw new AppValidateException("error_certificate_validate_notformat4");
            }
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(certificate.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            ValidateBeforeSaveFormat4(certificate, false);

            CodAManager mgr = new CodAManager();
            Acod acod = mgr.GetAcodByCode("NN");

            if (acod != null && acod.Titlep != null && acod.Titlep.Equals(certificate.MadeIn) && !DateUtilImpl.DateDateLessThan31122016(certificate.ValidTill))
            {
                throw new AppValidateException("Сертификат не может быть предварительно выдан, т.к. для заданной страны в поле графы №13 срок выдачи сертификатов ограничен до 31.12.2016");
            }

            ValidateProductTableForPreissue(certificate);
        }

        /// <summary>
        /// A producer-format certificate can be issued only once ValidTill is not later than now;
        /// while ValidTill is still ahead it counts as preissued. The quantity rows are then
        /// checked.
        /// </summary>
        public void ValidateBeforeIssueFormatForProducer(Certificate certificate)
        {
            if (DateTime.Now.CompareTo(certificate.ValidTill) < 0)
            {
                throw new AppValidateException("error_certificate_validate_cantissue_preissued");
            }
            ValidateProductTableForPreissued(certificate);
        }

        /// <summary>
        /// Every item is checked before anything is thrown, so the warning gives the full count of
        /// bad rows. A certificate with no items passes.
        /// </summary>
        public void ValidateProductTable(Certificate certificate)
        {
            int countIncorrectProducts = 0;
            foreach (CertificateItem item in certificate.Items)
            {
                if(!item.IsValidString())
                {
                    countIncorrectProducts++;
                }
            }
            if (countIncorrectProducts > 0)
            {
                throw new AppValidateWarningException("Не правильно заполнено " + countIncorrectProducts 
                    + " товар(ов), необходимо чтобы у каждого товара были заполнены поля ИНН/код ОК, кол-во/единицы измерения, или не заполнены вообще");
            }
        }

        /// <summary>
        /// Same counting approach, with IsValidGrafa11 as the per-item test.
        /// </summary>
        public void ValidateProductTableForPreissue(Certificate certificate)
        {
            int countIncorrectProducts = 0;
            foreach (CertificateItem item in certificate.Items)
            {
                if (!item.IsValidGrafa11())
                {
                    countIncorrectProducts++;
                }
            }
            if (countIncorrectProducts > 0)
            {
                throw new AppValidateWarningException("Не правильно заполнено " + countIncorrectProducts
                    + " товар(ов), необходимо чтобы у каждого товара были заполнены поля ИНН, код ОК, или не заполнены вообще");
            }
        }

        /// <summary>
        /// Same counting approach, with IsValidGrafa10ForPreissue as the per-item test.
        /// </summary>
        public void ValidateProductTableForPreissued(Certificate certificate)
        {
            int countIncorrectProducts = 0;
            foreach (CertificateItem item in certificate.Items)
            {
                if (!item.IsValidGrafa10ForPreissue())
                {
                    countIncorrectProducts++;
                }
            }
            if (countIncorrectProducts > 0)
            {
                throw new AppValidateWarningException("Не правильно заполнено " + countIncorrectProducts
                    + " товар(ов), необходимо чтобы у каждого товара были заполнены поля колчество и единицы измерения. В случае отсутствия количества товара нужно вписать 0");
            }
        }

        /// <summary>
        /// Only Format3, 4, 9, 13 and 14 can be preissued, each through its own validator; any
        /// other format is rejected. On success the status becomes PREISSUED, Created is stamped
        /// with the current time, and updateModel saves it with Sync 0.
        /// </summary>
        public Certificate DoPreissue(Certificate certificate, string expert)
        {
            if (certificate.CertificateFormatType.Equals(CertificateFormat.Format3))
            {
                ValidateBeforePreissueFormat3(certificate);
            }
            else if (certificate.CertificateFormatType.Equals(CertificateFormat.Format4))
            {
                ValidateBeforePreissueFormat4(certificate);
            }
            else if(certificate.CertificateFormatType.Equals(CertificateFormat.Format9))
            {
                ValidateBeforePreissueFormat9(certificate);
            }
            else if (certificate.CertificateFormatType.Equals(CertificateFormat.Format13))
            {
                ValidateBeforePreissueFormat13(certificate);
            }
            else if (certificate.CertificateFormatType.Equals(CertificateFormat.Format14))
            {
                ValidateBeforePreissueFormat14(certificate);
            }
            else
            {
                throw new AppValidateException("error_certificate_validate_wrong_format");
            }
            
            certificate.Status = (int)CertificateStatus.PREISSUED;
            certificate.Created = DateTime.Now;
            certificate.IssuedExpert = expert;

            return updateModel(certificate);

        }

        /// <summary>
        /// Checks for duplicates: Sender and Recipient are not required, and unlike the save
        /// validators it returns nothing and does not run the base validation.
        /// </summary>
        public void ValidateDuplicate(Certificate model, bool isNew)
        {
            if (string.IsNullOrEmpty(model.ReferenceNo))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_isEmpty");
            }
            if (model.BlankNo == 0)
            {
                throw new AppValidateException("error_certificate_validate_blankNo_isEmpty");
            }
            if (DateUtilImpl.DateLessThan2Month(model.Issued) == DateUtilImpl.DateComparisonResult.Earlier)
            {
                throw new AppValidateException("error_certificate_validate_createdDateLess2Month");
            }
            if (DateTime.Compare(model.Issued, model.Declaration) == -1)
            {
                throw new AppValidateException("error_certificate_validate_createdLessThenDeclaration");
            }
            if (!CheckUniqueBlankNo(model.BlankNo, isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_blankNo_exsist");
            }
            if (!CheckUniqueReferenceNo(model.ReferenceNo, model.Arm.Belmevel.Idx.ToString("000"), isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_exsist");
            }
        }

        /// <summary>
        /// Finds a certificate only when arm, blank number, reference number and status all match
        /// exactly; first row or null.
        /// </summary>
        public Certificate GetCertificateForChanges(Arm arm, int blankNr, string refNr, int status)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.EQUAL, "Arm", false, false, null, arm));
            expressions.Add(new Expression(Condition.EQUAL, "BlankNo", false, false, null, blankNr));
            expressions.Add(new Expression(Condition.EQUAL, "ReferenceNo", false, false, null, refNr));
            expressions.Add(new Expression(Condition.EQUAL, "Status", false, false, null, status));

            IList<Certificate> retList = getList(null, expressions, null).RetList;
            if (retList != null && retList.Count > 0)
            {
                return retList[0];
            }
            return null;
        }

        /// <summary>
        /// As for Format4: format and ValidTill checks, the Format9 save checks, the "NN" Acod rule
        /// on ValidTill, then the per-item check.
        /// </summary>
        public void ValidateBeforePreissueFormat9(Certificate certificate)
        {
            if (!certificate.CertificateFormatType.Equals(CertificateFormat.Format9))
            {
                throw new AppValidateException("error_certificate_validate_notformat9");
            }
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(certificate.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            ValidateBeforeSaveFormat9(certificate, false);

            CodAManager mgr = new CodAManager();
            Acod acod = mgr.GetAcodByCode("NN");

            if (acod != null && acod.Titlep != null && acod.Titlep.Equals(certificate.MadeIn) && !DateUtilImpl.DateDateLessThan31122016(certificate.ValidTill))
            {
                throw new AppValidateException("Сертификат не может быть предварительно выдан, т.к. для заданной страны в поле графы №13 срок выдачи сертификатов ограничен до 31.12.2016");
            }

            ValidateProductTableForPreissue(certificate);
        }

        /// <summary>
        /// Same checks and order as the Format3 save validator.
        /// </summary>
        public Certificate ValidateBeforeSaveFormat9(Certificate model, bool isNew)
        {
            if (string.IsNullOrEmpty(model.ReferenceNo))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_isEmpty");
            }
            if (model.BlankNo == 0)
            {
                throw new AppValidateException("error_certificate_validate_blankNo_isEmpty");
            }
            if (string.IsNullOrEmpty(model.Sender))
            {
                throw new AppValidateException("error_certificate_validate_senderExporter");
            }
            if (DateUtilImpl.DateLessThan2Month(model.Issued) == DateUtilImpl.DateComparisonResult.Earlier)
            {
                throw new AppValidateException("error_certificate_validate_createdDateLess2Month");
            }
            if (DateTime.Compare(model.Issued, model.Declaration) == -1)
            {
                throw new AppValidateException("error_certificate_validate_createdLessThenDeclaration");
            }
            if (!DateUtilImpl.DateIn12MonthPeriod(model.Issued, model.ValidTill))
            {
                throw new AppValidateException("error_certificate_validate_validtilldatein12month");
            }
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(model.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            if (!CheckUniqueBlankNo(model.BlankNo, isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_blankNo_exsist");
            }
            if (!CheckUniqueReferenceNo(model.ReferenceNo, model.Arm.Belmevel.Idx.ToString("000"), isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_exsist");
            }
            return base.validateModel(model, isNew);
        }

        /// <summary>
        /// Same checks and order as the Format3 save validator.
        /// </summary>
        public Certificate ValidateBeforeSaveFormat13(Certificate model, bool isNew)
        {
            if (string.IsNullOrEmpty(model.ReferenceNo))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_isEmpty");
            }
            if (model.BlankNo == 0)
            {
                throw new AppValidateException("error_certificate_validate_blankNo_isEmpty");
            }
            if (string.IsNullOrEmpty(model.Sender))
            {
                throw new AppValidateException("error_certificate_validate_senderExporter");
            }
            if (DateUtilImpl.DateLessThan2Month(model.Issued) == DateUtilImpl.DateComparisonResult.Earlier)
            {
                throw new AppValidateException("error_certificate_validate_createdDateLess2Month");
            }
            if (DateTime.Compare(model.Issued, model.Declaration) == -1)
            {
                throw new AppValidateException("error_certificate_validate_createdLessThenDeclaration");
            }
            if (!DateUtilImpl.DateIn12MonthPeriod(model.Issued, model.ValidTill))
            {
                throw new AppValidateException("error_certificate_validate_validtilldatein12month");
            }
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(model.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            if (!CheckUniqueBlankNo(model.BlankNo, isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_blankNo_exsist");
            }
            if (!CheckUniqueReferenceNo(model.ReferenceNo, model.Arm.Belmevel.Idx.ToString("000"), isNew, model.Id))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_exsist");
            }
            return base.validateModel(model, isNew);
        }

        /// <summary>
        /// Format13 check, ValidTill not before today, the Format13 save checks for an existing
        /// certificate, then the per-item check.
        /// </summary>
        public void ValidateBeforePreissueFormat13(Certificate certificate)
        {
            if (!certificate.CertificateFormatType.Equals(CertificateFormat.Format13))
            {
                throw new AppValidateException("error_certificate_validate_notformat13");
            }
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(certificate.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            ValidateBeforeSaveFormat13(certificate, false);
            ValidateProductTableForPreissue(certificate);
        }

        /// <summary>
        /// Reads the type code of the REFERENCENO column of CERTIFICATE from the Firebird system
        /// tables. When it is the short value 14, it changes the column to VARCHAR(14) and then
        /// trims every stored reference number. Any error rolls back and is not reported; the
        /// session is closed at the end if still open.
        /// </summary>
        public void FixFieldInDb()
        {
            ISession session = SessionManager.GetSession();
            try
            {
                object len = session.CreateSQLQuery(
                    "SELECT F.RDB$FIELD_TYPE " +
                    "FROM RDB$RELATION_FIELDS RF " +
                    "JOIN RDB$FIELDS F ON (F.RDB$FIELD_NAME = RF.RDB$FIELD_SOURCE) " +
                    "LEFT OUTER JOIN RDB$CHARACTER_SETS CH ON (CH.RDB$CHARACTER_SET_ID = F.RDB$CHARACTER_SET_ID) " +
                    "LEFT OUTER JOIN RDB$COLLATIONS DCO ON ((DCO.RDB$COLLATION_ID = F.RDB$COLLATION_ID) " +
                    "AND (DCO.RDB$CHARACTER_SET_ID = F.RDB$CHARACTER_SET_ID)) " +
                    "WHERE (RF.RDB$RELATION_NAME = 'CERTIFICATE') " +
                    "AND (COALESCE(RF.RDB$SYSTEM_FLAG, 0) = 0) " +
                    "AND RF.RDB$FIELD_NAME = 'REFERENCENO'").UniqueResult();
                // Nothing changes unless the value comes back as a short equal to 14, so a second
                // run after the type change does nothing.
                if (len != null && len is short && (short)len == 14)
                {
                    SessionManager.BeginTransaction();
                    // The type change is committed before the trimming update runs.
                    session.CreateSQLQuery("ALTER TABLE CERTIFICATE ALTER REFERENCENO TYPE VARCHAR(14)").ExecuteUpdate();
                    SessionManager.GetSession().Flush();
                    SessionManager.CommitTransaction();

                    session.CreateSQLQuery("UPDATE CERTIFICATE SET REFERENCENO = trim(REFERENCENO)").ExecuteUpdate();
                    SessionManager.GetSession().Flush();
                    SessionManager.CommitTransaction();
                }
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
        }

        /// <summary>
        /// Uses the same filters as GetListForSearch, sorted but without paging, so it returns
        /// every match.
        /// </summary>
        public IList<Certificate> GetListForExcel(IDictionary<string, Expression> expressions, IList<SortField> sortFields)
        {
            NHibernateSessionManager sessMan = NHibernateSessionManager.Instance;
            ISession session = sessMan.GetSession();
            ICriteria criteria = GetCriteriaForSearch(expressions).GetExecutableCriteria(session);
            foreach (SortField sortField in sortFields)
            {
                criteria.AddOrder(sortField.Orders == SortField.Order.ASC ? Order.Asc(sortField.FieldName) : Order.Desc(sortField.FieldName));
            }
            return criteria.List<Certificate>();
        }

        /// <summary>
        /// Counts certificates of all arms with HQL; returns 0 when the result is not a long.
        /// </summary>
        public long GetAllCount()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                IQuery query = session.CreateQuery("SELECT COUNT(c.Id) FROM Certificate c");
                object count = query.UniqueResult();
                if (count is long)
                {
                    return (long)count;
                }
                session.Close();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception e)
            {
                throw new AppException("system_error", e);
            }
            return 0L;
        }

        /// <summary>
        /// The count query is always executed, but its value is stored only when the scroller asks
        /// for it. Clamping then follows the same rules as GetListByGoods.
        /// </summary>
        public Scroller<Certificate> GetListForSearch(Scroller<Certificate> scroller, IDictionary<string, Expression> expressions, ICollection<SortField> sorts)
        {

            NHibernateSessionManager sessMan = NHibernateSessionManager.Instance;
            ISession session = sessMan.GetSession();

            ICriteria criteria = GetCriteriaForSearch(expressions).GetExecutableCriteria(session);

            // SetProjection turns this criteria into a count query, so the page query below is
            // built again from a fresh DetachedCriteria.
            var allRowCount = criteria.SetProjection(Projections.Count(Projections.Id())).UniqueResult<int>();
            if (scroller.GetAllRowCount)
            {
                scroller.AllRowCount = allRowCount;
            }

            int startPos = scroller.StartPos;
            int rowCount = scroller.RowCount;
            int totalCount = scroller.AllRowCount;
            if (rowCount <= 0)
            {
                rowCount = totalCount;
            }
            if (startPos > totalCount - rowCount)
            {
                startPos = totalCount - rowCount;
            }
            if (startPos < 0)
            {
                startPos = 0;
            }

            scroller.StartPos = startPos;

            criteria = GetCriteriaForSearch(expressions).GetExecutableCriteria(session);
            foreach (SortField sortField in sorts)
            {
                criteria.AddOrder(sortField.Orders == SortField.Order.ASC ? Order.Asc(sortField.FieldName) : Order.Desc(sortField.FieldName));
            }
            criteria.SetFirstResult(startPos);
            criteria.SetMaxResults(rowCount);

            scroller.RetList = criteria.List<Certificate>();
            return scroller;

        }

        /// <summary>
        /// Builds the shared search filter. The dictionary must contain every key indexed below,
        /// even when the value is null. "Arm" is always applied; each other entry adds its
        /// restriction only when its value is set.
        /// </summary>
        private DetachedCriteria GetCriteriaForSearch(IDictionary<string, Expression> expressions)
        {
            DetachedCriteria expr = DetachedCriteria.For<Certificate>("c");
            
            expr.Add(Restrictions.Eq("Arm", expressions["Arm"].ExpValue));

            //certTitle
            if (expressions["CertificateItem.Title"] != null && expressions["CertificateItem.Title"].ExpValue != null)
            {
                // The title value must be a list of strings; its texts are matched against
                // CertificateSearch.Title with any-or-all logic, exactly as in GetCertificateStat.
                var certTitles = expressions["CertificateItem.Title"].ExpValue as IList<string>;
                var subQuery = DetachedCriteria.For<CertificateSearch>();
                if (expressions["CertificateItem.Title.Or"] != null && expressions["CertificateItem.Title.Or"].ExpValue != null && (bool)expressions["CertificateItem.Title.Or"].ExpValue)
                {
                    Disjunction orExpr = Restrictions.Disjunction();
                    foreach (var certTitle in certTitles)
                    {
                        orExpr.Add(Restrictions.InsensitiveLike("Title", "%" + certTitle + "%"));
                    }
                    subQuery.Add(orExpr);
                }
                else
                {
                    Conjunction andExpr = Restrictions.Conjunction();
                    foreach (var certTitle in certTitles)
                    {
                        andExpr.Add(Restrictions.InsensitiveLike("Title", "%" + certTitle + "%"));
                    }
                    subQuery.Add(andExpr);
                }
                subQuery.SetProjection(Projections.ProjectionList().Add(Projections.Property("Id")));
                expr.Add(Property.ForName("Id").In(subQuery));
            }

            if (expressions["ReferenceNo"] != null && expressions["ReferenceNo"].ExpValue != null)
            {
                // The reference number is applied with Like as given, so any wildcards must
                // already be in the value.
                expr.Add(Restrictions.Like("ReferenceNo", expressions["ReferenceNo"].ExpValue));
            }
            if (expressions["BlankNo"] != null && expressions["BlankNo"].ExpValue != null)
            {
                expr.Add(Restrictions.Eq("BlankNo", expressions["BlankNo"].ExpValue));
            }

            //createdFrom
            if (expressions["CreatedFrom"] != null && expressions["CreatedFrom"].ExpValue != null)
            {
                expr.Add(Restrictions.Ge("Created", expressions["CreatedFrom"].ExpValue));
            }

            //createdTo
            if (expressions["CreatedTo"] != null && expressions["CreatedTo"].ExpValue != null)
            {
                expr.Add(Restrictions.Le("Created", expressions["CreatedTo"].ExpValue));
            }

            if (expressions["Expert"] != null && expressions["Expert"].ExpValue != null)
            {
                expr.Add(Restrictions.InsensitiveLike("Expert", "%" + expressions["Expert"].ExpValue + "%"));
            }
            if (expressions["Status"] != null && expressions["Status"].ExpValue != null)
            {
                expr.Add(Restrictions.Eq("Status", expressions["Status"].ExpValue));
            }
            if (expressions["Sender"] != null && expressions["Sender"].ExpValue != null)
            {
                expr.Add(Restrictions.InsensitiveLike("Sender", "%" + expressions["Sender"].ExpValue + "%"));
            }
            if (expressions["Recipient"] != null && expressions["Recipient"].ExpValue != null)
            {
                expr.Add(Restrictions.InsensitiveLike("Recipient", "%" + expressions["Recipient"].ExpValue + "%"));
            }
            if (expressions["ContractExist"] != null && expressions["ContractExist"].ExpValue != null)
            {
                // ContractExist 0 selects certificates with no ContractSigned value; any other int
                // selects those that have one.
                if ((int)expressions["ContractExist"].ExpValue == 0)
                {
                    expr.Add(Restrictions.IsNull("ContractSigned"));
                }
                else
                {
                    expr.Add(Restrictions.IsNotNull("ContractSigned"));
                }
            }
            // The other filters FrmSearch sets, as the plain list query applies them.
            if (expressions["IssuedFrom"] != null && expressions["IssuedFrom"].ExpValue != null)
            {
                expr.Add(Restrictions.Ge("Issued", expressions["IssuedFrom"].ExpValue));
            }
            if (expressions["IssuedTo"] != null && expressions["IssuedTo"].ExpValue != null)
            {
                expr.Add(Restrictions.Le("Issued", expressions["IssuedTo"].ExpValue));
            }
            if (expressions["SupportInfo"] != null && expressions["SupportInfo"].ExpValue != null)
            {
                expr.Add(Restrictions.InsensitiveLike("SupportInfo", "%" + expressions["SupportInfo"].ExpValue + "%"));
            }
            if (expressions["IssuedExpert"] != null && expressions["IssuedExpert"].ExpValue != null)
            {
                expr.Add(Restrictions.Eq("IssuedExpert", expressions["IssuedExpert"].ExpValue));
            }
            if (expressions["CertificateItem.Criteria"] != null && expressions["CertificateItem.Criteria"].ExpValue != null)
            {
                // Certificates with a row whose origin criterion contains the text.
                expr.Add(Subqueries.PropertyIn("Id", DetachedCriteria.For<Certificate>().CreateAlias("Items", "Items")
                    .Add(Restrictions.InsensitiveLike("Items.Origin", "%" + expressions["CertificateItem.Criteria"].ExpValue + "%"))
                    .SetProjection(Projections.Id())));
            }
            return expr;
        }

        /// <summary>
        /// Updates the CertificateSearch rows for all the given certificates in one transaction, so
        /// one failure rolls back all of them. The session is closed in finally, even after
        /// success.
        /// </summary>
        public void FillSearchCertificate(IList<Certificate> certificates)
        {
            ISession session = SessionManager.GetSession();
            ITransaction tx = session.BeginTransaction();
            try
            {
                foreach (var certificate in certificates)
                {
                    AddSearchInfoInTransaction(session, certificate);
                }

                session.Flush();
                tx.Commit();
            }
            catch (AppException ex)
            {
                SessionManager.RollbackTransaction();
                throw ex;
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                // Non-application errors are wrapped as "error_background_searchcertificate_fill";
                // AppException is rethrown as is after the rollback.
                throw new AppException("error_background_searchcertificate_fill", ex);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        private void AddSearchInfoInTransaction(ISession session, Certificate model)
        {
            // The item titles are joined with spaces and trimmed: items "Milk" and "Cheese" give
            // "Milk Cheese".
            var titles = model.Items.Aggregate(string.Empty, (current, item) => current + (" " + item.Title)).Trim();

            ICertificateSearchManager searchManager = new CertificateSearchManager();
            CertificateSearch searchCert = searchManager.FindModelByIdInSession(session, model.Id);
            // Empty titles delete an existing search row, which also drops the certificate from
            // GetListByGoods' join. Non-empty titles update the row or create one under the
            // certificate's Id. With no row and no titles nothing is done.
            if (searchCert != null && string.IsNullOrEmpty(titles))
            {
                searchManager.eraseModelInTransactionQuiet(session, searchCert);
            }
            else if (searchCert != null && !string.IsNullOrEmpty(titles))
            {
                searchCert.Title = titles;
                searchManager.updateModelInTransaction(session, searchCert);
            }
            else if (searchCert == null && !string.IsNullOrEmpty(titles))
            {
                searchCert = new CertificateSearch(model.Id, titles);
                searchManager.createModelInTransactionQuiet(session, searchCert);
            }
        }

        /// <summary>
        /// Format14 check and ValidTill not before today, then the save checks and the per-item
        /// check.
        /// </summary>
        public void ValidateBeforePreissueFormat14(Certificate certificate)
        {
            if (!certificate.CertificateFormatType.Equals(CertificateFormat.Format14))
            {
                throw new AppValidateException("error_certificate_validate_notformat14");
            }
            if (DateUtil.BeginOfDay(DateTime.Now).CompareTo(certificate.ValidTill) > 0)
            {
                throw new AppValidateException("error_certificate_validate_validtilldatelessnow");
            }
            ValidateBeforeSaveFormat3(certificate, false);
            ValidateProductTableForPreissue(certificate);
        }

        private class Nested
        {
            /// <summary>
            /// The single instance returned by CertificateManager.Instance.
            /// </summary>
            internal static readonly CertificateManager CertificateManager = new CertificateManager();
        }
    }
}
