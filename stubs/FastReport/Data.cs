// Stand-in for FastReport.Net (the commercial report engine, not served by any package registry),
// written for this project from its callers: registered business objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace FastReport.Data
{
	[Flags]
	public enum BOConverterFlags
	{
		None = 0,
		/// <summary>Public fields are shown besides the public properties.</summary>
		AllowFields = 1
	}

	/// <summary>A registered collection of business objects.</summary>
	public class DataSourceBase
	{
		internal DataSourceBase(string name, IEnumerable data, BOConverterFlags flags)
		{
			Name = name;
			Data = data;
			Flags = flags;
		}

		public string Name { get; private set; }

		internal IEnumerable Data { get; private set; }

		internal BOConverterFlags Flags { get; private set; }

		/// <summary>
		/// The row's public values of plain types (text, numbers, dates, enums) that are not
		/// empty, as name and text. Nested objects and collections are left out.
		/// </summary>
		internal IEnumerable<KeyValuePair<string, string>> GetValues(object row)
		{
			foreach (PropertyInfo property in row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.GetIndexParameters().Length == 0 && IsPlain(property.PropertyType))
				{
					object value = property.GetValue(row, null);
					if (value != null && value.ToString() != "") yield return new KeyValuePair<string, string>(property.Name, value.ToString());
				}
			}
			if ((Flags & BOConverterFlags.AllowFields) != 0)
			{
				foreach (FieldInfo field in row.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = IsPlain(field.FieldType) ? field.GetValue(row) : null;
					if (value != null && value.ToString() != "") yield return new KeyValuePair<string, string>(field.Name, value.ToString());
				}
			}
		}

		private static bool IsPlain(Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
		}
	}
}
