namespace Sage.Messaging
{
	/// <summary>
	/// A message of a routing catalog and its targets.
	/// </summary>
	public interface IRoutingCatalogMessage
	{
		string MessageId { get; set; }

		IRoutingCatalogTargets RoutingCatalogTargets { get; }
	}
}
