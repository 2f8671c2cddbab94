/*
 * List action for Acod backed by the CodAManager singleton. Clear and GetCodeByTitle each build a
 * fresh CodAManager instead of using the singleton.
 */
using System;

using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.service;

namespace JalvaTor.TALVAVEL1_certificate.action
{
	public class CodAListAction : AbstractModelListAction<Acod>
	{
		/// <summary>
		/// Returns null instead of a new Acod.
		/// </summary>
		public override Acod getNewModel()
		{
			return null;
		}

		protected override IModelManager<Acod> getModelManager()
		{
			return CodAManager.Instance;
		}

		public void Clear()
		{
			ICodAManager refer = new CodAManager();
			refer.ClearReference();
		}

		/// <summary>
		/// An AppException from the manager passes through unchanged; any other exception is
		/// wrapped under the error_coda_define_titlebycode key with the original as its cause.
		/// </summary>
		public string GetCodeByTitle(string title, string caseField)
		{
			string result = null;
			try
			{
				ICodAManager cam = new CodAManager();
				result = cam.GetCodeByTitle(title, caseField);
			}
			catch (AppException)
			{
				throw;
			}
			catch (Exception e)
			{
                throw new AppException("error_coda_define_titlebycode", e);
			}
			return result;
		}
	}
}
