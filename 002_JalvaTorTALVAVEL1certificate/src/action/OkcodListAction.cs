/*
 * Supplies the generic model list with blank Okcod instances and with the OkcodManager singleton
 * that loads and stores them.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.action
{
    /// <summary>
    /// Список кодов ОК (COD_OK) для FrmOkcode.
    /// </summary>
    public class OkcodListAction : AbstractModelListAction<Okcod>
    {
        public override Okcod getNewModel()
        {
            return new Okcod();
        }

        /// <summary>
        /// Returns the shared singleton, so every instance of this action uses one manager.
        /// </summary>
        protected override IModelManager<Okcod> getModelManager()
        {
            return OkcodManager.Instance;
        }
    }
}
