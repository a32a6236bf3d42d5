using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using Sage.Data.MetaData;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// The fields of one table, from a data reader's schema table, in column order; field names
	/// match in any case, as the database's do.
	/// </summary>
	internal class MetaDataTable : IMetaDataTable
	{
		private readonly List<DataField> _fields = new List<DataField>();
		private readonly Dictionary<string, DataField> _byName = new Dictionary<string, DataField>(StringComparer.OrdinalIgnoreCase);
		private readonly StringCollection _primaryKeys = new StringCollection();

		public MetaDataTable(DataTable schemaTable)
		{
			foreach (DataRow column in schemaTable.Rows)
			{
				DataField field = new DataField(column);
				_fields.Add(field);
				_byName[field.ColumnName] = field;
				if (true.Equals(column["IsKey"]))
					_primaryKeys.Add(field.ColumnName);
			}
		}

		/// <summary>The field of that name; null when the table has none.</summary>
		public IDataField this[string fieldName]
		{
			get
			{
				DataField field;
				_byName.TryGetValue(fieldName, out field);
				return field;
			}
		}

		public void GetPrimaryKeys(StringCollection primaryKeys)
		{
			foreach (string key in _primaryKeys)
				primaryKeys.Add(key);
		}

		public void GetAllFields(ArrayList fields)
		{
			fields.AddRange(_fields);
		}
	}
}
