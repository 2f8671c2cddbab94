/*
 * Goods reference list action: it supplies new Goods models and the shared GoodsManager to the
 * base list action, adds a goods entry by title after a duplicate check, and clears all goods
 * through a manager. InsertNew reports both of its outcomes, duplicate and added, by throwing
 * AppAddNewReferenceElement, so callers must catch that exception to learn the result.
 */
using System;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.Framework.exception;

namespace JalvaTor.TALVAVEL1_certificate.action
{
    
    public class GoodsListAction : AbstractModelListAction<Goods>
    {
        public override Goods getNewModel()
        {
            return new Goods();
        }
        protected override IModelManager<Goods> getModelManager()
        {
            return GoodsManager.Instance;
            
        }
        public void InsertNew(string value)
        {
            IGoodsManager gm = GoodsManager.Instance;
            // A match on the title stops the insert before any model is built.
            bool rv = gm.IsElementByTitleExists(value);
            if (rv)
            {
                throw new AppAddNewReferenceElement("reference_element_exists");
            }
            // createModel takes no arguments, so the new Goods must be placed in the inherited
            // model field before the call.
            model = new Goods(value);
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
                throw new AppException("error_create_good", ex);
            }
            // This is reached only after a successful create, and success is signalled by throwing
            // with the reference_element_added key rather than by returning.
            throw new AppAddNewReferenceElement("reference_element_added");
        }
        public void Clear()
        {
            IGoodsManager manager = new GoodsManager();
            manager.Clear();
        }
    }
}
