/*
 * Drives the certificate list and editor. It filters and loads Certificate lists through the
 * shared expressions, scroller and list state it inherits, and builds new certificates for each
 * format from the current Arm's settings and user. Validation, numbering, status changes and
 * storage go to the ICertificateManager singleton. Each row in Items carries SubItems that the
 * editor works on: InitCertificateForGui and the Add/Insert methods give a row one linked sub-row,
 * the navigation, merge and delete methods act on those sub-rows, and CollapseCertificateItem
 * folds them back into their row. Filters set in expressions (Arm, Sync, NonStatus) stay set until
 * changed or reset, so they carry into later updateList calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.npoi;
using Ionic.Zip;
using NHibernate;

namespace JalvaTor.TALVAVEL1_certificate.action
{
    public class CertificateListAction : AbstractModelListAction<Certificate>
    {
        /// <summary>
        /// Sets the default list order to CreatedModified, descending, so the newest certificates
        /// come first until the user picks another sort.
        /// </summary>
        public CertificateListAction() 
        {
            setSort("CreatedModified", true, true, SortField.Order.DESC);
        }

        /// <summary>
        /// Extends the base defaults with a creation-date window and, when an Arm is current, a
        /// ReferenceNo pattern for that Arm.
        /// </summary>
        protected override void setDefaultExpressions()
        {
            base.setDefaultExpressions();
            // The window runs from DateUtil.Get3YearsAgo() to the end of the current quarter, so
            // certificates dated later in the quarter stay visible.
            getExpression("CreatedFrom").ExpValue = DateUtil.Get3YearsAgo();
            getExpression("CreatedTo").ExpValue = DateUtil.GetEndOfCurrentQuarter();
            if (GlobalContextService.GetCurrentArm() != null)
            {
                // The pattern is "_", then Belmevel.Idx padded to three digits, then "%"; for
                // example Idx 7 gives "_007%" and Idx 123 gives "_123%".
                getExpression("ReferenceNo").ExpValue = "_" + GlobalContextService.GetCurrentArm().Belmevel.Idx.ToString("000") + "%";
            }
        }

        /// <summary>
        /// Shared defaults for a new certificate. ReferenceNo comes from the workplace range
        /// ReferenceNrStart..ReferenceNrEnd, BlankNo is generated only when ReferBlankNr is set and
        /// is 0 otherwise, and BelmevelInfo and Expert fall back to the chamber title and the user login
        /// when their settings are empty. Throws when no workplace or no user is current.
        /// </summary>
        private Certificate GetNewModel(string countryIssued)
        {
            // Both checks come before any numbering, so a missing Arm or user throws before a
            // reference or blank number is generated.
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");


            // Plain constructor with no format argument, unlike the public overloads, and
            // ValidTill is not set here.
            Certificate newCertificate = new Certificate();
            ICertificateManager manager = (ICertificateManager)getModelManager();
            newCertificate.Arm = arm;
            // The reference number is drawn from the ReferenceNrStart..ReferenceNrEnd settings of
            // the current Arm, with countryIssued passed along to the manager.
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            // With ReferBlankNr off, no blank number is generated and BlankNo stays 0.
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            newCertificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.Declaration = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            newCertificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? login.Login : arm.ArmSettings.GetString("Expert");

            ICodAManager codAManager = new CodAManager();
            // MadeIn gets the Titlep of the Acod matching countryIssued, or an empty string when
            // no code matches.
            Acod newCertificateCod = codAManager.GetAcodByCode(countryIssued);
            newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";

            newCertificate.SupportInfo = "Для целей осуществления закупок для государственных и муниципальных нужд";
            newCertificate.ForCountry = "Российская Федерация";
            // A Grafa12FontSize of 0 leaves FSize12 at the value the Certificate constructor gave
            // it. Any other value, such as 10, is stored as the string "10".
            if (arm.ArmSettings.GetInt("Grafa12FontSize") != 0)
            {
                newCertificate.FSize12 = arm.ArmSettings.GetInt("Grafa12FontSize").ToString();
            }
            return newCertificate;
        }

        /// <summary>
        /// Fills the same defaults as the private overload, but the certificate is built for the
        /// given format. ValidTill is left untouched, whereas the per-format builders below set it
        /// to the end of today.
        /// </summary>
        public Certificate GetNewModel(string countryIssued, CertificateFormat format)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            // The format is passed to the constructor before any field is set, so the assignments
            // below write over whatever format-specific defaults it fills.
            Certificate newCertificate = new Certificate(format);

            ICertificateManager manager =
                (ICertificateManager)getModelManager();
            newCertificate.Arm = arm;
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            newCertificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.Declaration = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            newCertificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? login.Login : arm.ArmSettings.GetString("Expert");
            ICodAManager codAManager = new CodAManager();
            Acod newCertificateCod = codAManager.GetAcodByCode(countryIssued);
            newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";

            newCertificate.SupportInfo = "Для целей осуществления закупок для государственных и муниципальных нужд";
            newCertificate.ForCountry = "Российская Федерация";
            if (arm.ArmSettings.GetInt("Grafa12FontSize") != 0)
            {
                newCertificate.FSize12 = arm.ArmSettings.GetInt("Grafa12FontSize").ToString();
            }
            return newCertificate;
        }

        /// <summary>
        /// Format3 builder. It differs from the generic builder only by its fixed format and by
        /// ValidTill, which is set to the end of today.
        /// </summary>
        public Certificate GetNewModelFormat3(string countryIssued)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            Certificate newCertificate = new Certificate(CertificateFormat.Format3);

            ICertificateManager manager = (ICertificateManager)getModelManager();
            newCertificate.Arm = arm;
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            newCertificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.Declaration = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            newCertificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? login.Login : arm.ArmSettings.GetString("Expert");
            ICodAManager codAManager = new CodAManager();
            Acod newCertificateCod = codAManager.GetAcodByCode(countryIssued);
            newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";
            // Issued and Declaration start at the beginning of today, while ValidTill ends at the
            // end of today. A certificate built at 15:30 therefore runs from 00:00 to the end of
            // the same day.
            newCertificate.ValidTill = DateUtil.EndOfDay(DateTime.Now);
            newCertificate.SupportInfo = "Для целей осуществления закупок для государственных и муниципальных нужд";
            newCertificate.ForCountry = "Российская Федерация";
            if (arm.ArmSettings.GetInt("Grafa12FontSize") != 0)
            {
                newCertificate.FSize12 = arm.ArmSettings.GetInt("Grafa12FontSize").ToString();
            }
            return newCertificate;
        }

        /// <summary>
        /// Builds a new project from a stored certificate. Returns null when no certificate has the
        /// given id. Fields copied from the template are then reset or renumbered for the current
        /// Arm and user.
        /// </summary>
        public Certificate GetNewModelByTemplate(int certificateId, string countryIssued)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            ICertificateManager manager =
                (ICertificateManager)getModelManager();
            Certificate templateCertificate = manager.findModelById(certificateId);

            // A missing template returns null instead of throwing, so callers must check the
            // result.
            if (templateCertificate == null)
                return null;

            // Everything below changes only the clone. The template itself is only read, for its
            // Status, MadeIn and format.
            Certificate newCertificate = templateCertificate.Clone();
            // Clears the duplicate links and both expert references, so the copy is not tied to
            // the template's duplicate chain or to its experts.
            newCertificate.HasDuplicate = newCertificate.DuplicateFor = newCertificate.IssuedExpert = newCertificate.ModifierExpert = null;
            // The copied ReferenceNo is kept only when both hold: the clone's GetRefNoYNr() equals
            // DateUtil.GetLastNumOfYear(), and the template's status is EXPIRED_CORRECTED. In
            // every other case a fresh number is generated from the Arm's range.
            if (newCertificate.GetRefNoYNr() != DateUtil.GetLastNumOfYear() || templateCertificate.Status != (int)CertificateStatus.EXPIRED_CORRECTED)
                newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            // Whatever status the template had, the copy always starts as a PROJECT.
            newCertificate.Status = (int)CertificateStatus.PROJECT;
            newCertificate.Arm = arm;
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            newCertificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.Declaration = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            newCertificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? login.Login : arm.ArmSettings.GetString("Expert");
            ICodAManager codAManager = new CodAManager();
            // Looks up the code whose Titlep equals the template's MadeIn. When one is found,
            // MadeIn is read again from that code; otherwise it falls back to the country given by
            // countryIssued.
            string cod = codAManager.GetCodeByTitle(templateCertificate.MadeIn, "Titlep");
            if (!String.IsNullOrEmpty(cod))
            {
                Acod newCertificateCod = codAManager.GetAcodByCode(cod);
                newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";
            }
            else
            {
                Acod newCertificateCod = codAManager.GetAcodByCode(countryIssued);
                newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";
            }
            // The contract-signed mark is never carried over, so the copy starts unsigned.
            newCertificate.ContractSigned = null;
            // For producer formats the recipient and the per-row package, quantity and Okei fields
            // are cleared, and ValidTill is set to the end of today. For all other formats
            // ValidTill is set to null.
            if (ExtentionCertificateFormat.IsFormatForProducer(newCertificate.CertificateFormatType))
            {
                newCertificate.Recipient = null;
                newCertificate.ValidTill = DateUtil.EndOfDay(DateTime.Now);
                foreach (CertificateItem item in newCertificate.Items)
                {
                    item.PackageCount = null;
                    item.Quantity = null;
                    item.Okeicode = null;
                    item.Okeititle = null;
                }
            }
            else
            {
                newCertificate.ValidTill = null;
            }

            // Format3 and Format6 copies are moved to their successors Format14 and Format15 (the
            // same goods under ПП 1875), since ValidateBeforeIssue refuses to issue those two
            // formats from a project. The Ok code and title of each row are cleared so they must be
            // chosen again under the new format.
            if (templateCertificate.CertificateFormatType == CertificateFormat.Format3 || templateCertificate.CertificateFormatType == CertificateFormat.Format6)
            {
                newCertificate.CertificateFormat = (templateCertificate.CertificateFormatType == CertificateFormat.Format3) ? (byte)CertificateFormat.Format14 : (byte)CertificateFormat.Format15;
                foreach (CertificateItem item in newCertificate.Items)
                {
                    item.Okcode = null;
                    item.Oktitle = null;
                }
            }
            return newCertificate;
        }

        /// <summary>
        /// Framework hook that returns a bare Certificate with none of the Arm-based defaults that
        /// the GetNewModel overloads fill in.
        /// </summary>
        public override Certificate getNewModel()
        {
            return new Certificate();
        }

        /// <summary>
        /// Every cast to ICertificateManager in this class relies on this singleton implementing
        /// that interface.
        /// </summary>
        protected override IModelManager<Certificate> getModelManager()
        {
            return CertificateManager.Instance;
        }

        /// <summary>
        /// Saves the certificate being edited. It runs the format's validation, renumbers the rows,
        /// creates or updates the record, and then refreshes the search data for this one
        /// certificate.
        /// </summary>
        public void SaveCertificateFromEditor(Certificate certificate)
        {
            ICertificateManager manager = (ICertificateManager)getModelManager();
            // An Id of 0 marks a certificate that has not been stored yet. It is passed to the
            // validators and selects create or update.
            bool creating = (certificate.Id == 0);
            // Format3 and Format14 share the Format3 checks, Format4, Format9 and Format13 share
            // the Format4 checks, and every other format uses the general ValidateBeforeSave. A
            // validation exception stops the method before anything is saved.
            if (certificate.CertificateFormatType.Equals(CertificateFormat.Format3) || certificate.CertificateFormatType.Equals(CertificateFormat.Format14))
            {
                manager.ValidateBeforeSaveFormat3(certificate, creating);
            }
            else if (certificate.CertificateFormatType.Equals(CertificateFormat.Format4) || certificate.CertificateFormatType.Equals(CertificateFormat.Format9) ||
                       certificate.CertificateFormatType.Equals(CertificateFormat.Format13))
            {
                manager.ValidateBeforeSaveFormat4(certificate, creating);
            }
            else
            {
                manager.ValidateBeforeSave(certificate, creating);
            }
            ///для сортировки строки подсчитываем
            int idx = 0;
            // Idx is rewritten from 0 in list order, so three rows get 0, 1 and 2 whatever values
            // they had before.
            foreach (CertificateItem item in certificate.Items)
            {
                item.Idx = idx;
                idx++;
            }
            // Only updates set Modified here; a new certificate is stored through createModel
            // without it.
            if (creating)
            {
                setModel(certificate);
                createModel();
            }
            else
            {
                certificate.Modified = DateTime.Now;
                setModel(certificate);
                updateModel();
            }

            ///обновление данных в таблице поиска
            manager.FillSearchCertificate(new List<Certificate>() { certificate });
        }

        /// <summary>
        /// Returns a folded copy of a sub-row's parent row. A sub-row with no parent is returned as
        /// it is, and a null clone gives null.
        /// </summary>
        public CertificateItem GetCollapseCertificateItem(CertificateItem certificateItem)
        {
            if (certificateItem.Parent == null)
                return certificateItem;
            // The folding writes only to this clone, so the parent row's own fields are left as
            // they were.
            CertificateItem newItem = certificateItem.Parent.Clone();
            if (newItem != null)
            {
                int index = 0;
                foreach (CertificateItem certificateItemParts in newItem.SubItems)
                {
                    // The first sub-row sets every field of the clone. Each later sub-row adds
                    // only PackageCount, Title and Origin, each on a new line.
                    if (index == 0)
                    {
                        newItem.ItemOrder = certificateItemParts.ItemOrder;
                        newItem.PackageCount = certificateItemParts.PackageCount;
                        newItem.Title = certificateItemParts.Title;
                        newItem.Origin = certificateItemParts.Origin;
                        newItem.Quantity = certificateItemParts.Quantity;
                        newItem.Okcode = certificateItemParts.Okcode;
                        newItem.Oktitle = certificateItemParts.Oktitle;
                        newItem.Okeicode = certificateItemParts.Okeicode;
                        newItem.Okeititle = certificateItemParts.Okeititle;
                        newItem.Inn = certificateItemParts.Inn;
                    }
                    else
                    {
                        // Empty parts add nothing. Titles "A", "" and "B" fold to "A\nB"; if the
                        // first Title is null, a later "B" gives "\nB".
                        newItem.PackageCount += String.IsNullOrEmpty(certificateItemParts.PackageCount) ? "" : ("\n" + certificateItemParts.PackageCount);
                        newItem.Title += String.IsNullOrEmpty(certificateItemParts.Title) ? "" : ("\n" + certificateItemParts.Title);
                        newItem.Origin += String.IsNullOrEmpty(certificateItemParts.Origin) ? "" : ("\n" + certificateItemParts.Origin);
                    }
                    index++;
                }
                return newItem;
            }
            return null;
        }

        /// <summary>
        /// Folds every row's sub-rows back into the row itself, with the same first-sets,
        /// later-append rule as GetCollapseCertificateItem. Rows that are not empty are renumbered
        /// and lose their sub-rows.
        /// </summary>
        public void CollapseCertificateItem(Certificate certificate)
        {
            int idx = 0;
            int subIndex;
            foreach (CertificateItem item in certificate.Items)
            {
                // subIndex restarts for each row, so the first sub-row of each row sets that row's
                // fields again from scratch.
                subIndex = 0;
                foreach (CertificateItem certificateItemParts in item.SubItems)
                {
                    if (subIndex == 0)
                    {
                        item.ItemOrder = certificateItemParts.ItemOrder;
                        item.PackageCount = certificateItemParts.PackageCount;
                        item.Title = certificateItemParts.Title;
                        item.Origin = certificateItemParts.Origin;
                        item.Quantity = certificateItemParts.Quantity;
                        item.Okcode = certificateItemParts.Okcode;
                        item.Oktitle = certificateItemParts.Oktitle;
                        item.Okeicode = certificateItemParts.Okeicode;
                        item.Okeititle = certificateItemParts.Okeititle;
                        item.Inn = certificateItemParts.Inn;
                    }
                    else
                    {
                        item.PackageCount += String.IsNullOrEmpty(certificateItemParts.PackageCount) ? "" : ("\n" + certificateItemParts.PackageCount);
                        item.Title += String.IsNullOrEmpty(certificateItemParts.Title) ? "" : ("\n" + certificateItemParts.Title);
                        item.Origin += String.IsNullOrEmpty(certificateItemParts.Origin) ? "" : ("\n" + certificateItemParts.Origin);
                    }
                    subIndex++;
                }

                //если поля Позиция, Единица измерения или Графа 17 не пустые, добавляем строку в раздел Б
                if (!item.IsEmptyString())
                {
                    // idx counts only rows that are not empty. Rows that are non-empty, empty,
                    // non-empty get Idx 0, unchanged, 1. The empty row also keeps its sub-rows.
                    item.Idx = idx;
                    item.SubItems = new List<CertificateItem>();
                    idx++;
                }
            }
        }

        /// <summary>
        /// Loads the list for the current filters. The manager's search query is used when
        /// row-title or ContractExist filters are set; otherwise the base query runs.
        /// </summary>
        protected override IList<Certificate> updateList()
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm != null)
            {
                // The current Arm, when there is one, overwrites any Arm filter set earlier,
                // including one set by IsEmptyCertificateTable.
                getExpression("Arm").ExpValue = arm;
            }
            object notEmptyCertificateItem = getExpression("ContractExist").ExpValue;
            System.Collections.IList certificateItemList = (System.Collections.IList)getExpression("CertificateItem.Title").ExpValue;
            // The search path is taken when the CertificateItem.Title filter holds at least one
            // value, or when ContractExist holds any non-null value.
            if ((certificateItemList != null && certificateItemList.Count > 0) || notEmptyCertificateItem != null)
            {
                // The returned scroller replaces the held one, and its RetList becomes the
                // action's list.
                scroller = CertificateManager.Instance.GetListForSearch(scroller, expressions, sortFields);
                list = scroller.RetList;
            }
            else
            {
                // The base path fills the inherited list state itself, and its result is returned
                // directly.
                return base.updateList();
            }
            return list;
        }


        /// <summary>
        /// Sends a status change to the matching manager operation and returns that operation's
        /// result. Any status other than ACTIVE, CANCELED, EXPIRED_CORRECTED or PREISSUED returns
        /// null and changes nothing.
        /// </summary>
        public Certificate DoAction(Certificate certificate, int newStatus, String expert)
        {
            Certificate rValue = null;
            ICertificateManager manager = (ICertificateManager)getModelManager();
            // Issue and preissue leave Modified as it is. Only cancel and correction stamp it with
            // the current time before the call.
            if (newStatus == (int)CertificateStatus.ACTIVE)
            {
                rValue = manager.DoIssue(certificate, expert);
            }
            if (newStatus == (int)CertificateStatus.CANCELED)
            {
                certificate.Modified = DateTime.Now;
                rValue = manager.DoCancel(certificate, expert);
            }
            if (newStatus == (int)CertificateStatus.EXPIRED_CORRECTED)
            {
                certificate.Modified = DateTime.Now;
                rValue = manager.DoCorrupt(certificate, expert);
            }
            if (newStatus == (int)CertificateStatus.PREISSUED)
            {
                rValue = manager.DoPreissue(certificate, expert);
            }
            return rValue;
        }

        /// <summary>
        /// True when the list query finds no certificate under the current filters, including the
        /// date and reference defaults.
        /// </summary>
        public Boolean IsEmptyCertificateTable(Arm arm)
        {
            getExpression("Arm").ExpValue = arm;
            // updateList replaces the Arm filter with the current Arm when one exists, so the arm
            // passed in decides the result only when no Arm is current.
            return updateList().Count == 0;
        }

        /// <summary>
        /// Hands the whole deletion for this Arm and cleanDate to the manager. No list or model
        /// state of this action is changed.
        /// </summary>
        public void DeleteCertificates(Arm arm, DateTime cleanDate)
        {
            ICertificateManager certificateManager = (ICertificateManager)getModelManager();

            certificateManager.DeleteCertificates(arm, cleanDate);
        }

        public void CreateArchive(String uploadPath, CertificateType type)
        {
        }

        /// <summary>
        /// Unlike new models, BelmevelInfo and Expert are taken straight from settings with no fallback,
        /// so they may be empty. Then a single linked sub-row is built for every row so the editor
        /// can show it.
        /// </summary>
        public Certificate SimDocumentPrepare(Certificate certificate, int blankNo, string refNo, CertificateType type)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            // Stamps the given certificate in place with the caller's blank and reference numbers
            // instead of generating new ones. Any earlier status is reset to PROJECT.
            certificate.Arm = arm;
            certificate.CertificateType = type;
            certificate.BlankNo = blankNo;
            certificate.ReferenceNo = refNo;
            certificate.Status = (int)CertificateStatus.PROJECT;
            certificate.BelmevelInfo = arm.ArmSettings.GetString("BelmevelInfo");
            certificate.Expert = arm.ArmSettings.GetString("Expert");
            // This replaces any existing sub-rows with one fresh sub-row per row.
            certificate = InitCertificateForGui(certificate);
            return certificate;
        }

        public Certificate ImportCertificateFromWord(string filePath, int blankNo, string refNo, CertificateType type, string countryIssued)
        {
            return null;
        }

        /// <summary>
        /// Flattens all sub-rows of the held model into one list, row by row in Items order and
        /// then in each row's SubItems order.
        /// </summary>
        public IList<CertificateItem> GetListItemForGui()
        {
            IList<CertificateItem> itemList = new List<CertificateItem>();
            foreach (CertificateItem item in getModel().Items)
            {
                foreach (CertificateItem itemParts in item.SubItems)
                {
                    itemList.Add(itemParts);
                }
            }
            return itemList;
        }

        /// <summary>
        /// Inserts a blank row before the given row and returns the new row's only sub-row, which
        /// is the object the editor works with. Returns null, inserting nothing, when the given row
        /// is not in Items.
        /// </summary>
        public CertificateItem InsertNewItemForGui(Certificate certificate, CertificateItem item)
        {
            int index = certificate.Items.IndexOf(item);
            // The given item is looked up among the rows, not among sub-rows.
            if (index < 0)
                return null;

            CertificateItem newItem = new CertificateItem();
            // Inserting at the found index pushes the given row and everything after it down by
            // one.
            certificate.Items.Insert(index, newItem);
            ///добавляем строку второй диаграмы, связанную с первой
            newItem.SubItems = new List<CertificateItem>();
            // The sub-row is built from a clone of the new row together with the row itself, which
            // links it back to its parent.
            newItem.SubItems.Add(new CertificateItem(newItem.Clone(), newItem));
            return newItem.SubItems[0];
        }

        /// <summary>
        /// Appends a blank row to the held model and returns its linked sub-row. pageNr does not
        /// affect the result.
        /// </summary>
        public CertificateItem AddNewItemForGui(int pageNr)
        {
            CertificateItem newItem = new CertificateItem();
            getModel().Items.Add(newItem);
            ///добавляем строку второй диаграмы, связанную с первой
            newItem.SubItems = new List<CertificateItem>();
            newItem.SubItems.Add(new CertificateItem(newItem.Clone(), newItem));
            return newItem.SubItems[0];
        }

        /// <summary>
        /// Same as the pageNr overload, but appends to the certificate passed in instead of the
        /// held model.
        /// </summary>
        public CertificateItem AddNewItemForGui(Certificate certificate)
        {
            CertificateItem newItem = new CertificateItem();
            certificate.Items.Add(newItem);
            ///добавляем строку второй диаграмы, связанную с первой
            newItem.SubItems = new List<CertificateItem>();
            newItem.SubItems.Add(new CertificateItem(newItem.Clone(), newItem));
            return newItem.SubItems[0];
        }

        /// <summary>
        /// Gives every row exactly one sub-row built from a clone of that row. Any sub-rows a row
        /// already had are replaced, and the same certificate instance is returned.
        /// </summary>
        public Certificate InitCertificateForGui(Certificate certificate)
        {
            foreach (CertificateItem item in certificate.Items)
            {
                ///добавляем строку второй диаграмы, связанную с первой
                item.SubItems = new List<CertificateItem>();
                item.SubItems.Add(new CertificateItem(item.Clone(), item));
            }
            return certificate;
        }

        /// <summary>
        /// Adds a sub-row after the existing ones in separateItem's parent, with one property named
        /// by fieldName set to value.
        /// </summary>
        public CertificateItem AddNewSubItemForGui(int pageNr, string fieldName, string value, CertificateItem separateItem)
        {
            CertificateItem newItem = new CertificateItem();
            newItem.Parent = separateItem.Parent;
            // Post-increment: the new sub-row takes separateItem's current Idx, and separateItem
            // moves up by one. For example, 3 gives the new sub-row 3 and leaves separateItem at
            // 4.
            newItem.Idx = separateItem.Idx++;
            try
            {
                Type type = newItem.GetType();
                System.Reflection.PropertyInfo pi = type.GetProperty(fieldName);
                // An unknown fieldName or a property that cannot take a string throws inside the
                // try and is swallowed, so the sub-row is still added with that field unset.
                pi.SetValue(newItem, value, null);
            }
            catch (Exception)
            {
            }
            // The new sub-row is appended to the end of the parent's list, not placed next to
            // separateItem.
            separateItem.Parent.SubItems.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// Same as AddNewSubItemForGui, but sets every property named by the hashtable's keys and
        /// puts the new sub-row first in the parent's list.
        /// </summary>
        public CertificateItem AddFirstNewSubItemForGui(int pageNr, Hashtable values, CertificateItem separateItem)
        {
            CertificateItem newItem = new CertificateItem();
            newItem.Parent = separateItem.Parent;
            newItem.Idx = separateItem.Idx++;
            // The foreach casts each key to String, so a key of another type throws out of the
            // method. Failures while setting a property are ignored one key at a time.
            foreach (String key in values.Keys)
            {
                try
                {
                    Type type = newItem.GetType();
                    System.Reflection.PropertyInfo pi = type.GetProperty(key);
                    pi.SetValue(newItem, values[key], null);
                }
                catch (Exception)
                {
                }
            }
            separateItem.Parent.SubItems.Insert(0, newItem);
            return newItem;
        }

        /// <summary>
        /// Returns the sub-row after subItem in its parent's list. Returns null when subItem is not
        /// in that list or is the last one.
        /// </summary>
        public CertificateItem GetNextSubItem(CertificateItem subItem)
        {
            IList<CertificateItem> list = subItem.Parent.SubItems;
            int currentIndex = list.IndexOf(subItem);
            if (currentIndex < 0)
                return null;
            try
            {
                // For the last sub-row the read past the end raises ArgumentOutOfRangeException,
                // which is caught and returned as null.
                return list[++currentIndex];
            }
            catch (ArgumentOutOfRangeException ae)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the sub-row before subItem. Returns null when subItem is first or not found,
        /// because an index of 0 or -1 is rejected before the read.
        /// </summary>
        public CertificateItem GetPrevSubItem(CertificateItem subItem)
        {
            IList<CertificateItem> list = subItem.Parent.SubItems;
            int currentIndex = list.IndexOf(subItem);
            if (currentIndex <= 0)
                return null;
            try
            {
                return list[--currentIndex];
            }
            catch (ArgumentOutOfRangeException ae)
            {
                return null;
            }
        }



        /// <summary>
        /// Moves between rows rather than sub-rows: it returns the row before subItem's parent in
        /// certificate.Items. Returns null when the parent is the first row or is not in the list.
        /// </summary>
        public CertificateItem GetPrevItem(Certificate certificate, CertificateItem subItem)
        {
            IList<CertificateItem> list = subItem.Parent.SubItems;
            int currentIndex = certificate.Items.IndexOf(subItem.Parent);
            if (currentIndex <= 0)
                return null;
            try
            {
                return certificate.Items[--currentIndex];
            }
            catch (ArgumentOutOfRangeException ae)
            {
                return null;
            }
        }

        /// <summary>
        /// Despite its name, this returns the sub-rows that come before subItem in its parent's
        /// list. It returns null when there are none or when subItem is not found.
        /// </summary>
        public IList<CertificateItem> GetAllNextSubItemAfterThis(CertificateItem subItem)
        {
            ////в этот список включаем некоторую часть подстрок позиций до текущей подстроки
            IList<CertificateItem> list = subItem.Parent.SubItems;
            int currentIndex = list.IndexOf(subItem);
            if (currentIndex < 0)
                return null;
            try
            {
                // Each candidate's position is found with IndexOf. For sub-rows [a, b, c] and
                // subItem c, the result is [a, b].
                IEnumerable<CertificateItem> listOfNext = list.Where(str => list.IndexOf(str) < currentIndex);
                // Returning null instead of an empty list means callers must check for null. Any
                // exception during the filtering also gives null.
                if (listOfNext == null || listOfNext.Count() == 0)
                    return null;
                return listOfNext.ToList();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Removes a sub-row from its parent. The parent row is dropped from the held model once
        /// its last sub-row is gone.
        /// </summary>
        public void DeleteSubItem(CertificateItem subItem)
        {
            if (subItem == null)
                return;
            CertificateItem parentItem = subItem.Parent;
            if (parentItem == null)
                return;
            // Nothing changes unless the parent is a row of the held model, so a parent from
            // another certificate is left as it is.
            int indexOfParent = model.Items.IndexOf(parentItem);
            if (indexOfParent < 0)
                return;
            parentItem.SubItems.Remove(subItem);
            // A row never stays in the model with zero sub-rows through this path.
            if (parentItem.SubItems.Count == 0)
                model.Items.Remove(parentItem);
        }

        /// <summary>
        /// Removes the whole parent row, with all its sub-rows, when the parent is a row of the
        /// held model. Otherwise it only removes the sub-row from its parent's list.
        /// </summary>
        public void DeleteItem(CertificateItem subItem)
        {
            if (subItem == null)
                return;
            CertificateItem parentItem = subItem.Parent;
            if (parentItem == null)
                return;
            int indexOfParent = model.Items.IndexOf(parentItem);
            if (indexOfParent < 0)
            {
                parentItem.SubItems.Remove(subItem);
            }
            else
            {
                model.Items.Remove(parentItem);
            }
        }

        /// <summary>
        /// Joins subItem2's PackageCount, Title and Origin onto subItem1 and removes subItem2 from
        /// subItem1's parent. Returns null when either argument is null.
        /// </summary>
        public CertificateItem MergeSubItems(CertificateItem subItem1, CertificateItem subItem2)
        {
            if (subItem1 == null || subItem2 == null)
                return null;
            // The newline is added even for empty parts, so Title "A" merged with "" becomes
            // "A\n". This differs from collapsing, which skips empty parts.
            subItem1.PackageCount = subItem1.PackageCount + "\n" + subItem2.PackageCount;
            subItem1.Title = subItem1.Title + "\n" + subItem2.Title;
            subItem1.Origin = subItem1.Origin + "\n" + subItem2.Origin;
            // subItem2 is removed from subItem1.Parent's list only, so it is detached only when
            // both sub-rows share that parent.
            subItem1.Parent.SubItems.Remove(subItem2);
            return subItem1;
        }

        /// <summary>
        /// Checks whether the manager can still produce a reference number within
        /// refNrStart..refNrEnd, both ends included.
        /// </summary>
        public Boolean IsFreeReferenceNrInRange(Arm arm, int refNrStart, int refNrEnd)
        {
            // The range must hold at least two numbers: 100..100 and 200..100 both throw before
            // the manager is asked.
            if (refNrStart >= refNrEnd)
                throw new ReferenceNrGenerateException("error_wrong_referencenr_range");

            ICertificateManager manager = (ICertificateManager)getModelManager();

            int nrFree = manager.GenerateNextReferenceNr(arm, refNrStart, refNrEnd);
            // A number returned outside the range, such as 201 for 100..200, means the range has
            // no free number left.
            return (nrFree >= refNrStart && nrFree <= refNrEnd);
        }

        /// <summary>
        /// Replaces the action's list with the certificates the manager finds related to this one.
        /// Callers read the result from that list, since nothing is returned.
        /// </summary>
        public void GetRelatedCertificates(Certificate certificate)
        {
            list = ((ICertificateManager)getModelManager()).GetRelatedCertificates(certificate);
        }

        /// <summary>
        /// Gets a duplicate of the stored certificate from the manager and renumbers it for the
        /// current Arm. Dates, expert and the other fields stay as the manager produced them.
        /// </summary>
        public Certificate CreateDuplicateCertificate(int id, string countryIssued)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            ICertificateManager manager = (ICertificateManager)getModelManager();
            Certificate newCertificate = ((ICertificateManager)getModelManager()).GetDuplicateCertificate(id);
            newCertificate.Arm = arm;
            // The duplicate never keeps the source's reference number. A new blank number is
            // generated only when ReferBlankNr is on; otherwise BlankNo is 0.
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            return newCertificate;
        }

        /// <summary>
        /// Rejects issuing a PROJECT in Format3 or Format6 with a message saying the format is
        /// outdated. It then runs the producer or the general issue checks, depending on the
        /// format.
        /// </summary>
        public void ValidateBeforeIssue(Certificate certificate)
        {
        
            // Only PROJECT certificates are blocked for these formats; other statuses go on to the
            // normal checks.
            if (certificate.CertificateStatus == CertificateStatus.PROJECT)
            {
                if (certificate.CertificateFormatType == CertificateFormat.Format3 || certificate.CertificateFormatType == CertificateFormat.Format6)
                {
                    throw new AppValidateException("Сертификат не может быть выдан, формат устарел. Создайте на основе текущего проекта по шаблону новый проект, заполните его и выдайте.");
                }
            }
            // The producer/general split here matches the one used when building from a template
            // and when toggling the contract mark.
            if (ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType))
            {
                ((ICertificateManager)getModelManager()).ValidateBeforeIssueFormatForProducer(certificate);
            }
            else
            {
				 ((ICertificateManager)getModelManager()).ValidateBeforeIssue(certificate);
			}
        }

        /// <summary>
        /// Formats 3, 4, 9, 13 and 14 each have their own preissue check. Any other format passes
        /// this method without any check.
        /// </summary>
        public void ValidateBeforePreissue(Certificate certificate)
        {
            if (certificate.CertificateFormatType.Equals(CertificateFormat.Format3))
                ((ICertificateManager)getModelManager()).ValidateBeforePreissueFormat3(certificate);
            else if (certificate.CertificateFormatType.Equals(CertificateFormat.Format4))
                ((ICertificateManager)getModelManager()).ValidateBeforePreissueFormat4(certificate);
            else if (certificate.CertificateFormatType.Equals(CertificateFormat.Format9))
                ((ICertificateManager)getModelManager()).ValidateBeforePreissueFormat9(certificate);
            else if (certificate.CertificateFormatType.Equals(CertificateFormat.Format13))
                ((ICertificateManager)getModelManager()).ValidateBeforePreissueFormat13(certificate);
            else if (certificate.CertificateFormatType.Equals(CertificateFormat.Format14))
                ((ICertificateManager)getModelManager()).ValidateBeforePreissueFormat14(certificate);

        }

        /// <summary>
        /// Stores a preissued certificate with a fresh Modified time and no validation, row
        /// renumbering or search refresh. It always goes through updateModel, never createModel.
        /// </summary>
        public void SavePreissuedFromEditor(Certificate certificate)
        {
            certificate.Modified = DateTime.Now;
            setModel(certificate);
            updateModel();
        }

        /// <summary>
        /// Parses the Excel file into the given certificate. The parse result is kept in
        /// ExcelImportResult, and the same instance is returned.
        /// </summary>
        public Certificate ImportCertificateFromExcel(string filePath, Certificate certificate)
        {
            FileInfo fi = new FileInfo(filePath);
            // AbstractReader.Create picks the reader for the file from its FileInfo, before the
            // parser is built over it.
            AbstractReader reader = AbstractReader.Create(fi);
            ExcelProjectParser parser = new ExcelProjectParser(reader);
            certificate.ExcelImportResult = parser.PreformParse(certificate);
            return certificate;
        }

        /// <summary>
        /// Toggles the contract-signed mark for formats that are not producer formats. Producer
        /// formats are left untouched.
        /// </summary>
        public void SetContractSigned(Certificate certificate)
        {
            if (!ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType))
            {
                // A signed certificate is cleared back to null; an unsigned one is stamped with
                // the current time.
                certificate.ContractSigned = (certificate.IsContractSigned) ? (DateTime?)null : DateTime.Now;
                // Saved through updateModelWithoutValidate, so this toggle skips the checks that
                // SaveCertificateFromEditor runs.
                CertificateManager.Instance.updateModelWithoutValidate(certificate);
            }
        }

        /// <summary>
        /// Format4 builder. It matches the Format3 builder except for the format passed to the
        /// constructor, and ValidTill is also set to the end of today.
        /// </summary>
        public Certificate GetNewModelFormat4(string countryIssued)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            Certificate newCertificate = new Certificate(CertificateFormat.Format4);

            ICertificateManager manager =
                (ICertificateManager)getModelManager();
            newCertificate.Arm = arm;
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            newCertificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.Declaration = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            newCertificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? login.Login : arm.ArmSettings.GetString("Expert");
            ICodAManager codAManager = new CodAManager();
            Acod newCertificateCod = codAManager.GetAcodByCode(countryIssued);
            newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";
            newCertificate.ValidTill = DateUtil.EndOfDay(DateTime.Now);
            newCertificate.SupportInfo = "Для целей осуществления закупок для государственных и муниципальных нужд";
            newCertificate.ForCountry = "Российская Федерация";
            if (arm.ArmSettings.GetInt("Grafa12FontSize") != 0)
            {
                newCertificate.FSize12 = arm.ArmSettings.GetInt("Grafa12FontSize").ToString();
            }
            
            return newCertificate;
        }
        /// <summary>
        /// Format9 builder, with the same defaults as the Format4 builder.
        /// </summary>
        public Certificate GetNewModelFormat9(string countryIssued)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            Certificate newCertificate = new Certificate(CertificateFormat.Format9);

            ICertificateManager manager =
                (ICertificateManager)getModelManager();
            newCertificate.Arm = arm;
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            newCertificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.Declaration = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            newCertificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? login.Login : arm.ArmSettings.GetString("Expert");
            ICodAManager codAManager = new CodAManager();
            Acod newCertificateCod = codAManager.GetAcodByCode(countryIssued);
            newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";
            newCertificate.ValidTill = DateUtil.EndOfDay(DateTime.Now);
            newCertificate.SupportInfo = "Для целей осуществления закупок для государственных и муниципальных нужд";
            newCertificate.ForCountry = "Российская Федерация";
            if (arm.ArmSettings.GetInt("Grafa12FontSize") != 0)
            {
                newCertificate.FSize12 = arm.ArmSettings.GetInt("Grafa12FontSize").ToString();
            }
            
            return newCertificate;
        }
        /// <summary>
        /// Format13 builder, with the same defaults as the Format4 builder.
        /// </summary>
        public Certificate GetNewModelFormat13(string countryIssued)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");

            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            Certificate newCertificate = new Certificate(CertificateFormat.Format13);

            ICertificateManager manager =
                (ICertificateManager)getModelManager();
            newCertificate.Arm = arm;
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            newCertificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.Declaration = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            newCertificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? login.Login : arm.ArmSettings.GetString("Expert");
            ICodAManager codAManager = new CodAManager();
            Acod newCertificateCod = codAManager.GetAcodByCode(countryIssued);
            newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";
            newCertificate.ValidTill = DateUtil.EndOfDay(DateTime.Now);
            newCertificate.SupportInfo = "Для целей осуществления закупок для государственных и муниципальных нужд";
            newCertificate.ForCountry = "Российская Федерация";
            if (arm.ArmSettings.GetInt("Grafa12FontSize") != 0)
            {
                newCertificate.FSize12 = arm.ArmSettings.GetInt("Grafa12FontSize").ToString();
            }
            
            return newCertificate;
        }

        /// <summary>
        /// Returns the certificates for Excel export under the current filters and sort, limited to
        /// the current Arm. Throws when no Arm is current.
        /// </summary>
        public IList<Certificate> GetListForExcel()
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            // This writes into the shared expressions, so the Arm filter also stays set for later
            // list loads.
            expressions["Arm"].ExpValue = arm;
            return CertificateManager.Instance.GetListForExcel(expressions, sortFields);
        }

        /// <summary>
        /// Returns the live filter dictionary, not a copy, so a caller's changes affect every later
        /// updateList and GetListForExcel call.
        /// </summary>
        public IDictionary<String, Expression> GetExpressions()
        {
            return expressions;
        }

        /// <summary>
        /// Format14 builder, with the same defaults as the Format4 builder.
        /// </summary>
        public Certificate GetNewModelFormat14(string countryIssued)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
                throw new AppException("error_current_armundefined");
            UserProfile login = GlobalContextService.GetCurrentUser();
            if (login == null)
                throw new AppException("error_current_userundefined");

            Certificate newCertificate = new Certificate(CertificateFormat.Format14);

            ICertificateManager manager =
                (ICertificateManager)getModelManager();
            newCertificate.Arm = arm;
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm, countryIssued, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
            newCertificate.BlankNo = (arm.ArmSettings.GetBool("ReferBlankNr")) ? manager.GenerateBlankNr(arm) : 0;
            newCertificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.Declaration = DateUtil.BeginOfDay(DateTime.Now);
            newCertificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            newCertificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? login.Login : arm.ArmSettings.GetString("Expert");
            ICodAManager codAManager = new CodAManager();
            Acod newCertificateCod = codAManager.GetAcodByCode(countryIssued);
            newCertificate.MadeIn = (newCertificateCod != null) ? newCertificateCod.Titlep : "";
            newCertificate.ValidTill = DateUtil.EndOfDay(DateTime.Now);
            newCertificate.SupportInfo = "Для целей осуществления закупок для государственных и муниципальных нужд";
            newCertificate.ForCountry = "Российская Федерация";
            if (arm.ArmSettings.GetInt("Grafa12FontSize") != 0)
            {
                newCertificate.FSize12 = arm.ArmSettings.GetInt("Grafa12FontSize").ToString();
            }
            
            return newCertificate;
        }

        /// <summary>
        /// Reloads the list with the certificates whose Sync filter is 0 and whose NonStatus filter
        /// is PROJECT, on top of the default filters. The result lands in the inherited list and
        /// scroller.
        /// </summary>
        public void UnsyncCertificates()
        {
            // Restoring the defaults first means the unsynced query runs on the default date and
            // reference filters rather than on the user's last filters.
            setDefaultExpressions();
            // 0u is an unsigned zero, so the Sync filter holds a uint value rather than an int.
            getExpression("Sync").ExpValue = 0u;
            getExpression("NonStatus").ExpValue = (int)CertificateStatus.PROJECT;
            // updateList also applies the current Arm, so only that Arm's unsynced certificates
            // are loaded.
            updateList();
        }
    }
}
