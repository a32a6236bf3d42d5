/*
 * Records units of work done on a cost code of a job, and optionally a subjob, on one work date,
 * with notes attached.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>Units of work done on a cost code of a job.</summary>
	[DataContract]
	public class ProductionUnit
	{
		/// <summary>
		/// The notes list is stored by reference, not copied, so later changes to the caller's list
		/// show in this object.
		/// </summary>
		public ProductionUnit(string jobUniqueIdentifier, string subJobUniqueIdentifier, string costCodeUniqueIdentifier, string description, DateTime workDate, decimal units, List<Note> notes)
		{
			JobUniqueIdentifier = jobUniqueIdentifier;
			SubJobUniqueIdentifier = subJobUniqueIdentifier;
			CostCodeUniqueIdentifier = costCodeUniqueIdentifier;
			Description = description;
			WorkDate = workDate;
			Units = units;
			Notes = notes;
		}

		[DataMember]
		public string JobUniqueIdentifier { get; set; }

		[DataMember]
		public string SubJobUniqueIdentifier { get; set; }

		[DataMember]
		public string CostCodeUniqueIdentifier { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public DateTime WorkDate { get; set; }

		[DataMember]
		public decimal Units { get; set; }

		/// <summary>
		/// Unlike TimeEntry there is no initializer, so Notes is null whenever null is passed.
		/// </summary>
		[DataMember]
		public List<Note> Notes { get; set; }
	}
}
