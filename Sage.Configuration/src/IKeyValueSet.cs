namespace Sage.Configuration
{
	/// <summary>One key and its value in a section of a keyed value set.</summary>
	public interface IKeyValueSet
	{
		string Key { get; }

		string Value { get; }
	}
}
