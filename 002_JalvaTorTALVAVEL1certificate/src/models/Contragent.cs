/*
 * Maps the CONTRAGENT table through NHibernate attributes: an integer Id drawn from the
 * GEN_CONTRAGENT_ID sequence, a Title of up to 720 characters and an unsigned Type. Title carries
 * a Contains criterion condition and Type an Equal one. Properties are virtual, as NHibernate
 * expects of mapped classes.
 */
using System;

using JalvaTor.Framework.model;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.TALVAVEL1_certificate.models
{
    [Class(Table = "CONTRAGENT", NameType = typeof(Contragent), Lazy = false)]
    public class Contragent : AbstractModel
    {
        private int id;
        private string title;
        private uint type;

        [Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
        [Generator(1, Class = "sequence"), Param(2, Name = "sequence", Content = "GEN_CONTRAGENT_ID")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        [Property(0, Column = "TITLE", Length = 720)]
        [CriterionElement(value = Condition.Contains)]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        [Property(0, Column = "TYPE")]
        [CriterionElement(value = Condition.Equal)]
        public virtual uint Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Title followed by the id in brackets: title "Alpha" with id 5 gives "Alpha(5)".
        /// </summary>
        public override string getDescription()
        {
            return title + "(" + id + ")";
        }
    }
}
