/*
 * Plugs Okeicod into the generic model list action: getNewModel returns blank Okeicod instances,
 * and getModelManager returns the shared OkeicodManager instance, which does the persistence.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.action
{
    public class OkeicodListAction : AbstractModelListAction<Okeicod>
    {
        public override Okeicod getNewModel()
        {
            return new Okeicod();
        }

        protected override IModelManager<Okeicod> getModelManager()
        {
            return OkeicodManager.Instance;
        }
    }
}
