namespace VelreLor.AccountingCore.Entities
{
	/// <summary>The commitment report designs of the Job Cost controls (Master.JCM): each design with its type (2: a Crystal report).</summary>
	public interface IJCCostControls
	{
		int SubcontractDesignType { get; }

		string SubcontractDesign { get; }

		int PurchaseOrderDesignType { get; }

		string PurchaseOrderDesign { get; }

		int SubcontractCommitmentCODesignType { get; }

		string SubcontractCommitmentCODesign { get; }

		int PurchaseOrderCommitmentCODesignType { get; }

		string PurchaseOrderCommitmentCODesign { get; }

		int ChangeOrderDesignType { get; }

		string ChangeOrderDesign { get; }
	}
}
