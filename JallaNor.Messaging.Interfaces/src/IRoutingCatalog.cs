namespace Sage.Messaging
{
	/// <summary>
	/// The routing catalog of a message board: for each message id, the targets to create for it.
	/// </summary>
	public interface IRoutingCatalog
	{
		IRoutingCatalogMessages RoutingCatalogMessages { get; }
	}
}
