/*
 * Describes time one employee worked on a date within a pay period, pointing by identifier to job,
 * subjob, cost code, category, pay type and certification; with no constructor, callers set
 * properties one by one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>Time an employee worked, to be posted to payroll.</summary>
	[DataContract]
	public class TimeEntry
	{
		[DataMember] public string EmployeeUniqueIdentifier { get; set; }
		[DataMember] public DateTime PeriodEndDate { get; set; }
		[DataMember] public DateTime WorkDate { get; set; }
		[DataMember] public string JobUniqueIdentifier { get; set; }
		[DataMember] public string SubJobUniqueIdentifier { get; set; }
		[DataMember] public string CostCodeUniqueIdentifier { get; set; }
		[DataMember] public string CategoryUniqueIdentifier { get; set; }
		[DataMember] public string PayTypeUniqueIdentifier { get; set; }
		/// <summary>
		/// These quantity members are nullable, and nothing here enforces which are filled or that
		/// they agree.
		/// </summary>
		[DataMember] public decimal? Hours { get; set; }
		[DataMember] public DateTime? WorkStart { get; set; }
		[DataMember] public DateTime? WorkEnd { get; set; }
		[DataMember] public decimal? Units { get; set; }
		[DataMember] public decimal? UnitCost { get; set; }
		[DataMember] public decimal? Amount { get; set; }
		[DataMember] public bool Certified { get; set; }
		[DataMember] public string CertificationUniqueIdentifier { get; set; }
		/// <summary>
		/// The initializer only runs under new; a DataContractSerializer skips it when
		/// deserializing, so Notes may still be null.
		/// </summary>
		[DataMember] public List<Note> Notes { get; set; } = new List<Note>();
	}
}
