/*
 * Maps rows of the COD_OK_TOTAL table, which holds product codes and titles, to NHibernate
 * entities with an increment-generated id. Code and Title are marked with Condition.LIKE and
 * Formats with Condition.In_OR, so these three fields are the ones flagged for criterion-based
 * searches. Code is mapped with a length of 12 and Title with a length of 500.
 */
using NHibernate.Mapping.Attributes;
using System;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.TALVAVEL1_certificate.models
{
    /// <summary>
    /// Справочник кодов ОКП / ОКПД продукции
    /// </summary>
    [ClassAttribute(NameType=typeof(OkcodTotal), Table="COD_OK_TOTAL", Lazy=false)]
    public class OkcodTotal : AbstractModel
    {
        private int id;
        private string code;
        private string title;
        /// <summary>
        /// Formats is stored in a single string column. Its search condition is In_OR, unlike the
        /// LIKE used for Code and Title.
        /// </summary>
        private string formats;

        /// <summary>
        /// Уникальный идентификатор ОКП / ОКПД
        /// </summary>
        [Id(TypeType = typeof(int), Column = "ID", Name="Id")]
        [Generator(Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Код ОКП / ОКПД
        /// </summary>
        [Property(Column = "CODE", Length = 12)]
        [CriterionElement(value = Condition.LIKE)]
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Наименование продукции (товаров)
        /// </summary>
        [Property(Column = "TITLE", Length = 500)]
        [CriterionElement(value = Condition.LIKE)]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// формат экспорта
        /// </summary>
        [Property(Column = "FORMATS")]
        [CriterionElement(value = Condition.In_OR)]
        public virtual string Formats
        {

            get { return formats; }
            set { formats = value; }

        }


        /// <summary>
        /// Возвращает описание объекта
        /// </summary>
        public override string getDescription()
        {
            // Only the id is shown, in brackets, and the code and title are left out. For example,
            // id 7 gives "(7)".
            return "(" + id + ")";
        }
    }
}
