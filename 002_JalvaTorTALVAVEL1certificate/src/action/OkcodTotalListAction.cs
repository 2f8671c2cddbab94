/*
 * Supplies the generic model list with blank OkcodTotal instances and with the OkcodTotalManager
 * singleton behind them.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.action
{
    /// <summary>
    /// Список кодов ОКП / ОКПД (COD_OK_TOTAL) для FrmOkcodTotal.
    /// </summary>
    public class OkcodTotalListAction : AbstractModelListAction<OkcodTotal>
    {
        /// <summary>
        /// Returns a fresh, unsaved object on each call, so callers never share one.
        /// </summary>
        public override OkcodTotal getNewModel()
        {
            return new OkcodTotal();
        }

        protected override IModelManager<OkcodTotal> getModelManager()
        {
            return OkcodTotalManager.Instance;
        }
    }
}
