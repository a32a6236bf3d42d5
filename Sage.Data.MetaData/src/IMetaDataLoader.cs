namespace Sage.Data.MetaData
{
	/// <summary>
	/// Gives the metadata of a table by name, and of a field by "table.column".
	/// </summary>
	public interface IMetaDataLoader
	{
		IMetaDataTable GetMetaData(string tableName);
		IDataField GetMetaDataField(string qualifiedFieldName);
	}
}
