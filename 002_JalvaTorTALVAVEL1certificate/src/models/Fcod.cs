/*
 * Maps each row of the COD_F_ORIGINCRITERIA table to an Fcod object through NHibernate mapping
 * attributes, with CodFManager named as its manager class. Every column sits in a private field
 * behind a virtual property, and getDescription combines two of them into display text.
 */
using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.manager;


namespace JalvaTor.TALVAVEL1_certificate.models
{
    /// <summary>
    /// Класс сопоставления объекта с таблицей Ф (основания для заполнения графы 36).
    /// </summary>
    [Class(Table = "COD_F_ORIGINCRITERIA", NameType = typeof(Fcod), Lazy = false)]
    [ManagerClassAttribute(manager = typeof(CodFManager))]
    public class Fcod : Framework.model.AbstractModel
    {
        private int id;
        private UInt32 type;
        private String description;
        private String code;

        /// <summary>
        /// The increment generator lets NHibernate assign the key on insert from the largest
        /// existing ID, so callers leave Id unset for new rows.
        /// </summary>
        [Id(0, TypeType = typeof(int), Column = "ID", Name = "Id")]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Тип ФКМ person,location,physical,chemical,custom
        /// </summary>
        [Property(0, Column = "TYPE")]
        [CriterionElement(value = Condition.EQ)]
        public virtual UInt32 Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Описание Ф
        /// </summary>
        [Property(0, Column = "DESCRIPTION", Length = 500)]
        [CriterionElement(value = Condition.EQ)]
        public virtual String Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// код рода Ф(И), A, Б
        /// </summary>
        [Property(0, Column = "CODE", Length = 40)]
        public virtual String Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Returns the code followed by the key in parentheses: code "A" with Id 5 gives "A(5)",
        /// and a null code gives "(5)", since concatenation treats null as empty.
        /// </summary>
        public override string getDescription()
        {
            return code + "(" + id + ")";
        }
    }
}
