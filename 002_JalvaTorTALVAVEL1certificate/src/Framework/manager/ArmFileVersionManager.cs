/*
 * Keeps the version of each file an Arm has received, as a singleton manager over ArmFileVersion
 * rows. The sync manager reads the row by Arm and file name, or creates a version-0 row for a new
 * file.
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
	/// Версии файлов (справочников), полученных рабочим местом.
	/// </summary>
	public class ArmFileVersionManager : OrmModelManager<ArmFileVersion>, IArmFileVersionManager
	{
		private static readonly ArmFileVersionManager instance = new ArmFileVersionManager();

		public static ArmFileVersionManager Instance { get { return instance; } }

		public override Type getModelClass()
		{
			return typeof(ArmFileVersion);
		}

		public ArmFileVersion GetArmFileVersion(Arm arm, string fileName)
		{
			// The rows must match both the given Arm and FileName. With no scroller or sort, every
			// match is loaded and the first one is returned. When nothing matches, the result is
			// null.
			ICollection<Expression> expressions = new List<Expression>
			{
				new Expression(Condition.EQ, "Arm", false, false, null, arm),
				new Expression(Condition.EQ, "FileName", false, false, null, fileName)
			};
			return getList(null, expressions, null).RetList.FirstOrDefault();
		}
	}
}
