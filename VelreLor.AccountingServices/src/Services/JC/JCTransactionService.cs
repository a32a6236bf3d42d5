/*
 * Turns change-management activities into Job Cost transaction records in two passes: Validate
 * checks and completes each activity, then Add writes one record per activity into a batch.
 * Validate uses IJCCostCodeService to settle job, extra, cost code and category, adding missing
 * standard ones, and it checks contract items for schedule-of-values changes. PostBatch later
 * copies a batch's records, marked posted, into the current .JCT file and deletes them from the
 * source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sage.Business.ELNETIA.JobCost;
using VelreLor.Accounting;
using VelreLor.AccountingCore;
using VelreLor.AccountingCore.Enums;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingCore.Models;
using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.DatabaseConnection.Pervasive;

namespace VelreLor.AccountingServices.Services.JC
{
	/// <summary>
	/// Makes Job Cost transactions (a .JCT file's TRANSACTION records) from change-management activity: each
	/// activity's job, extra, cost code and category must be valid (missing cost codes and categories are added
	/// from the standard ones), and a schedule-of-values change needs an existing contract item.
	/// </summary>
	public class JCTransactionService : IJCTransactionService
	{
		private readonly Lazy<IPervasiveConnect> _connection;
		private readonly IJCTransactionRepository _transactions;
		private readonly IJCMasterRepository _master;
		private readonly IJCJobExtraRepository _extras;
		private readonly IJCJobCostCodeRepository _jobCostCodes;
		private readonly IJCJobCategoryRepository _jobCategories;
		private readonly Lazy<ICNContractItemRepository> _contractItems;
		private readonly IJCCostCodeService _costCodes;
		private readonly IJCTBatchService _batches;
		private readonly ICustomDescriptionsRepository _descriptions;

		public JCTransactionService(Lazy<IPervasiveConnect> connection, IJCTransactionRepository transactions, IJCMasterRepository master,
			IJCJobExtraRepository extras, IJCJobCostCodeRepository jobCostCodes, IJCJobCategoryRepository jobCategories,
			Lazy<ICNContractItemRepository> contractItems, IJCCostCodeService costCodes, IJCTBatchService batches, ICustomDescriptionsRepository descriptions)
		{
			_connection = connection;
			_transactions = transactions;
			_master = master;
			_extras = extras;
			_jobCostCodes = jobCostCodes;
			_jobCategories = jobCategories;
			_contractItems = contractItems;
			_costCodes = costCodes;
			_batches = batches;
			_descriptions = descriptions;
		}

		public void Validate(ChangeManagement changeManagement)
		{
			// line counts from 1 in list order, matching the LINE numbers Add assigns, so an
			// exception's line refers to the same activity.
			int line = 0;
			foreach (ChgMgmtActivity activity in changeManagement.ChgMgmtActivities)
			{
				line++;
				string job = activity.Job, extra = activity.Extra, costCode = activity.CostCode;
				IList<string> created = new List<string>();
				// GetValidCategory resets the service's messages, so the messages read below
				// belong to this activity alone. The first failing activity stops the loop, and
				// anything added for earlier activities stays.
				if (!_costCodes.GetValidCategory(ref job, ref extra, ref costCode, activity.Category, ref created, true))
				{
					throw new JCTranException(line, string.Join(" ", _costCodes.ErrorMessages));
				}
				// Written back because the default job may have replaced an empty job, and a null
				// extra comes back as "".
				activity.Job = job;
				activity.Extra = extra;
				foreach (string information in _costCodes.InformationMessages)
				{
					activity.WarningsAndInformation.Add(Message.MessageLevelEnum.Information, information);
				}
				// OR-ed so that the flag stays set once any activity has added something.
				changeManagement.JCCostCodeCategoryAdded |= created.Count > 0;

				if (IsScheduleOfValuesChange(activity.ActivityType))
				{
					string term = _descriptions.ReplaceCustomDescriptions("[303I] [304I]");
					if (string.IsNullOrEmpty(activity.Contract) || string.IsNullOrEmpty(activity.ContractItem))
					{
						throw new JCTranException(line, "A schedule of values change needs a " + term + ".");
					}
					if (_contractItems.Value == null)
					{
						throw new JCTranException(line, "Contracts is not installed, so no schedule of values change can be made.");
					}
					if (!_contractItems.Value.Exists(activity.Contract, activity.ContractItem))
					{
						throw new JCTranException(line, term + " " + activity.Contract + " " + activity.ContractItem + " does not exist.");
					}
				}
				// A zero amount is derived from units times unit cost, rounded to cents: 10 units
				// at 7.25 give 72.50. The warning below fires only when both stay zero, so 5 units
				// at a zero cost pass without one.
				if (activity.Amount == 0)
				{
					activity.Amount = Math.Round(activity.Units * activity.UnitCost, 2);
				}
				if (activity.Amount == 0 && activity.Units == 0)
				{
					activity.WarningsAndInformation.Add(Message.MessageLevelEnum.Warning, "Line " + line + " has neither units nor an amount.");
				}
				activity.TransactionDate = activity.TransactionDate ?? DateTime.Today;
			}
		}

		public void Add(ChangeManagement changeManagement, string batch)
		{
			int line = 0;
			foreach (ChgMgmtActivity activity in changeManagement.ChgMgmtActivities)
			{
				// Each activity becomes one record numbered from 1. Nulls become "", enums are
				// stored as their int values, and the cost code is stored as PHASE.
				Hashtable values = new Hashtable();
				values["BATCH"] = batch;
				values["LINE"] = ++line;
				values["JOB"] = activity.Job;
				values["EXTRA"] = activity.Extra ?? "";
				values["PHASE"] = activity.CostCode;
				values["CATEGORY"] = activity.Category;
				values["TRANSACTION_TYPE"] = (int)activity.ActivityType;
				// Stored as yyyy-MM-dd text, falling back to today for activities without a date.
				values["DATE"] = (activity.TransactionDate ?? DateTime.Today).ToString("yyyy-MM-dd");
				values["DESCRIPTION"] = activity.Description ?? "";
				values["UNITS"] = activity.Units;
				values["UNIT_COST"] = activity.UnitCost;
				values["AMOUNT"] = activity.Amount;
				values["CONTRACT"] = activity.Contract ?? "";
				values["CONTRACT_ITEM"] = activity.ContractItem ?? "";
				values["PRICE_TYPE"] = (int)activity.ContractPriceType;
				values["CM_REF1"] = activity.ChangeMgmtRef1 ?? "";
				values["CM_REF2"] = activity.ChangeMgmtRef2 ?? "";
				values["CM_URL"] = activity.ChangeMgmtURL ?? "";
				_transactions.Add(values);
			}
		}

		public List<Hashtable> PostBatch(string batch, string currentFileName)
		{
			// A null or empty name means "current", and the name is upper-cased for the
			// file-number lookup: "jobs" looks up JOBS.JCT.
			string file = (string.IsNullOrEmpty(currentFileName) ? "current" : currentFileName) + ".JCT";
			List<Hashtable> transactions = _transactions.GetBatch(batch);
			using (JCTransactionRepository current = new JCTransactionRepository())
			{
				current.OpenSession(_connection.Value.dataFolder, _connection.Value.GetFileNum(file.ToUpperInvariant()));
				foreach (Hashtable transaction in transactions)
				{
					// POSTED is set on the same hashtables that are returned, so the caller
					// receives them marked as posted.
					transaction["POSTED"] = 1;
					current.Add(transaction);
				}
			}
			// Runs after the session is disposed and only when every record was added; an
			// exception above leaves the batch in the source file.
			_transactions.DeleteBatch(batch);
			return transactions;
		}

		/// <summary>
		/// Four activity types count as schedule-of-values changes, including the pending variants
		/// 2 and 3.
		/// </summary>
		private static bool IsScheduleOfValuesChange(ChangeMgmtActType type)
		{
			return type == ChangeMgmtActType.PendingScheduleValueChange || type == ChangeMgmtActType.ApprovedScheduleValueChange
				|| type == ChangeMgmtActType.PendingScheduleValueChange2 || type == ChangeMgmtActType.PendingScheduleValueChange3;
		}
	}
}
