/*
 * Adds single entries to the Ecod reference list and empties that list, working through the Ecod
 * manager. InsertNew rejects a title that already exists, stores a new Ecod built from the value
 * in the inherited model field and calls createModel. Every outcome, success included, ends in an
 * exception, so callers tell the results apart by the message key.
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
    public class CodEListAction : AbstractModelListAction<Ecod>
    {
        public override Ecod getNewModel()
        {
            return new Ecod();
        }

        protected override IModelManager<Ecod> getModelManager()
        {
            return CodEManager.Instance;
        }

        public void InsertNew(string value)
        {
            ICodEManager codEManager = CodEManager.Instance;
            bool isElementByTitleExists = codEManager.IsElementByTitleExists(value);
            if (isElementByTitleExists)
            {
                throw new AppAddNewReferenceElement("reference_element_exists");
            }
            model = new Ecod(value);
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
                throw new AppException("error_create_ecod", ex);
            }
            // This is reached only after createModel succeeds, so it reports the added element;
            // InsertNew never returns normally.
            throw new AppAddNewReferenceElement("reference_element_added");
        }

        public void Clear()
        {
            ICodEManager codEManager = new CodEManager();
            codEManager.ClearReference();
        }
    }
}
