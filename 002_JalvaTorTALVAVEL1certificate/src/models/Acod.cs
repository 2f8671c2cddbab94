/*
 * An NHibernate-mapped entity for rows of COD_A_COUNTRYINFO, handled by CodAManager. Its three
 * title columns and the code are each marked for equality search criteria. getDescription builds a
 * short label from the code and the id.
 */
using System;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using NHibernate.Mapping.Attributes;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.TALVAVEL1_certificate.models {
    [Class(Lazy=false,Table="COD_A_COUNTRYINFO",NameType=typeof(Acod))]
    [ManagerClass(manager = typeof(CodAManager))]
    public class Acod : AbstractModel {
        private int id;
        private string titlei;
        private string titlev;
        private string titlep;
        private string code;

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(Int32))]
        [Generator(1, Class = "increment")]
        public virtual int Id {
            get {
                return id;
            }
            set {
                id = value;
            }
        }

        [CriterionElement(value = Condition.Equals)]
        [Property(0, Column = "TITLEI")]
        public virtual string Titlei {
            get {
                return titlei;
            }
            set {
                titlei = value;
            }
        }

        [CriterionElement(value = Condition.Equals)]
        [Property(0, Column = "TITLEV")]
        public virtual string Titlev {
            get {
                return titlev;
            }
            set {
                titlev = value;
            }
        }

        [CriterionElement(value = Condition.Equals)]
        [Property(0, Column = "TITLEP")]
        public virtual string Titlep {
            get {
                return titlep;
            }
            set {
                titlep = value;
            }
        }

        [CriterionElement(value = Condition.Equals)]
        [Property(0, Column = "CODE", Length = 2)]
        public virtual string Code {
            get {
                return code;
            }
            set {
                code = value;
            }
        }


        public override string getDescription() {
            // For example, code "AB" and id 5 give "AB(5)"; a null code gives "(5)".
            return code + "(" + id + ")";
        }
    }

}
