/*
 * Context given to transformers and row checkers: connections, current source and target rows,
 * target field, source query, target tables by name and settable run-time parameters.
 */
using System.Data;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.Transportation
{
	public interface ITransformInformation
	{
		IConnectionInfo SourceConnection { get; }
		IConnectionInfo CurrentTargetConnection { get; }
		DataRow CurrentSourceRow { get; }
		DataRow CurrentTargetRow { get; }
		string TargetFieldName { get; }
		string SourceQuery { get; }
		string[] GetSourceFieldNames();
		DataTable GetTargetTable(string table);
		WorkingSet RunTimeParameters { get; set; }
	}
}
