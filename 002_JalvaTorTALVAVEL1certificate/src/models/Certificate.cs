/*
 * Models a certificate of origin as an NHibernate-mapped entity that XmlSerializer also reads and
 * writes as a row element, with its goods positions held in Items. Scalar fields map one-to-one to
 * columns, but the dates, Arm and Sync are left out of the XML, so XmlBuilder writes the dates
 * itself. ItemArray is the XML view of Items, and setting it renumbers the positions and points
 * each one back at this certificate. ReferenceNo is cut by position into year, chamber and number
 * parts. The string indexer returns a validation message for each field, and Clone gives an
 * unsaved copy with copied positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.npoi;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.TALVAVEL1_certificate.models
{
    /// <summary>
    /// Сертификат происхождения и его товарные позиции. В XML - элемент row.
    /// Ключи поиска без поля модели хранят только значения формы поиска.
    /// </summary>
    [Class(Table = "CERTIFICATE", NameType = typeof(Certificate), Lazy = false)]
    [XmlRoot("row")]
    [CriterionElement(name = "RefYear")]
    [CriterionElement(name = "RefNoBelmevelNr")]
    [CriterionElement(name = "RefNoNr")]
    [CriterionElement(name = "SenderList")]
    [CriterionElement(name = "SenderListOr")]
    [CriterionElement(name = "ContractExist")]
    [CriterionElement(name = "CertificateItem.Title")]
    [CriterionElement(name = "CertificateItem.Title.Or")]
    [CriterionElement(name = "CertificateItem.Criteria", field = "Items.Origin", value = Condition.Contains)]
    public class Certificate : AbstractModel
    {
        /// <summary>
        /// A new certificate starts as a project with an empty position list and FSize12 set to
        /// "10"; the other size fields stay null.
        /// </summary>
        public Certificate()
        {
            Items = new List<CertificateItem>();
            Status = (int)CertificateStatus.PROJECT;
            FSize12 = "10";
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the defaults are already in place when
        /// the format byte is stored.
        /// </summary>
        public Certificate(util.CertificateFormat format) : this()
        {
            CertificateFormat = (byte)format;
        }

        /// <summary>
        /// The increment generator assigns the key on insert; Clone resets it to 0 for copies.
        /// </summary>
        [XmlAttribute("id")]
        [Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        /// <summary>
        /// Loaded by a separate select and left out of the XML; XmlBuilder writes the arm data once
        /// per package instead.
        /// </summary>
        [XmlIgnore]
        [ManyToOne(0, Column = "ARM", ClassType = typeof(Arm), Fetch = FetchMode.Select)]
        [CriterionElement(value = Condition.EQ)]
        public virtual Arm Arm { get; set; }

        /// <summary>Год (1 цифра) + номер палаты (3) + номер (6).</summary>
        [XmlAttribute("referenceNo")]
        [Property(0, Column = "REFERENCENO", Length = 14)]
        [CriterionElement(value = Condition.LIKE)]
        public virtual string ReferenceNo { get; set; }

        /// <summary>
        /// GetBlankNo prints this as seven digits.
        /// </summary>
        [XmlAttribute("blankNo")]
        [Property(0, Column = "BLANKNO")]
        [CriterionElement(value = Condition.EQ)]
        public virtual int BlankNo { get; set; }

        /// <summary>
        /// Holds a CertificateStatus value as an int; search can match it exactly or, under the
        /// NonStatus key, exclude it.
        /// </summary>
        [XmlAttribute("status")]
        [Property(0, Column = "STATUS")]
        [CriterionElement(value = Condition.EQ)]
        [CriterionElement(name = "NonStatus", value = Condition.NOTEQUAL)]
        public virtual int Status { get; set; }

        /// <summary>0 - не отправлен на сервер, 1 - отправлен.</summary>
        [XmlIgnore]
        [Property(0, Column = "SYNC")]
        [CriterionElement(value = Condition.EQ)]
        public virtual uint Sync { get; set; }

        [XmlAttribute("certificateFormat")]
        [Property(0, Column = "CERTIFICATEFORMAT")]
        public virtual byte CertificateFormat { get; set; }

        /// <summary>
        /// The two criteria on one column give the lower and upper bounds of a date-range search;
        /// Issued works the same way.
        /// </summary>
        [XmlIgnore]
        [Property(0, Column = "CREATED")]
        [CriterionElement(value = Condition.DATE_FROM)]
        [CriterionElement(value = Condition.DATE_TO)]
        public virtual DateTime Created { get; set; }

        [XmlIgnore]
        [Property(0, Column = "MODIFIED")]
        public virtual DateTime? Modified { get; set; }

        /// <summary>Позднейшая из дат создания и изменения (вычисляется базой).</summary>
        [XmlIgnore]
        [Property(0, Column = "CREATEDMODIFIED", Insert = false, Update = false)]
        public virtual DateTime CreatedModified { get; set; }

        [XmlIgnore]
        [Property(0, Column = "ISSUED")]
        [CriterionElement(value = Condition.DATE_FROM)]
        [CriterionElement(value = Condition.DATE_TO)]
        public virtual DateTime Issued { get; set; }

        [XmlIgnore]
        [Property(0, Column = "DECLARATION")]
        public virtual DateTime Declaration { get; set; }

        [XmlIgnore]
        [Property(0, Column = "VALIDTILL")]
        public virtual DateTime? ValidTill { get; set; }

        /// <summary>
        /// A null value means no contract has been signed, which is exactly what IsContractSigned
        /// tests.
        /// </summary>
        [XmlIgnore]
        [Property(0, Column = "CONTRACTSIGNED")]
        public virtual DateTime? ContractSigned { get; set; }

        /// <summary>
        /// Search matches this field by substring; the indexer also checks the 720-character limit.
        /// </summary>
        [XmlAttribute("sender")]
        [Property(0, Column = "SENDER", Length = 720)]
        [CriterionElement(value = Condition.Contains)]
        public virtual string Sender { get; set; }

        [XmlAttribute("recipient")]
        [Property(0, Column = "RECIPIENT", Length = 720)]
        [CriterionElement(value = Condition.Contains)]
        public virtual string Recipient { get; set; }

        [XmlAttribute("supportInfo")]
        [Property(0, Column = "SUPPORTINFO", Length = 2000)]
        [CriterionElement(value = Condition.Contains)]
        public virtual string SupportInfo { get; set; }

        [XmlAttribute("madeIn")]
        [Property(0, Column = "MADEIN", Length = 255)]
        public virtual string MadeIn { get; set; }

        [XmlAttribute("forCountry")]
        [Property(0, Column = "FORCOUNTRY", Length = 255)]
        public virtual string ForCountry { get; set; }

        [XmlAttribute("declaratorFio")]
        [Property(0, Column = "DECLARATORFIO", Length = 255)]
        public virtual string DeclaratorFio { get; set; }

        [XmlAttribute("belmevelInfo")]
        [Property(0, Column = "BELMEVELINFO", Length = 1000)]
        public virtual string BelmevelInfo { get; set; }

        [XmlAttribute("expert")]
        [Property(0, Column = "EXPERT", Length = 255)]
        [CriterionElement(value = Condition.Contains)]
        public virtual string Expert { get; set; }

        /// <summary>Логин выдавшего эксперта.</summary>
        [XmlAttribute("issuedExpert")]
        [Property(0, Column = "ISSUEDEXPERT", Length = 50)]
        [CriterionElement(value = Condition.EQ)]
        public virtual string IssuedExpert { get; set; }

        [XmlAttribute("modifierExpert")]
        [Property(0, Column = "MODIFIEREXPERT", Length = 50)]
        public virtual string ModifierExpert { get; set; }

        [XmlAttribute("comment")]
        [Property(0, Column = "COMMENTS", Length = 2000)]
        public virtual string Comment { get; set; }

        [XmlAttribute("modificationComment")]
        [Property(0, Column = "MODIFICATIONCOMMENT", Length = 2000)]
        public virtual string ModificationComment { get; set; }

        /// <summary>Регистрационный номер оригинала, если это дубликат.</summary>
        [XmlAttribute("duplicateFor")]
        [Property(0, Column = "DUPLICATEFOR", Length = 14)]
        public virtual string DuplicateFor { get; set; }

        /// <summary>Регистрационный номер дубликата этого сертификата.</summary>
        [XmlAttribute("hasDuplicate")]
        [Property(0, Column = "HASDUPLICATE", Length = 14)]
        public virtual string HasDuplicate { get; set; }

        /// <summary>
        /// The twelve FSize strings are stored and serialized as plain text of up to 10 characters;
        /// only FSize12 gets a default, in the constructor.
        /// </summary>
        [XmlAttribute("fSize1"), Property(0, Column = "FSIZE1", Length = 10)] public virtual string FSize1 { get; set; }
        [XmlAttribute("fSize2"), Property(0, Column = "FSIZE2", Length = 10)] public virtual string FSize2 { get; set; }
        [XmlAttribute("fSize3"), Property(0, Column = "FSIZE3", Length = 10)] public virtual string FSize3 { get; set; }
        [XmlAttribute("fSize4"), Property(0, Column = "FSIZE4", Length = 10)] public virtual string FSize4 { get; set; }
        [XmlAttribute("fSize5"), Property(0, Column = "FSIZE5", Length = 10)] public virtual string FSize5 { get; set; }
        [XmlAttribute("fSize6"), Property(0, Column = "FSIZE6", Length = 10)] public virtual string FSize6 { get; set; }
        [XmlAttribute("fSize7"), Property(0, Column = "FSIZE7", Length = 10)] public virtual string FSize7 { get; set; }
        [XmlAttribute("fSize8"), Property(0, Column = "FSIZE8", Length = 10)] public virtual string FSize8 { get; set; }
        [XmlAttribute("fSize9"), Property(0, Column = "FSIZE9", Length = 10)] public virtual string FSize9 { get; set; }
        [XmlAttribute("fSize10"), Property(0, Column = "FSIZE10", Length = 10)] public virtual string FSize10 { get; set; }
        [XmlAttribute("fSize11"), Property(0, Column = "FSIZE11", Length = 10)] public virtual string FSize11 { get; set; }
        [XmlAttribute("fSize12"), Property(0, Column = "FSIZE12", Length = 10)] public virtual string FSize12 { get; set; }

        /// <summary>
        /// With Inverse, each item's own Certificate reference drives the foreign key, so every
        /// added item must point back here. All-delete-orphan deletes items removed from this list
        /// when the session flushes, and the list loads eagerly in IDX order.
        /// </summary>
        [XmlIgnore]
        [Bag(0, Inverse = true, Cascade = "all-delete-orphan", Lazy = false, OrderBy = "IDX")]
        [Key(1, Column = "CERTIFICATE")]
        [OneToMany(2, ClassType = typeof(CertificateItem))]
        public virtual IList<CertificateItem> Items { get; set; }

        /// <summary>Товарные позиции в XML (элементы CERTIFICATE_ITEM); не хранится, это Items.</summary>
        [XmlElement("CERTIFICATE_ITEM")]
        public virtual CertificateItem[] ItemArray
        {
            // Returns a new array, so changes made to that array do not reach Items.
            get { return Items.ToArray(); }
            set
            {
                // When the XML has no position elements, value is null and Items becomes an empty
                // list rather than null.
                Items = (value ?? new CertificateItem[0]).ToList();
                // Numbering by array position makes Idx follow the XML order, which is also the
                // IDX order the mapping loads by; for example, three elements get Idx 0, 1 and 2.
                for (int idx = 0; idx < Items.Count; idx++)
                {
                    Items[idx].Certificate = this;
                    Items[idx].Idx = idx;
                }
            }
        }

        [XmlIgnore]
        public virtual CertificateType CertificateType { get; set; }

        /// <summary>Результат импорта из Excel (не хранится).</summary>
        [XmlIgnore]
        public virtual ExcelImportResult ExcelImportResult { get; set; }

        public virtual util.CertificateFormat CertificateFormatType
        {
            get { return ExtentionCertificateFormat.GetFormatByValue(CertificateFormat); }
        }

        public virtual CertificateStatus CertificateStatus
        {
            get { return ExtentionCertificateStatus.GetStatusByValue(Status); }
        }

        public virtual string CertificateStatusStr
        {
            // Looks up the description key of Status through the global resource manager to get
            // the display text.
            get { return GlobalContextService.GetGlobalResourseManager().GetString(ExtentionCertificateStatus.GetDescription(Status)); }
        }

        public virtual string CertificateFormatDesc
        {
            get { return ExtentionCertificateFormat.GetDescription(CertificateFormat); }
        }

        public virtual bool IsContractSigned
        {
            get { return ContractSigned != null; }
        }

        public virtual string CreatedCert { get { return FormatDate(Created); } }
        public virtual string ModifiedCert { get { return FormatDate(Modified); } }
        public virtual string IssuedCert { get { return FormatDate(Issued); } }
        public virtual string DeclarationCert { get { return FormatDate(Declaration); } }
        public virtual string ValidTillCert { get { return FormatDate(ValidTill); } }

        /// <summary>
        /// Null and DateTime.MinValue, the value of a never-set non-nullable date, both print as an
        /// empty string; any other date prints as day.month.four-digit year.
        /// </summary>
        private static string FormatDate(DateTime? date)
        {
            return date == null || date.Value == DateTime.MinValue ? "" : date.Value.ToString("dd.MM.yyyy");
        }

        /// <summary>Номер бланка из 7 цифр.</summary>
        public virtual string GetBlankNo()
        {
            // For example, 42 gives "0000042"; a number with more than seven digits prints in
            // full.
            return BlankNo.ToString("0000000");
        }

        /// <summary>
        /// With ReferenceNo "5123000042", the three getters give "5", "123" and "000042".
        /// </summary>
        public virtual string GetRefNoYNr()
        {
            return RefNoPart(0, 1);
        }

        public virtual string GetRefNoBelmevelNr()
        {
            return RefNoPart(1, 3);
        }

        public virtual string GetRefNoNr()
        {
            return RefNoPart(4, 10);
        }

        /// <summary>
        /// Replaces the first character with the given text, so "6" applied to "5123000042" gives
        /// "6123000042". If ReferenceNo is empty, the result is the year alone, and a longer year
        /// string pushes the rest to the right.
        /// </summary>
        public virtual void SetRefNoYNr(string year)
        {
            ReferenceNo = year + RefNoPart(1, 13);
        }

        /// <summary>
        /// Clips the part to the string's length, so a short or null ReferenceNo gives a shorter or
        /// empty part instead of throwing; for example, "51230" with start 4 and length 10 gives
        /// "0".
        /// </summary>
        private string RefNoPart(int start, int length)
        {
            string refNo = ReferenceNo ?? "";
            return start >= refNo.Length ? "" : refNo.Substring(start, Math.Min(length, refNo.Length - start));
        }

        /// <summary>Новая пустая позиция в конце списка.</summary>
        public virtual CertificateItem AddCertificateItem()
        {
            // The back-reference is set because the inverse mapping needs it; Idx is not assigned
            // here, unlike in the ItemArray setter.
            CertificateItem item = new CertificateItem { Certificate = this };
            Items.Add(item);
            return item;
        }

        /// <summary>Новая пустая позиция перед данной.</summary>
        public virtual CertificateItem InsertCertificateItem(CertificateItem before)
        {
            CertificateItem item = new CertificateItem { Certificate = this };
            // IndexOf returns -1 for an item that is not in the list, and Math.Max turns that into
            // 0, so the new item then goes to the front.
            Items.Insert(Math.Max(0, Items.IndexOf(before)), item);
            return item;
        }

        public virtual bool RemoveCertificateItem(CertificateItem item)
        {
            // Returns false when the item is not in the list; a removed item is deleted by the
            // orphan cascade once the session flushes.
            return Items.Remove(item);
        }

        /// <summary>Копия сертификата с копиями позиций, ещё не сохранённая.</summary>
        public new virtual Certificate Clone()
        {
            Certificate cloned = (Certificate)base.Clone();
            // Setting Id and Sync to 0 marks the copy as new and as not yet sent to the server.
            cloned.Id = 0;
            cloned.Sync = 0;
            // Each position is cloned and pointed at the copy, so the clone has its own list and
            // no position refers back to the original.
            cloned.Items = Items.Select(item => { CertificateItem copy = item.Clone(); copy.Certificate = cloned; return copy; }).ToList();
            return cloned;
        }

        /// <summary>Текст ошибки поля; пустая строка, если поле заполнено верно.</summary>
        [XmlIgnore]
        public virtual string this[string columnName]
        {
            get
            {
                // Any column name not listed returns an empty string, which means valid.
                switch (columnName)
                {
                    case "ReferenceNo":
                        // Requires exactly ten digits and nothing else: "0123456789" passes, while
                        // null, nine digits or any space fails.
                        return Regex.IsMatch(ReferenceNo ?? "", @"^\d{10}$") ? "" : "Регистрационный номер должен состоять из 10 цифр.";
                    case "Sender":
                        return Required(Sender, 720, "Графа 1 (экспортер)");
                    case "Recipient":
                        return Required(Recipient, 720, "Графа 2 (импортер)");
                    case "SupportInfo":
                        // Графа 5 may be empty; only its length is checked.
                        return (SupportInfo ?? "").Length > 2000 ? "Поле «Графа 5» не должно превышать 2000 знаков." : "";
                    case "MadeIn":
                        return Required(MadeIn, 255, "Графа 13 (страна происхождения)");
                    case "DeclaratorFio":
                        return Required(DeclaratorFio, 255, "ФИО декларанта");
                    case "Expert":
                        return Required(Expert, 255, "ФИО эксперта");
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only text gets the required-field message before the length is
        /// tested; for example, a 721-character Sender with maxLength 720 gets the length message.
        /// </summary>
        private static string Required(string value, int maxLength, string field)
        {
            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
            {
                return "Поле «" + field + "» должно быть заполнено.";
            }
            return value.Length > maxLength ? "Поле «" + field + "» не должно превышать " + maxLength + " знаков." : "";
        }

        public override string getDescription()
        {
            // Prints ReferenceNo followed by Id in brackets, such as "5123000042(17)"; a null
            // ReferenceNo leaves just "(17)".
            return ReferenceNo + "(" + Id + ")";
        }
    }
}
