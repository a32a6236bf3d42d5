using System;

namespace Sage.Messaging
{
	/// <summary>
	/// A message of a routing catalog: &lt;RoutingCatalogMessage MessageId=".."&gt; with its
	/// &lt;RoutingCatalogTarget&gt; elements.
	/// </summary>
	[Serializable]
	public class RoutingCatalogMessage : IRoutingCatalogMessage
	{
		internal const string Element = "RoutingCatalogMessage";

		private readonly RoutingCatalogTargetCollection _targets = new RoutingCatalogTargetCollection();

		public RoutingCatalogMessage()
		{
			MessageId = String.Empty;
		}

		public string MessageId { get; set; }

		public IRoutingCatalogTargets RoutingCatalogTargets
		{
			get { return _targets; }
		}
	}
}
