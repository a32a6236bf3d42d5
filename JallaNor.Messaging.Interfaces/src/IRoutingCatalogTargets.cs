namespace Sage.Messaging
{
	/// <summary>
	/// The targets of a routing catalog message, by target id.
	/// </summary>
	public interface IRoutingCatalogTargets
	{
		/// <summary>The target of that id, or null.</summary>
		IRoutingCatalogTarget Find(string targetId);

		void Add(IRoutingCatalogTarget target);

		void Remove(string targetId);

		int Count { get; }
	}
}
