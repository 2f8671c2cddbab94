/*
 * A certificate line item that is stored in the CERTIFICATE_ITEM table through NHibernate
 * attributes and written to XML as attributes of a CERTIFICATE_ITEM element. Items can form a tree
 * through Parent and SubItems, and the two-argument constructor copies one item's text fields
 * under a new parent. The string indexer checks one named field and stores its message in
 * _lastError, which Error then returns. IsEmptyString, the paired-field checks and
 * ValidateOnlyErrors build on that indexer, and ValidateError combines them into one result for
 * the whole row.
 */
namespace JalvaTor.TALVAVEL1_certificate.models
{
    using NHibernate.Mapping.Attributes;
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    using JalvaTor.Framework.model;
    using JalvaTor.Framework.util;
    using JalvaTor.Framework.util.attribute;
    using JalvaTor.Framework.util.enumeration;
    using JalvaTor.TALVAVEL1_certificate.action;
    using JalvaTor.TALVAVEL1_certificate.util;
    using JalvaTor.TALVAVEL1_certificate.util.helper;

    [Class(NameType=typeof(CertificateItem), Table="CERTIFICATE_ITEM", Lazy=false)]
    [XmlRoot("CERTIFICATE_ITEM")]
    public class CertificateItem : AbstractModel
    {
        /// <summary>
        /// Owning certificate; the Inn check reads its MadeIn value, so an item with no certificate
        /// set skips that check.
        /// </summary>
        private Certificate certificate;
        private int id;
        private string inn;
        private int idx;
        private string itemOrder;
        private string okcode;
        private string okeicode;
        private string okeititle;
        private string oktitle;
        private string origin;
        private string packageCount;
        private string quantity;
        private string title;
        private CertificateItem parent;
        private IList<CertificateItem> subItems;
        /// <summary>
        /// Public field with XmlIgnore and no mapping attribute, so it is left out of the XML
        /// output.
        /// </summary>
        [XmlIgnore]
        public int rowNumber;
        /// <summary>
        /// Message from the most recent indexer call, returned by Error; each indexer call
        /// overwrites it, starting from an empty string.
        /// </summary>
        private string _lastError = "";

        //Предметы
        public CertificateItem()
        {
        }        

        //Предметы
        public CertificateItem(CertificateItem subItem, CertificateItem item)
        {
            // Copies every text field of subItem and attaches the copy to item as its parent. Id,
            // Idx, Certificate, SubItems and rowNumber are not copied, and the new object is not
            // added to item.SubItems.
            Parent = item;
            ItemOrder = subItem.ItemOrder;
            PackageCount = subItem.PackageCount;
            Title = subItem.Title;            
            Origin = subItem.Origin;
            Quantity = subItem.Quantity;
            Okcode = subItem.Okcode;
            Oktitle = subItem.Oktitle;
            Okeicode = subItem.Okeicode;
            Okeititle = subItem.Okeititle;
            Inn = subItem.Inn;

        }        
        

        #region Свойства

        [XmlIgnore]
        [Id(0, Name="Id", Column="ID", TypeType=typeof(int)), Generator(1, Class="increment")]
        public virtual int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        [XmlIgnore, Property(0, Column="IDX")]
        public virtual int Idx
        {
            get
            {
                return this.idx;
            }
            set
            {
                this.idx = value;
            }
        }

        /// <summary>
        /// Column length 0x304 is 772 characters, the same limit the indexer enforces for this
        /// field.
        /// </summary>
        [XmlAttribute("itemOrder"), Property(0, Column="ITEMORDER", Length=0x304)]
        public virtual string ItemOrder
        {
            get
            {
                return this.itemOrder;
            }
            set
            {
                this.itemOrder = value;
            }
        }

        /// <summary>
        /// Column length 0xa28 is 2600 characters, the same limit the indexer enforces for this
        /// field.
        /// </summary>
        [XmlAttribute("packageCount"), Property(0, Column="PACKAGECOUNT", Length=0xa28)]
        public virtual string PackageCount
        {
            get
            {
                return this.packageCount;
            }
            set
            {
                this.packageCount = value;
            }
        }

        [XmlAttribute("title"), Property(0, Column="TITLE"), CriterionElement(value=Condition.LIKE)]
        public virtual string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// Column length 0x8fc is 2300 characters, the same limit the indexer enforces for this
        /// field.
        /// </summary>
        [XmlAttribute("origin"), Property(0, Column="ORIGIN", Length=0x8fc), CriterionElement(value=Condition.EQUALS)]
        public virtual string Origin
        {
            get
            {
                return this.origin;
            }
            set
            {
                this.origin = value;
            }
        }

        /// <summary>
        /// The 20-character column length matches the indexer's length limit for Quantity.
        /// </summary>
        [XmlAttribute("quantity"), Property(0, Column="QUANTITY", Length=20)]
        public virtual string Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                this.quantity = value;
            }
        }

        [XmlAttribute("okCode"), Property(0, Column="OKCODE", Length=12)]
        public virtual string Okcode
        {
            get
            {
                return this.okcode;
            }
            set
            {
                this.okcode = value;
            }
        }

        [Property(0, Column="OKTITLE", Length=500), XmlAttribute("okTitle")]
        public virtual string Oktitle
        {
            get
            {
                return this.oktitle;
            }
            set
            {
                this.oktitle = value;
            }
        }

        [XmlAttribute("okeiCode"), Property(0, Column="OKEICODE", Length=5)]
        public virtual string Okeicode
        {
            get
            {
                return this.okeicode;
            }
            set
            {
                this.okeicode = value;
            }
        }

        [XmlAttribute("okeiTitle"), Property(0, Column="OKEITITLE", Length=30)]
        public virtual string Okeititle
        {
            get
            {
                return this.okeititle;
            }
            set
            {
                this.okeititle = value;
            }
        }

        [Property(0, Column="INN", Length=12), XmlAttribute("inn")]
        public virtual string Inn
        {
            get
            {
                return this.inn;
            }
            set
            {
                this.inn = value;
            }
        }

        /// <summary>
        /// Loaded with a separate select (FetchMode.Select) and excluded from the XML output.
        /// </summary>
        [XmlIgnore, ManyToOne(0, Column="Certificate", ClassType=typeof(Certificate), Fetch=FetchMode.Select)]
        public Certificate Certificate
        {
            get
            {
                return this.certificate;
            }
            set
            {
                this.certificate = value;
            }
        }
        /// <summary>
        /// Parent and SubItems carry no mapping attribute here and are excluded from XML, so the
        /// tree exists only on the in-memory objects.
        /// </summary>
        [XmlIgnore]
        public IList<CertificateItem> SubItems
        {
            get
            {
                return this.subItems;
            }
            set
            {
                this.subItems = value;
            }
        }

        [XmlIgnore]
        public CertificateItem Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }
        #endregion

        public override string getDescription()
        {
            // Builds a label from the key alone, for example id 15 gives "(15)".
            return "(" + id + ")";
        }

        public CertificateItem Clone() 
        {
            // After the base copy, the key and certificate are cleared, so saving the clone adds a
            // new row instead of updating the source row.
            CertificateItem cloned = (CertificateItem)base.Clone();
            cloned.Id = 0;
            cloned.Certificate = null;
            return cloned;
        }

        [XmlIgnore]
        public string this[string columnName] {
            get 
            {
                // Cleared first, so a field that passes its check returns an empty string and also
                // clears the message Error reports.
                _lastError = "";
                switch (columnName)
                {

                    case "ItemOrder": 
                    {
                        if (!string.IsNullOrEmpty(itemOrder) && itemOrder.Length > 772)
                        {
                            _lastError = "Номер строки не должен привышать 772 знаков.";
                        }
                    }; break;

                    case "PackageCount": 
                    {
                        if (!string.IsNullOrEmpty(packageCount) && packageCount.Length > 2600)
                        {
                            _lastError = "Кол-во мест не должно привышать 2600 знаков.";
                        }
                    }; break;

                    case "Origin": 
                    {
                        if (!string.IsNullOrEmpty(origin) && origin.Length > 2300)
                        {
                            _lastError = "Критерий достаточной переработки не должен привышать 2300 знаков.";
                        }
                    }; break;

                    case "Quantity":
                        {
                            // A filled value fails when it is longer than 20 characters or is not
                            // digits with an optional single dot or comma fraction. For example,
                            // "12,5" and "3.0" pass, while "-3", "1.2.3" and ".5" fail.
                            if (!string.IsNullOrEmpty(quantity) && (quantity.Length > 20 || Regex.Matches(quantity, @"^\d+((\.|,)\d+)?$", RegexOptions.Singleline).Count != 1))
                            {
                                _lastError = "Количество должно быть положительным числом.";
                            }
                        }; break;

                    case "Inn":
                        {
                            // The taxpayer number is checked only when both it and the
                            // certificate's producing country are filled. The country title is
                            // turned into a code first, and an unknown title (empty code) skips
                            // the check rather than failing it. A row with no certificate has no
                            // country and is not checked either.
                            if (!string.IsNullOrEmpty(inn) && certificate != null && !string.IsNullOrEmpty(certificate.MadeIn))
                            {
                                // A new lookup action is created on every Inn check, and the
                                // country title is looked up through the "Titlep" column.
                                CodAListAction codAListAction = new CodAListAction();
                                string countryCode = codAListAction.GetCodeByTitle(certificate.MadeIn, "Titlep");
                                if (!string.IsNullOrEmpty(countryCode) && !InnValidator.Validate(Inn, countryCode))
                                    _lastError = "Код не прошел формульную проверку. Убедитесь что код соотвествует стране производителю в графе №13.";
                            }
                        }; break;

                    case "Okcode":
                        {
                            if (!string.IsNullOrEmpty(okcode) && okcode.Length > 12)
                            {
                                _lastError = "Текст в поле код не может привышать 12 символов.";
                            }
                        }; break;

                    case "Grafa10":
                        {
                            // This and the Grafa11 case only report the pairing rules through the
                            // indexer; ValidateOnlyErrors does not ask for them.
                            if (!IsValidGrafa10())
                                _lastError = "Поля количество и единицы измерения, либо должны быть заполнены, либо пусты.";
                        }; break;

                    case "Grafa11":
                        {
                            if (!IsValidGrafa11())
                                _lastError = "Поля ИНН и код ОК, либо должны быть заполнены, либо пусты.";
                        }; break;

                    default:
                        {
                            // An unknown column name gives an empty message, so it counts as
                            // valid.
                            _lastError = ""; break;
                        }
                }
                return _lastError;
            }            
        }

        [XmlIgnore]
        public string Error
        {
            get { return _lastError; }
        }

        public bool IsEmptyString()
        {
            // Okeicode and Oktitle are not in this list, so a row that fills only those fields
            // still counts as empty.
            if (string.IsNullOrEmpty(ItemOrder) && 
                string.IsNullOrEmpty(PackageCount) &&
                string.IsNullOrEmpty(Title) &&
                string.IsNullOrEmpty(Origin) &&
                string.IsNullOrEmpty(Quantity) &&
                string.IsNullOrEmpty(Okcode) &&
                string.IsNullOrEmpty(Okeititle) &&
                string.IsNullOrEmpty(Inn))
                return true;
            return false;
        }

        public bool IsValidString()
        {
            return IsValidGrafa10() && IsValidGrafa11();                
        }

        public bool IsValidGrafa10()
        {
            // Quantity and Okeititle must be both filled or both empty. For example, Quantity "5"
            // with no Okeititle returns false, and two empty fields return true.
            if (string.IsNullOrEmpty(Quantity) && !string.IsNullOrEmpty(Okeititle))
                return false;
            if (!string.IsNullOrEmpty(Quantity) && string.IsNullOrEmpty(Okeititle))
                return false;
            return true;
        }

        public bool IsValidGrafa11()
        {
            // Same pairing rule for Inn and Okcode: one filled without the other fails.
            if (!string.IsNullOrEmpty(Inn) && string.IsNullOrEmpty(Okcode))
                return false;
            if (string.IsNullOrEmpty(Inn) && !string.IsNullOrEmpty(Okcode))
                return false;
            return true;
        }

        public bool IsValidGrafa10ForPreissue()
        {
            // Stricter than IsValidGrafa10: both Quantity and Okeititle are required, so two empty
            // fields fail here.
            if (string.IsNullOrEmpty(Quantity) || string.IsNullOrEmpty(Okeititle))
                return false;            
            return true;
        }   

        public ValidationResult ValidateError()
        {
            // An empty row returns a ValidationResult with no flags set here, so blank rows are
            // neither errors nor warnings.
            if (IsEmptyString())
                return new ValidationResult();
            ValidationResult validationResult = new ValidationResult() 
            { 
                IsError = ValidateOnlyErrors() 
            };
            // A broken pairing rule is reported only as a warning. Length, number-format and Inn
            // checks come from ValidateOnlyErrors and set IsError.
            validationResult.IsWarning = !IsValidGrafa10() || !IsValidGrafa11(); 
            return validationResult;            
        }

        public bool ValidateOnlyErrors()
        {
            // Empty rows are skipped before any indexer call, so Error keeps whatever message was
            // stored before.
            if (IsEmptyString())
                return false;
            if (!string.IsNullOrEmpty(this["Title"]))
                return true;
            if(string.IsNullOrEmpty(this["Title"]))
            {
                // Fields are checked in order and the first one with a message returns true. Error
                // then holds that field's message. If every field passes, Error is left empty by
                // the final Inn call.
                if (!string.IsNullOrEmpty(this["ItemOrder"]))
                    return true;
                if (!string.IsNullOrEmpty(this["PackageCount"]))
                    return true;
                if (!string.IsNullOrEmpty(this["Origin"]))
                    return true;
                if (!string.IsNullOrEmpty(this["Quantity"]))
                    return true;
                if (!string.IsNullOrEmpty(this["Okcode"]))
                    return true;
                if (!string.IsNullOrEmpty(this["Inn"]))
                    return true;
            }
            // Reached only when no checked field produced a message.
            return false;
        }        
    }
}
