using System;

namespace Sage.Data.MetaData
{
	/// <summary>
	/// The metadata of one field of a table.
	/// </summary>
	public interface IDataField
	{
		string ColumnName { get; }
		Type DataType { get; }
		bool AllowDBNull { get; }
		int FieldLength { get; }
		int ColumnSize { get; }
		int DefaultWidth { get; }
		bool Formatted { get; }
		int CorrespondenceCode { get; }
		int SectionNumber { get; }
	}
}
