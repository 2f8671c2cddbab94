/*
 * Maps the COD_OK table through NHibernate attributes and names OkcodManager as its manager class.
 * The Id uses NHibernate's increment generator, which takes the highest existing Id plus one
 * inside the running process. Code (up to 12 characters) and Title (up to 500) carry Contains
 * criterion conditions, and Formats carries a Like condition.
 */
using System;

using NHibernate.Mapping.Attributes;

using JalvaTor.Framework.model;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.TALVAVEL1_certificate.models
{
    [Class(Table = "COD_OK", NameType = typeof(Okcod), Lazy = false)]
    [ManagerClassAttribute(manager = typeof(OkcodManager))]
    public class Okcod : AbstractModel
    {
        private int id;
        private string code;
        private string title;
        private string formats;

        [Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        [Property(0, Column = "CODE", Length = 12)]
        [CriterionElement(value = Condition.Contains)]
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        [Property(0, Column = "TITLE", Length = 500)]
        [CriterionElement(value = Condition.Contains)]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        [Property(0, Column = "FORMATS")]
        [CriterionElement(value = Condition.Like)]
        public virtual string Formats
        {
            get { return formats; }
            set { formats = value; }
        }

        /// <summary>
        /// Gives only the id in brackets, for example "(7)", with no code or title.
        /// </summary>
        public override string getDescription()
        {
            return "(" + id + ")";
        }

    }
}
