using System.Collections;

namespace Sage.AOF
{
	/// <summary>
	/// The first version of the working-set contract: values by key and scope.
	/// </summary>
	public interface WorkingSetV1
	{
		void AddValue(string key, object value);
		void SetValue(string key, object value);
		void UpdateValue(string key, object value);
		void RemoveValue(string key);
		object GetValue(string key);
		object GetValue(string key, WorkingSetScope scope);
		bool Contains(string key);
		bool Contains(string key, WorkingSetScope scope);
		Hashtable ExportValues(string[] keys);
		void ImportValues(Hashtable values);
		Sage.Messaging.MessageBoardV1 MessageBoard();
		Sage.Messaging.MessageBoardV1 MessageBoard(WorkingSetScope scope);
	}
}
