using System.Collections.ObjectModel;

namespace Sage.Parser.Parsers.CommandLine
{
	/// <summary>
	/// Informs parser that a declaring object has command line arguments.
	/// </summary>
	/// <remarks>
	/// Verb is the basic standard vocabulary.
	/// Uses this interface to inforn the parser that its not done with its
	/// declaring object...that it is only complete when the object
	/// instantiation is complete.
	/// Could be used for dependency-driven argument discovery....if dependency
	/// setup couldn't be done at build-time.
	/// </remarks>
	public interface ICommandLine
	{
		/// <summary>
		/// Returns a collection of usage examples.
		/// </summary>
		/// <returns>Collection</returns>
		Collection<CommandUsage> GetExampleUsage();
	}
}
