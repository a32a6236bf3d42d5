namespace VelreLor.Accounting.Sales
{
	/// <summary>
	/// A company's Canadian EFT settings, handed in by the program that writes the EFT file. Load reads
	/// them from where that program keeps them.
	/// </summary>
	public interface ICanadianEFTSettings
	{
		void Load();

		string CompanyName { get; }

		/// <summary>The ten-character originator ID.</summary>
		string OriginatorsID { get; }

		int DestinationDataCentre { get; }

		/// <summary>0 when not set.</summary>
		int ReturnsInstitutionID { get; }

		/// <summary>0 when not set.</summary>
		int ReturnsBranchRoutingNumber { get; }

		/// <summary>Empty when not set.</summary>
		string ReturnsAccountNumber { get; }

		/// <summary>0 when not set.</summary>
		int SettlementInstitutionID { get; }

		/// <summary>0 when not set.</summary>
		int SettlementBranchRoutingNumber { get; }

		/// <summary>The settlement account indicator; 0 when no settlement account is used.</summary>
		int SettlementAccountNumber { get; }

		bool IncludeItemTrace { get; }

		bool IncludeOptionalHardReturn { get; }

		/// <summary>The transaction type of a payment that gives none.</summary>
		ushort DefaultTransactionType { get; }
	}
}
