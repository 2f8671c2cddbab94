/*
 * Binds the generic list action to CertificateItem: new models are blank CertificateItem objects
 * and storage goes through the CertificateItemManager singleton.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.manager;

namespace JalvaTor.TALVAVEL1_certificate.action
{
	public class CertificateItemListAction : AbstractModelListAction<CertificateItem>
	{
		public override CertificateItem getNewModel()
		{
			return new CertificateItem();
		}

		protected override IModelManager<CertificateItem> getModelManager()
		{
			return CertificateItemManager.Instance;
		}
	}
}
