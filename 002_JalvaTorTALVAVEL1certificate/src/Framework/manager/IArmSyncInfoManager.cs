using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
	public interface IArmSyncInfoManager : IModelManager<ArmSyncInfo>
	{
		/// <summary>Последняя запись синхронизации рабочего места; null, если её нет.</summary>
		ArmSyncInfo GetLastArmSyncInfo(Arm arm);
	}
}
