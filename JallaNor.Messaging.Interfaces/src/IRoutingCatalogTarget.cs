namespace Sage.Messaging
{
	/// <summary>
	/// How a message board creates or reaches a target: the type (a class, or for a remote target
	/// the interface) and its assembly, "managed" or "unmanaged" (a ProgID), "local" or "remote"
	/// (at <see cref="URI"/>), whether it returns a response, and whether the board keeps the
	/// created target ("true"/"false").
	/// </summary>
	public interface IRoutingCatalogTarget
	{
		string TargetId { get; set; }

		string Assembly { get; set; }

		string QualifiedTypeName { get; set; }

		string ExecutionEnvironment { get; set; }

		string Location { get; set; }

		string URI { get; set; }

		string HasReturnParams { get; set; }

		string CacheTarget { get; set; }

		string Xml { get; }
	}
}
