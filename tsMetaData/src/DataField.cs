using System;
using System.Data;
using Sage.Data.MetaData;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// One field, from its row of a data reader's schema table. The size the database declares
	/// serves as the field's length, its column size and its default width. The table schema holds
	/// no display format, so no field is a formatted (sectioned) field.
	/// </summary>
	internal class DataField : IDataField
	{
		private readonly string _columnName;
		private readonly Type _dataType;
		private readonly bool _allowDBNull;
		private readonly int _size;

		public DataField(DataRow schemaRow)
		{
			_columnName = (string)schemaRow["ColumnName"];
			_dataType = (Type)schemaRow["DataType"];
			_allowDBNull = (bool)schemaRow["AllowDBNull"];
			_size = Convert.ToInt32(schemaRow["ColumnSize"]);
		}

		public string ColumnName
		{
			get { return _columnName; }
		}

		public Type DataType
		{
			get { return _dataType; }
		}

		public bool AllowDBNull
		{
			get { return _allowDBNull; }
		}

		public int FieldLength
		{
			get { return _size; }
		}

		public int ColumnSize
		{
			get { return _size; }
		}

		public int DefaultWidth
		{
			get { return _size; }
		}

		public bool Formatted
		{
			get { return false; }
		}

		public int CorrespondenceCode
		{
			get { return 0; }
		}

		public int SectionNumber
		{
			get { return 0; }
		}
	}
}
