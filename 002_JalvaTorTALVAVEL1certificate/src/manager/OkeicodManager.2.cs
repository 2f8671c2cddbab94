using System;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using NHibernate;
using NHibernate.Expression;
using JalvaTor.Framework.exception;
using log4net;
using JalvaTor.TALVAVEL1_certificate.util.xml;
using JalvaTor.Framework.events;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// Manager for the Okeicod reference. It is a lazy singleton with only the default ORM
    /// behaviour.
    /// </summary>
    public class OkeicodManager : OrmModelManager<Okeicod>, IOkeicodManager
    {  
        public static OkeicodManager Instance {
            get {
                return Nested.OkeicodManager;
            }
        }
    
        private class Nested {
            internal static readonly OkeicodManager OkeicodManager = new OkeicodManager();
        }

        public override Type getModelClass()
        {
            return typeof(Okeicod);
        }      
    }
}
