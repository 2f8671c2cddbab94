/*
 * Maps each row of the COD_E_PACKAGETYPE packaging-type table to an NHibernate entity, and links
 * the entity to CodEManager through the ManagerClass attribute. Both constructors leave Type at 1.
 * The title constructor also sets Code to 0. All other state is read and written only through the
 * mapped virtual properties.
 */
using System;
using JalvaTor.Framework.model;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.manager;

namespace JalvaTor.TALVAVEL1_certificate.models
{
    /// <summary>
    /// Справочник кодов видов упаковки
    /// </summary>
    [ClassAttribute(NameType = typeof(Ecod), Table = "COD_E_PACKAGETYPE", Lazy=false)]
    [ManagerClass(manager = typeof(CodEManager))]
    public class Ecod : AbstractModel
    {
        /// <summary>
        /// конструктор 
        /// </summary>
        public Ecod()
        {
            // Every instance built in code starts with Type 1. When a row is loaded, the value
            // from the TYPE column replaces it.
            this.type = 1;
        }

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="title">описание (название)</param>
        public Ecod(String title) : this()
        {
            // The chained this() call runs first, so an instance built from a title has Type 1 and
            // Code 0. Its Id stays 0 until the increment generator assigns one on save.
            this.code = 0;
            this.title = title;
        }

        private int id;
        private int code;
        private string title;
        private int type;


        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        [Id(TypeType = typeof(int), Column = "ID", Name = "Id")]
        [Generator(Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }


        /// <summary>
        /// Код
        /// </summary>
        [Property(Column = "CODE")]
        public virtual int Code
        {
            get { return code; }
            set { code = value; }
        }


        /// <summary>
        /// Описание (название) 
        /// </summary>
        [Property(Column = "TITLE")]
        [CriterionElement(value = Condition.LIKE)]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// тип
        /// </summary>
        [Property(Column = "TYPE")]
        public virtual int Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Возвращает описание объекта
        /// </summary>
        public override string getDescription()
        {
            // Produces the code followed by the id in brackets. For example, code 5 and id 12 give
            // "5(12)".
            return code + "(" + id + ")";
        }
    }
}
