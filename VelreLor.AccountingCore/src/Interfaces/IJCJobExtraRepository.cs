namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The extras of the jobs of Master.JCM.</summary>
	public interface IJCJobExtraRepository
	{
		bool Exists(string job, string extra);
	}
}
