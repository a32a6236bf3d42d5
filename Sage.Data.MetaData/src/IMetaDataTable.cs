using System.Collections;
using System.Collections.Specialized;

namespace Sage.Data.MetaData
{
	/// <summary>
	/// The metadata of one table: its fields, by name, and which of them form its primary key.
	/// </summary>
	public interface IMetaDataTable
	{
		IDataField this[string fieldName] { get; }
		void GetPrimaryKeys(StringCollection primaryKeys);
		void GetAllFields(ArrayList fields);
	}
}
