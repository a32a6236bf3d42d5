namespace VelreLor.AccountingCore.Entities
{
	/// <summary>The Job Cost controls of Master.JCM.</summary>
	public class JobCostControls : IJCCostControls
	{
		/// <summary>Commitments are committed to Job Cost as they are entered.</summary>
		public bool AutoCommit { get; set; }

		/// <summary>The job used where none is given.</summary>
		public string DefaultJob { get; set; }

		public string LastBatch { get; set; }
	
		public int SubcontractDesignType { get; set; }

		public string SubcontractDesign { get; set; }

		public int PurchaseOrderDesignType { get; set; }

		public string PurchaseOrderDesign { get; set; }

		public int SubcontractCommitmentCODesignType { get; set; }

		public string SubcontractCommitmentCODesign { get; set; }

		public int PurchaseOrderCommitmentCODesignType { get; set; }

		public string PurchaseOrderCommitmentCODesign { get; set; }

		public int ChangeOrderDesignType { get; set; }

		public string ChangeOrderDesign { get; set; }
	}
}
