/*
 * Maps rows of the WMI manufacturer-code table to Wmicod objects through NHibernate attributes,
 * with WmiManager named as the manager class. Title and Address carry a CriterionElement with
 * Condition.EQ and Code one with Condition.TEXT_EQ, while Inn is the one non-key property with no
 * CriterionElement and instead has an XML attribute name. getDescription joins the code and key
 * for display.
 */
using System;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.manager;


namespace JalvaTor.TALVAVEL1_certificate.models
{
    /// <summary>
    /// Класс сопоставления объекта с таблицей WMI (WROLD MANUFACTURER INDENTITY),
    /// т.е. кодами всемирной идентификации изготовителей.
    /// </summary>
    [ManagerClassAttribute(manager = typeof(WmiManager))]
    [Class(Table = "WMI", NameType = typeof(Wmicod), Lazy = false)]
    public class Wmicod : Framework.model.AbstractModel
    {
        private int id;
        private String title;
        private String code;
        private String address;
        /// <summary>
        /// The column allows up to 12 characters; when serialized with XmlSerializer the value is
        /// written as an attribute named inn.
        /// </summary>
        private String inn;

        /// <summary>
        /// Assigned on insert by NHibernate's increment generator from the largest existing ID.
        /// </summary>
        [Id(0, TypeType = typeof(int), Column = "ID", Name = "Id")]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Наименование изготовителя
        /// </summary>
        [Property(0, Column = "TITLE", Length = 500)]
        [CriterionElement(value = Condition.EQ)]
        public virtual String Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// Код всемирной идентификации изготовителя
        /// </summary>
        [CriterionElement(value = Condition.TEXT_EQ)]
        [Property(0, Column = "CODE", Length = 20)]
        public virtual String Code
        {
            get { return code; }
            set { code = value; }
        }
        
        /// <summary>
        /// Адрес изготовителя согласно заявки на сертификат
        /// </summary>
        [Property(0, Column = "ADDRESS", Length = 2000)]
        [CriterionElement(value = Condition.EQ)]
        public virtual String Address
        {
            get { return address; }
            set { address = value; }
        }
        
        /// <summary>
        /// ИНН изготовителя
        /// </summary>
        [XmlAttribute("inn")]
        [Property(0, Column = "INN", Length = 12)]
        public virtual String Inn
        {
            get { return inn; }
            set { inn = value; }
        }

        /// <summary>
        /// Same format as Fcod: code "X" with Id 3 gives "X(3)", and a null code gives "(3)".
        /// </summary>
        public override string getDescription()
        {
            return code + "(" + id + ")";
        }
    }
}
