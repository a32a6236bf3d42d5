namespace Sage.Configuration
{
	/// <summary>A set of string values, each under a section and a key.</summary>
	public interface IKeyedValues
	{
		bool Contains(string section, string key);

		/// <summary>The value, or null when the section holds no such key.</summary>
		string GetValue(string section, string key);

		void SetValue(string section, string key, string value);

		/// <summary>Every key and value of a section, in the order they were stored; empty when there is no such section.</summary>
		IKeyValueSet[] GetAllKeyValueSets(string section);
	}
}
