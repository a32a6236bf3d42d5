using System;
using System.Data;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Creates the components listed in the 'Components' metadata by their id and category.
	/// </summary>
	public static class ComponentFactory
	{
		/// <summary>
		/// Creates the component with <paramref name="componentId"/> in <paramref name="category"/>;
		/// throws ArgumentException when the metadata lists none.
		/// </summary>
		public static object CreateComponent(Guid componentId, string category)
		{
			DataTable components = XMLMetaDataBuilderBase.ReadTable(SageEntityService.ComponentsTable);
			foreach (DataRow row in components.Rows)
			{
				if (componentId.Equals(row["ComponentId"]) && string.Equals(category, row["Category"] as string, StringComparison.OrdinalIgnoreCase))
					return SageEntityService.CreateComponent(row);
			}
			throw new ArgumentException(string.Format("No component {0} in category {1}.", componentId, category), "componentId");
		}
	}
}
