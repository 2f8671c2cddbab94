using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
	public interface IXsdSchemaManager : IModelManager<XsdSchema>
	{
		/// <summary>Схема по имени файла (без папки); null, если её нет.</summary>
		XsdSchema GetXsdSchemaByFileName(string fileName);
	}
}
