using System.Collections.ObjectModel;

namespace Sage.Parser
{
	/// <summary>
	/// A collection of discovered parseable members.
	/// </summary>
	public class ParseableCollection : Collection<ParseableBaseObj>
	{
	}
}
