/*
 * Persists XsdSchema models and finds one by file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Схемы XSD, хранимые в базе.
	/// </summary>
	public class XsdSchemaManager : OrmModelManager<XsdSchema>, IXsdSchemaManager
	{
		public override Type getModelClass()
		{
			return typeof(XsdSchema);
		}

		public XsdSchema GetXsdSchemaByFileName(string fileName)
		{
			ICollection<Expression> expressions = new List<Expression> { new Expression(Condition.EQ, "FileName", false, false, null, fileName) };
			// A null scroller turns paging off, so all matches are loaded and the first is
			// returned, or null if there are none.
			return getList(null, expressions, null).RetList.FirstOrDefault();
		}
	}
}
