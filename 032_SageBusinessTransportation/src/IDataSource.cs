/*
 * Contracts for a data source with display and database names, and for a provider of instruction
 * texts, a map string and migration sources.
 */
using System.Collections.Generic;
using Sage.Data.AOF;

namespace Sage.Business.Transportation
{
	public interface IDataSource
	{
		string DisplayName { get; }
		string DatabaseName { get; }
	}

	public interface IDataSourceProvider
	{
		string InitialInstructions { get; }
		string MigrationInstructions { get; }
		string ReportingInstructions { get; }
		List<IDataSource> MigrationSources { get; }
		string Map { get; }
	}

}
