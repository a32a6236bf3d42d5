namespace Sage.Data.ELNETIA
{
	/// <summary>The working-set keys under which connection infos are kept.</summary>
	public sealed class WorkingSetConnectionKeys
	{
		private WorkingSetConnectionKeys()
		{
		}

		public const string AccountingConnection = "AccountingConnection";
	}
}
