/*
 * Checks that a job, its extra, a cost code and optionally a category exist, and when allowed
 * copies a missing cost code or category onto the job from the standard list with its standard
 * description. Every public method first replaces the three message lists, then works through
 * ValidCategory, ValidCostCode and ValidJob, each level checking the one below it before its own.
 * Results come back as a boolean plus messages. The Create methods also check the add right first
 * and turn an entry that is already on the job into a warning.
 */
using System.Collections.Generic;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces;

namespace VelreLor.AccountingServices.Services.JC
{
	/// <summary>
	/// Checks a job's cost codes and categories and adds missing ones from the standard cost codes and
	/// categories of Master.JCM. A job left empty is the Job Cost controls' default job. Problems are
	/// reported in the messages, not thrown.
	/// </summary>
	public class JCCostCodeService : IJCCostCodeService
	{
		/// <summary>The right to add cost codes and categories to a job.</summary>
		public const string AddCostCodeTask = "JC > Allow Adding Cost Codes and Categories";

		private readonly IJCMasterRepository _master;
		private readonly IJobAllFieldsRepository _jobs;
		private readonly IJCJobExtraRepository _extras;
		private readonly IJCJobCostCodeRepository _costCodes;
		private readonly IJCJobCategoryRepository _categories;

		public JCCostCodeService(IJCMasterRepository master, IJobAllFieldsRepository jobs, IJCJobExtraRepository extras,
			IJCJobCostCodeRepository costCodes, IJCJobCategoryRepository categories)
		{
			_master = master;
			_jobs = jobs;
			_extras = extras;
			_costCodes = costCodes;
			_categories = categories;
			ErrorMessages = new List<string>();
			WarningMessages = new List<string>();
			InformationMessages = new List<string>();
		}

		public IList<string> ErrorMessages { get; private set; }

		public IList<string> WarningMessages { get; private set; }

		public IList<string> InformationMessages { get; private set; }

		/// <summary>
		/// Adds the cost code if it is missing. The warning appears only when the right check
		/// passed, the cost code is valid and nothing was added, which means the cost code was
		/// already on the job.
		/// </summary>
		public void CreateCostCode(ref string job, ref string extra, string costCode, ITaskSecurityService taskSecurity)
		{
			Reset();
			IList<string> created = new List<string>();
			if (MayAdd(taskSecurity) && ValidCostCode(ref job, ref extra, costCode, created, true) && created.Count == 0)
			{
				WarningMessages.Add(string.Format("Cost code {0} already exists on job {1}.", costCode, job));
			}
		}

		public void CreateCostCodeAndCategory(ref string job, ref string extra, ref string costCode, string category, ITaskSecurityService taskSecurity)
		{
			Reset();
			IList<string> created = new List<string>();
			if (!MayAdd(taskSecurity))
			{
				return;
			}
			// With no category only the cost code is handled; otherwise ValidCategory also
			// validates the cost code first, and may add it.
			bool valid = string.IsNullOrEmpty(category)
				? ValidCostCode(ref job, ref extra, costCode, created, true)
				: ValidCategory(ref job, ref extra, ref costCode, category, created, true);
			if (valid && created.Count == 0)
			{
				// Replace removes the double space left by an empty category: cost code 100 with
				// category "" gives "Cost code 100  already exists on job J1." and becomes "Cost
				// code 100 already exists on job J1."
				WarningMessages.Add(string.Format("Cost code {0} {1} already exists on job {2}.", costCode, category, job).Replace("  ", " "));
			}
		}

		/// <summary>
		/// Whatever this call creates is appended to the caller's list without clearing it, so
		/// entries from earlier calls stay.
		/// </summary>
		public bool GetValidCostCode(ref string job, ref string extra, string costCode, ref IList<string> created, bool addMissing)
		{
			Reset();
			return ValidCostCode(ref job, ref extra, costCode, created, addMissing);
		}

		public bool GetValidCategory(ref string job, ref string extra, ref string costCode, string category, ref IList<string> created, bool addMissing)
		{
			Reset();
			return ValidCategory(ref job, ref extra, ref costCode, category, created, addMissing);
		}

		/// <summary>
		/// Assigns fresh lists instead of clearing the old ones, so a list a caller took from a
		/// property earlier keeps the previous call's messages.
		/// </summary>
		private void Reset()
		{
			ErrorMessages = new List<string>();
			WarningMessages = new List<string>();
			InformationMessages = new List<string>();
		}

		/// <summary>
		/// A null security service counts as no access.
		/// </summary>
		private bool MayAdd(ITaskSecurityService taskSecurity)
		{
			if (taskSecurity != null && taskSecurity.AccessAllowed(AddCostCodeTask))
			{
				return true;
			}
			ErrorMessages.Add("The user does not have access to " + AddCostCodeTask + ".");
			return false;
		}

		/// <summary>
		/// An empty job falls back to the default job of the Job Cost controls, and a null extra
		/// becomes "". The ref arguments therefore come back normalized even when validation then
		/// fails. An empty extra is not looked up; a non-empty one must exist on the job.
		/// </summary>
		private bool ValidJob(ref string job, ref string extra)
		{
			if (string.IsNullOrEmpty(job))
			{
				job = _master.GetJobCostControls().DefaultJob;
			}
			extra = extra ?? "";
			if (string.IsNullOrEmpty(job))
			{
				ErrorMessages.Add("A job is required.");
				return false;
			}
			if (!_jobs.Exists(job))
			{
				ErrorMessages.Add(string.Format("Job {0} does not exist.", job));
				return false;
			}
			if (extra.Length > 0 && !_extras.Exists(job, extra))
			{
				ErrorMessages.Add(string.Format("Extra {0} does not exist on job {1}.", extra, job));
				return false;
			}
			return true;
		}

		/// <summary>
		/// A cost code already on the job passes without anything being added. A missing one fails
		/// when addMissing is false; otherwise it is added only if GetStandardDescription finds it,
		/// and a null description means it is not standard.
		/// </summary>
		private bool ValidCostCode(ref string job, ref string extra, string costCode, IList<string> created, bool addMissing)
		{
			if (!ValidJob(ref job, ref extra))
			{
				return false;
			}
			if (string.IsNullOrEmpty(costCode))
			{
				ErrorMessages.Add("A cost code is required.");
				return false;
			}
			if (_costCodes.Get(new JCJobCostCodeKey { Job = job, Extra = extra, CostCode = costCode }) != null)
			{
				return true;
			}
			if (!addMissing)
			{
				ErrorMessages.Add(string.Format("Cost code {0} is not set up on job {1}.", costCode, job));
				return false;
			}
			string description = _costCodes.GetStandardDescription(costCode);
			if (description == null)
			{
				ErrorMessages.Add(string.Format("Cost code {0} is not a standard cost code.", costCode));
				return false;
			}
			_costCodes.Add(new JCJobCostCode { Job = job, Extra = extra, CostCode = costCode, Description = description });
			// created records what this call added, which is how the Create methods tell an added
			// entry from one already present.
			created.Add(costCode);
			InformationMessages.Add(string.Format("Cost code {0} was added to job {1}.", costCode, job));
			return true;
		}

		/// <summary>
		/// The cost code is settled first, so with addMissing true one call can add both. A cost
		/// code added there stays even when the category step then fails.
		/// </summary>
		private bool ValidCategory(ref string job, ref string extra, ref string costCode, string category, IList<string> created, bool addMissing)
		{
			if (!ValidCostCode(ref job, ref extra, costCode, created, addMissing))
			{
				return false;
			}
			if (string.IsNullOrEmpty(category))
			{
				ErrorMessages.Add("A category is required.");
				return false;
			}
			if (_categories.Get(new JCJobCategoryKey { Job = job, Extra = extra, CostCode = costCode, Category = category }) != null)
			{
				return true;
			}
			if (!addMissing)
			{
				ErrorMessages.Add(string.Format("Category {0} is not set up on cost code {1} of job {2}.", category, costCode, job));
				return false;
			}
			string description = _categories.GetStandardDescription(category);
			if (description == null)
			{
				ErrorMessages.Add(string.Format("Category {0} is not a standard category.", category));
				return false;
			}
			_categories.Add(new JCJobCategory { Job = job, Extra = extra, CostCode = costCode, Category = category, Description = description });
			// A category goes into created as its cost code and category joined by a space, for
			// example "100 20", alongside plain cost codes.
			created.Add(costCode + " " + category);
			InformationMessages.Add(string.Format("Category {0} was added to cost code {1} of job {2}.", category, costCode, job));
			return true;
		}
	}
}
