namespace Sage.Business.AOF.Constants
{
	/// <summary>
	/// The categories of the 'Components' metadata that ComponentFactory creates components from.
	/// </summary>
	public static class ComponentCategories
	{
		public const string TypedEntities = "TypedEntities";
		public const string TransactionServiceAddIns = "TransactionServiceAddIns";
	}
}
