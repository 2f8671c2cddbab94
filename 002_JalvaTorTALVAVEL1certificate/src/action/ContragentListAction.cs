/*
 * Handles the contragent list: it makes blank Contragent models, uses the shared ContragentManager
 * as its store, and inserts new entries only when the title is not already present for the given
 * type. InsertNew reports both of its outcomes by throwing AppAddNewReferenceElement, so callers
 * tell a duplicate from a success by the exception's message key.
 */
using System;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.Framework.exception;

namespace JalvaTor.TALVAVEL1_certificate.action
{
    public class ContragentListAction : Framework.action.AbstractModelListAction<Contragent>
    {
        public override Contragent getNewModel()
        {
            return new Contragent();
        }

        protected override IModelManager<Contragent> getModelManager()
        {
            return ContragentManager.Instance;
        }

        /// <summary>
        /// Checks for a duplicate title of the same type before building anything. It then sets the
        /// inherited model field and calls the parameterless createModel.
        /// </summary>
        public void InsertNew(String title, UInt32 type)
        {
            IContragentManager manager = ContragentManager.Instance;
            if (manager.IsElementByTitleExists(title, type))
            {
                throw new AppAddNewReferenceElement("reference_element_exists");
            }

            model = new Contragent
            {
                Title = title,
                Type = type
            };

            try
            {
                createModel();
            }
            catch (AppException exception)
            {
                // AppExceptions pass through unchanged. Any other failure is wrapped under the
                // error_create_contragent key.
                throw exception;
            }
            catch (Exception exception)
            {
                throw new AppException("error_create_contragent", exception);
            }

            // This is reached only after createModel returns without an error.
            throw new AppAddNewReferenceElement("reference_element_added");
        }

        public void Clear()
        {
            IContragentManager manager = new ContragentManager();
            manager.Clear();
        }
    }
}
