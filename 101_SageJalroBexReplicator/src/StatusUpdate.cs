/*
 * Tracks one table's replication progress in its Table_Status record. The constructor marks it
 * running with a start time, and TotalSteps and CurrentStep report progress. Disposal marks it
 * complete unless Failed was called first. Every change goes through Upsert, which the CurrentStep
 * setter throttles.
 */
using System;

using Sage.GeneratedORM.Replicator;

namespace Sage.JalroBex.Replicator
{
	public class StatusUpdate : IDisposable
	{
		#region Constructor

		public StatusUpdate(Table_Setting table)
		{
			tableStatus = table.TableStatus;
			SetTableStatus(ProgressState.Running, null, null, DateTime.Now, null, null);
		}

		#endregion //Constructor

		#region Properties
		/// <summary>
		/// Read only after the setter has run; the constructor leaves TotalSteps null, so Value
		/// would throw.
		/// </summary>
		public Int64 TotalSteps
		{
			get
			{
				return tableStatus.TotalSteps.Value;
			}
			set
			{
				if (tableStatus != null)
				{
					tableStatus.TotalSteps = value;
					if (tableStatus.TotalSteps == 0)
						tableStatus.TotalSteps = 1;
					tableStatus.CurrentStep = 0;

					// Limits Upsert calls to about a thousand per run: 25000 steps gives an
					// increment of 25, and fewer than 1000 steps gives 1.
					updateIncrement = value / 1000;
					if (updateIncrement == 0)
						updateIncrement = 1;

					Upsert();
				}
			}
		}

		public Int64 CurrentStep
		{
			get
			{
				return tableStatus.CurrentStep.Value;
			}
			set
			{
				tableStatus.CurrentStep = value;
				// With an increment of 25, steps 25, 50, 75 and so on, plus the last step, trigger
				// Upsert.
				if (value % updateIncrement == 0 || value == tableStatus.TotalSteps)
				{
					Upsert();
				}
			}
		}
		#endregion //Properties

		#region Methods
		public void Dispose()
		{
			if (!failed)
				SetTableStatus(ProgressState.Complete, null, null, null, DateTime.Now, null);
		}

		public void Failed(string why)
		{
			SetTableStatus(ProgressState.Error, null, null, null, DateTime.Now, why);
			failed = true;
		}

		private void SetTableStatus(ProgressState status, int? currentStep, int? totalSteps, DateTime? startTime, DateTime? endTime, string info)
		{
			if (tableStatus != null)
			{
				tableStatus.Status = status;
				tableStatus.CurrentStep = currentStep;
				tableStatus.TotalSteps = totalSteps;
				if (startTime != null)
					tableStatus.StartTime = startTime;
				tableStatus.EndTime = endTime;
				tableStatus.Information = info;
				Upsert();
			}
		}

		private void Upsert()
		{
		}

		#endregion //Methods

		#region Attributes
		Table_Status	tableStatus;
		bool			failed;
		public Int64	updateIncrement = 1;
		#endregion //Attributes
	}
}
