/*
 * Contract to check a data row against a target table using transform information.
 */
using System.Data;

namespace Sage.Business.Transportation
{
	public interface IRowChecker
	{
		void CheckRow(DataRow row, DataTable targetTable, ITransformInformation information);
	}
}
