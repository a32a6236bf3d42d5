/*
 * Holds one key and its value, fixed when made, for listings of a section's entries.
 */
namespace Sage.Configuration
{
	internal sealed class KeyValueSet : IKeyValueSet
	{
		public KeyValueSet(string key, string value)
		{
			Key = key;
			Value = value;
		}

		public string Key { get; private set; }

		public string Value { get; private set; }
	}
}
