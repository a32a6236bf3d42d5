using Sage.Configuration;

namespace Sage.MINOVIO.DataConnectionProvider
{
	/// <summary>
	/// Gives the command that calls a stored procedure of an application's stored-procedure assembly
	/// (in the shared folder), as the data accessor runs it.
	/// </summary>
	public abstract class CommandProviderBase
	{
		/// <summary>The stored-procedure assembly, as a tspath url.</summary>
		protected abstract string AssemblyUrl { get; }

		/// <summary>The class of the assembly that holds the stored procedures.</summary>
		protected abstract string TypeName { get; }

		public string Command(string storedProcedureName)
		{
			return string.Format("call {0};{1};{2}", PathRegistrar.ResolveUrl(AssemblyUrl), TypeName, storedProcedureName);
		}
	}
}
