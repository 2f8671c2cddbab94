using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
	public interface IArmFileVersionManager : IModelManager<ArmFileVersion>
	{
		/// <summary>Версия файла рабочего места; null, если её нет.</summary>
		ArmFileVersion GetArmFileVersion(Arm arm, string fileName);
	}
}
