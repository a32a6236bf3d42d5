using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using System.Reflection;
using Sage.AOF;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Base of the agents that hold the rules of an entity's table. The table they work on is the
	/// working set's "DataTable" value, and their settings are working-set values named after
	/// their properties, applied by SetParameters.
	/// </summary>
	public abstract class EntityRulesAgent : Agent
	{
		private const string DataTableKey = "DataTable";

		/// <summary>The table of the working set the agent was activated on.</summary>
		protected DataTable dataTable
		{
			get { return workingSet == null ? null : workingSet.GetValue(DataTableKey) as DataTable; }
		}

		/// <summary>
		/// Sets every public writable property of <paramref name="target"/> whose name the working
		/// set holds: a Collection&lt;string&gt; takes a list of strings (or one string), other
		/// properties the value converted to their type.
		/// </summary>
		protected void SetParameters(object target)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanWrite || property.GetIndexParameters().Length > 0 || !workingSet.Contains(property.Name))
					continue;

				object value = workingSet.GetValue(property.Name);
				if (property.PropertyType == typeof(Collection<string>))
				{
					Collection<string> list = new Collection<string>();
					if (value is string)
						list.Add((string)value);
					else if (value is IEnumerable)
						foreach (object item in (IEnumerable)value)
							list.Add(Convert.ToString(item));
					value = list;
				}
				else if (value != null && !property.PropertyType.IsInstanceOfType(value))
				{
					value = Convert.ChangeType(value, property.PropertyType);
				}
				property.SetValue(target, value, null);
			}
		}
	}
}
