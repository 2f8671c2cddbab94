/*
 * Maps rows of the COD_OKEI unit-of-measure table to Okeicod objects through NHibernate
 * attributes, with OkeicodManager named as the manager class. The code, both symbols and the title
 * each carry an equality CriterionElement, while the key is generated on insert. A second
 * constructor builds an unsaved instance from a local symbol alone.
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
    /// Класс сопоставления объекта с таблицей ОКЕИ (общероссийского классификатора единиц измерения).
    /// </summary>
    [ManagerClassAttribute(manager = typeof(OkeicodManager))]
    [Class(Table = "COD_OKEI", NameType = typeof(Okeicod), Lazy = false)]
    public class Okeicod : Framework.model.AbstractModel
    {
        private int id;
        private String code;
        private String localSymbol;
        private String internationalSymbol;
        private String title;
        /// <summary>
        /// Parameterless constructor, which NHibernate needs to create instances when loading rows.
        /// </summary>
        public Okeicod()
        {        
        }

        /// <summary>
        /// Only the local symbol is set; Id stays 0 and code, international symbol and title stay
        /// null until assigned.
        /// </summary>
        public Okeicod(String localSymbol)
        {
            this.localSymbol = localSymbol;
        }

        /// <summary>
        /// Keys come from NHibernate's increment generator, which takes them from the largest
        /// existing ID.
        /// </summary>
        [Id(0, TypeType = typeof(int), Column = "ID", Name = "Id")]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Код по ОКЕИ
        /// </summary>
        [Property(0, Column = "CODE", Length = 5)]
        [CriterionElement(value = Condition.EQ)]
        public virtual String Code
        {
            get { return code; }
            set { code = value; }
        }
        /// <summary>
        /// Символ национального обозначения
        /// </summary>
        [CriterionElement(value = Condition.EQ)]
        [Property(0, Column = "LOCALSYMBOL", Length = 30)]
        public virtual String LocalSymbol
        {
            get { return localSymbol; }
            set { localSymbol = value; }
        }
        /// <summary>
        /// Символ международного обозначения
        /// </summary>
        [CriterionElement(value = Condition.EQ)]
        [Property(0, Column = "INTERNATIONALSYMBOL", Length = 30)]
        public virtual String InternationalSymbol
        {
            get { return internationalSymbol; }
            set { internationalSymbol = value; }
        }
        /// <summary>
        /// Наименование
        /// </summary>
        [Property(0, Column = "TITLE", Length = 500)]
        [CriterionElement(value = Condition.EQ)]
        public virtual String Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// Only the key appears in the text: Id 12 gives "(12)", whatever the code, symbols or
        /// title hold.
        /// </summary>
        public override string getDescription()
        {
            return "(" + id + ")";
        }
    }
}
