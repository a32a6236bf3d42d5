namespace Sage.Messaging
{
	/// <summary>
	/// The messages of a routing catalog, by message id.
	/// </summary>
	public interface IRoutingCatalogMessages
	{
		/// <summary>The message of that id, or null.</summary>
		IRoutingCatalogMessage Find(string messageId);

		void Add(IRoutingCatalogMessage message);

		void Remove(string messageId);

		int Count { get; }
	}
}
