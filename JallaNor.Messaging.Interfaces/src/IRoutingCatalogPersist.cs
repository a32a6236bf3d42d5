namespace Sage.Messaging
{
	/// <summary>
	/// Loads routing catalog files into a routing catalog.
	/// </summary>
	public interface IRoutingCatalogPersist
	{
		/// <summary>Adds the messages and targets of the catalog file (XML) to the catalog.</summary>
		void LoadFrom(string path);
	}
}
