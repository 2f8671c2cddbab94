/*
 * Adds single Fcod entries to a typed reference list and empties that list through the Fcod
 * manager. InsertNew checks the value together with its type, builds the record, stores it in the
 * inherited model field and calls createModel. Like the Ecod action, it ends every path with an
 * exception, the success path included.
 */
using System;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.exception;

namespace JalvaTor.TALVAVEL1_certificate.action
{	
    public class CodFListAction : AbstractModelListAction<Fcod>
    {
        public override Fcod getNewModel()
        {
            return null;
        }

        protected override IModelManager<Fcod> getModelManager()
        {
            return CodFManager.Instance;
        }

        public void InsertNew(string value, uint type)
        {
            ICodFManager codFManager = CodFManager.Instance;
            bool isElementByTitleExists = codFManager.IsElementByTitleExists(value, type);
            if (isElementByTitleExists)
            {
                throw new AppAddNewReferenceElement("reference_element_exists");
            }
            Fcod fcod = new Fcod();
            fcod.Type = type;
            // The one value serves as both the Code and the Description of the new entry.
            fcod.Code = value;
            fcod.Description = value;
            model = fcod;
            try
            {
                createModel();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("error_create_fcod", ex);
            }
            // This is reached only after createModel succeeds; the duplicate and the added
            // outcomes both arrive as AppAddNewReferenceElement and differ only by key.
            throw new AppAddNewReferenceElement("reference_element_added");
        }

        public void Clear()
        {           
            ICodFManager codFManager = new CodFManager();
            codFManager.ClearReference();
        }
    }
}
