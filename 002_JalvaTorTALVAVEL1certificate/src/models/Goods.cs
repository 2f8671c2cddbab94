/*
 * Maps the GOODS table through NHibernate attributes: an integer Id drawn from the GEN_GOODS_ID
 * sequence, a Code of up to 13 characters, and English and Russian names. Only RuName carries a
 * criterion condition, Contains.
 */
using System;

using NHibernate.Mapping.Attributes;

using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.TALVAVEL1_certificate.models
{
    [Class(Table = "GOODS", NameType = typeof(Goods), Lazy = false)]
    public class Goods : AbstractModel
    {
        private int id;
        private string code;
        private string enName;
        private string ruName;

        public Goods() { }

        /// <summary>
        /// The constructors chain downward, so the four-argument form sets ruName through this one,
        /// code and enName in the three-argument one, and finally Id. Goods(7, "A1", "x", "y") ends
        /// with Id 7, Code "A1", EnName "x" and RuName "y".
        /// </summary>
        public Goods(String ruName) : this() { this.ruName = ruName; }

        public Goods(String code, String enName, String ruName)
            : this(ruName)
        {
            this.code = code;
            this.enName = enName;
        }

        public Goods(int id, String code, String enName, String ruName)
            : this(code, enName, ruName)
        {
            this.Id = id;
        }

        [Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
        [Generator(1, Class = "sequence"), Param(2, Name = "sequence", Content = "GEN_GOODS_ID")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        [Property(0, Column = "CODE", Length = 13)]
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }


        [Property(0, Column = "ENNAME")]
        public virtual string EnName
        {
            get { return enName; }
            set { enName = value; }
        }


        [Property(0, Column = "RUNAME")]
        [CriterionElement(value = Condition.Contains)]
        public virtual string RuName
        {
            get { return ruName; }
            set { ruName = value; }
        }

        /// <summary>
        /// Russian name followed by the id in brackets, for example "y(7)".
        /// </summary>
        public override String getDescription()
        {
            return ruName + "(" + id + ")";
        }
    }
}
