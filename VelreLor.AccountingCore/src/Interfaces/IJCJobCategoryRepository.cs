using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The categories of the jobs' cost codes of Master.JCM, and the standard categories.</summary>
	public interface IJCJobCategoryRepository
	{
		/// <summary>The category; null when it isn't set up.</summary>
		JCJobCategory Get(JCJobCategoryKey key);

		void Add(JCJobCategory category);

		/// <summary>The description of the standard category; null when there is no such category.</summary>
		string GetStandardDescription(string category);
	}
}
