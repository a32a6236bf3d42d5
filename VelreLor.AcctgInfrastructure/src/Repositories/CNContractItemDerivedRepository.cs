using System.Collections;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The totals that the contracts' items gather (Active.CNA), one record an item.</summary>
	public class CNContractItemDerivedRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "CONTRACT_ITEM_DERIVED (CONTRACT TEXT, CONTRACT_ITEM TEXT, BILLED_TO_DATE REAL NOT NULL DEFAULT 0, PAID_TO_DATE REAL NOT NULL DEFAULT 0)" }; }
		}

		/// <summary>Starts the totals of a new item at zero.</summary>
		public void Add(string contract, string contractItem)
		{
			Hashtable values = new Hashtable();
			values["CONTRACT"] = contract;
			values["CONTRACT_ITEM"] = contractItem;
			Write("CONTRACT_ITEM_DERIVED", QueryType.Insert, values, "");
		}
	}
}
