/*
 * Maps rows of table COD_OK2 to objects through NHibernate mapping attributes, with an integer key
 * and three string columns. The class attributes tie the entity to its manager type, and each
 * searchable property carries a criterion condition.
 */
using System;
using System.Security.Policy;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.attribute;
using NHibernate.Mapping.Attributes;
using JalvaTor.TALVAVEL1_certificate.manager;


namespace JalvaTor.TALVAVEL1_certificate.models

{
    [ManagerClassAttribute(manager = typeof(Ok2codManager))]
    [Class(Lazy = false, NameType = typeof(Ok2cod), Table = "COD_OK2")]
    public class Ok2cod : AbstractModel
    {
        private int id;
        private string code;
        private string title;
        private string formats;

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(Int32))]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Code and Title use START_LIKE, while Formats uses EQUALLY.
        /// </summary>
        [CriterionElement(value = Condition.START_LIKE)]
        [Property(0, Column = "CODE", Length = 12)]
        public virtual string Code
        {
            get
            {
                return code;
            }
            set
            {
                this.code = value;
            }
        }

        [CriterionElement(value = Condition.START_LIKE)]
        [Property(0, Column = "TITLE", Length = 500)]  
        public virtual string Title
        {
            get
            {
                return title;
            }
            set
            {
                this.title = value;
            }
        }

        [CriterionElement(value = Condition.EQUALLY)]
        [Property(0, Column = "FORMATS")]
        public virtual string Formats
        {
            get
            {
                return formats;
            }
            set
            {
                this.formats = value;
            }
        }
        /// <summary>
        /// Only the id appears: id 7 gives "(7)".
        /// </summary>
        public override string getDescription()
        {
            return "(" + id + ")";
        }

    }
}
