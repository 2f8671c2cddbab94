/*
 * Records which server changes an Arm has applied, and finds the most recent such record. This
 * manager keeps no singleton, so callers create an instance each time.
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
	/// Записи о применённых изменениях сервера.
	/// </summary>
	public class ArmSyncInfoManager : OrmModelManager<ArmSyncInfo>, IArmSyncInfoManager
	{
		public override Type getModelClass()
		{
			return typeof(ArmSyncInfo);
		}

		public ArmSyncInfo GetLastArmSyncInfo(Arm arm)
		{
			ICollection<Expression> expressions = new List<Expression> { new Expression(Condition.EQ, "Arm", false, false, null, arm) };
			// A RowCount of 1 combined with the descending Id sort makes the query return only the
			// newest record for the Arm. An Arm with no records yields null.
			Scroller<ArmSyncInfo> scroller = new Scroller<ArmSyncInfo> { RowCount = 1 };
			return getList(scroller, expressions, new[] { new SortField("Id", SortField.Order.DESC) }).RetList.FirstOrDefault();
		}
	}
}
