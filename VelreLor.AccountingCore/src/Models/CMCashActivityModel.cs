using System.Collections.Generic;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingCore.Models
{
	/// <summary>The Cash Management activity of one batch from one application.</summary>
	public class CMCashActivityModel
	{
		public CMCashActivityModel()
		{
			CMTranEntries = new List<CMTransactionModel>();
		}

		public List<CMTransactionModel> CMTranEntries { get; private set; }
		public string Batch { get; set; }
		public CMAppOfOrigin AppOfOrigin { get; set; }
	}
}
