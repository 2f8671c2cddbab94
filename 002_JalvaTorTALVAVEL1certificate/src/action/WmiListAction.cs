/*
 * List action for Wmicod rows backed by the shared WmiManager. The list is sorted by Title in
 * ascending order from construction onward.
 */
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.action
{
    public class WmiListAction : Framework.action.AbstractModelListAction<Wmicod>
    {
        public override Wmicod getNewModel()
        {
            // It offers no blank model, so nothing new can be built through this action.
            return null;
        }

        protected override IModelManager<Wmicod> getModelManager()
        {
            return WmiManager.Instance;
        }

        public void Clear()
        {
        }
                
        public WmiListAction()
        {
            setSort("Title", true, true, SortField.Order.ASC);
        }    
    }
}
