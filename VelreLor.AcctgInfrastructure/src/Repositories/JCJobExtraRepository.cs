/*
 * Tells whether a job has a given extra: true as soon as any row of the EXTRA table matches both
 * the job and the extra.
 */
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The extras of the jobs of Master.JCM.</summary>
	public class JCJobExtraRepository : DataFileRepository, IJCJobExtraRepository
	{
		protected override string[] Records
		{
			get { return new[] { "EXTRA (JOB TEXT, EXTRA TEXT, DESCRIPTION TEXT)" }; }
		}

		public bool Exists(string job, string extra)
		{
			return Scan("EXTRA", "JOB = __job AND EXTRA = __extra", "__job", job, "__extra", extra).Rows.Count > 0;
		}
	}
}
