/*
 * Settable counters of target tables processed and of target rows and fields processed or skipped.
 */
namespace Sage.Business.Transportation
{
	public interface IStatistics
	{
		int TotalProcessedTargetRows { get; set; }
		int TotalSkippedTargetRows { get; set; }
		int TotalTargetTablesProcessed { get; set; }
		int TotalProcessedTargetFields { get; set; }
		int TotalSkippedTargetFields { get; set; }	
	}
}
