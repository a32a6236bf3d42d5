namespace Sage.Messaging
{
	/// <summary>
	/// A RoutingCatalogTarget to lease/bind by a IMessageBoard of a RemoteTargetService
	/// in order to determine its presence and is implemented to echo the VersionFolderPath
	/// setting in the RTSs MessageBoardFactory.config
	/// </summary>
	public class RemoteTargetServicePing : IMessageTargetWithReturn
	{
		#region IMessageTarget Members

		/// <summary>
		/// Any reply proves the service is reachable. The ping value is always "alive", and
		/// VersionFolderPath shows which version folder this service is configured with.
		/// </summary>
		public string ReceiveMessage(string xmlTypeDescriptor, object argument)
		{
			SuccessResponse response = new SuccessResponse();
			response.ReturnParams.Add( new ReturnParam("ping", "alive", "xsd:string") );

			response.ReturnParams.Add( new ReturnParam("VersionFolderPath",
				MessagingConfigLocator.VersionFolderPath,
				"xsd:string") );

			return response.Xml;
		}
		#endregion
	}
}
