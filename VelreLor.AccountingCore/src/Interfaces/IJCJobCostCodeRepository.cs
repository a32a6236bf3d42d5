using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The cost codes of the jobs of Master.JCM, and the standard cost codes they are made from.</summary>
	public interface IJCJobCostCodeRepository
	{
		/// <summary>The job's cost code; null when it isn't set up.</summary>
		JCJobCostCode Get(JCJobCostCodeKey key);

		void Add(JCJobCostCode costCode);

		/// <summary>The description of the standard cost code; null when there is no such cost code.</summary>
		string GetStandardDescription(string costCode);
	}
}
