/*
 * List action for Ok2cod backed by the Ok2codManager singleton, with new models created blank.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.Framework.util;

namespace JalvaTor.TALVAVEL1_certificate.action
{
    public class Ok2codListAction : AbstractModelListAction<Ok2cod>
    {
        public Ok2codListAction()
		{
			// Sets the default ordering to ascending by Code at construction.
			setSort("Code", true, true, SortField.Order.ASC);
		}

		public override Ok2cod getNewModel()
		{
			return new Ok2cod();
		}

		protected override IModelManager<Ok2cod> getModelManager()
		{
            return Ok2codManager.Instance;
		}
    }
}
