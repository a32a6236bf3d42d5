namespace VelreLor.AccountingCore.Entities
{
	/// <summary>A line of a contract.</summary>
	public class ContractLine
	{
		/// <summary>How a contract item's price is kept: in total, or apart by cost type.</summary>
		public enum CNPriceType
		{
			Total = 1,
			SeparateLabor = 2,
			SeparateMaterial = 3,
			SeparateSubcontract = 4,
			SeparateEquipment = 5,
			SeparateOverhead = 6,
			SeparateOther = 7
		}
	}
}
