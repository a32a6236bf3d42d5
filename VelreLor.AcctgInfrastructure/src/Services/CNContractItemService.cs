/*
 * Adds and lists contract items. AddContractItem checks the contract and the description, then
 * picks a new item code or checks the given one. It fills a missing job, extra and customer from
 * the contract record and checks that each value that is set exists. It then inserts the item as
 * proposed and adds its totals row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AcctgInfrastructure.Repositories;

namespace VelreLor.AcctgInfrastructure.Services
{
	/// <summary>
	/// Adds items to active contracts (Active.CNC, with their totals in Active.CNA) and lists them. An item
	/// takes its contract's job, extra and customer unless it names its own, which must exist.
	/// </summary>
	public class CNContractItemService
	{
		/// <summary>The status of a new item: proposed.</summary>
		public const short ProposedStatus = 1;

		private readonly JCMasterRepository _jobCostMaster;
		private readonly JCJobExtraRepository _extras;
		private readonly JobAllFieldsRepository _jobs;
		private readonly CNContractRepository _contracts;
		private readonly CNContractItemRepository _items;
		private readonly CNContractItemDerivedRepository _derived;
		private readonly ARMasterRepository _customers;

		public CNContractItemService(JCMasterRepository jobCostMaster, JCJobExtraRepository extras, JobAllFieldsRepository jobs, CNContractRepository contracts,
			CNContractItemRepository items, CNContractItemDerivedRepository derived, ARMasterRepository customers)
		{
			_jobCostMaster = jobCostMaster;
			_extras = extras;
			_jobs = jobs;
			_contracts = contracts;
			_items = items;
			_derived = derived;
			_customers = customers;
		}

		public void AddContractItem(string contract, string contractItem, string description, string job, string extra, string customer,
			short billingType, string format, bool taxable, double unitPrice, short origin)
		{
			if (string.IsNullOrEmpty(contract))
			{
				throw new ArgumentException("A contract is required.");
			}
			DataRow record = _contracts.Get(contract);
			if (record == null)
			{
				throw new ArgumentException("The contract " + contract + " does not exist.");
			}
			if (string.IsNullOrWhiteSpace(description))
			{
				throw new ArgumentException("A description of the contract item is required.");
			}
			// The item list is read once and used both to number a new item and to reject a
			// duplicate code.
			List<CNContractItem> items = _items.GetItems(contract);
			if (string.IsNullOrEmpty(contractItem))
			{
				// Non-numeric codes count as 0, so with items "1", "7" and "A" the next code is 8;
				// with no items it is 1.
				int last = items.Select(i => { int n; return int.TryParse(i.ContractItem, out n) ? n : 0; }).DefaultIfEmpty(0).Max();
				contractItem = (last + 1).ToString();
			}
			else if (items.Any(i => i.ContractItem == contractItem))
			{
				throw new ArgumentException("The item " + contractItem + " of contract " + contract + " already exists.");
			}

			if (string.IsNullOrEmpty(job))
			{
				// Job and extra go as a pair: when no job is given, the contract's job is used and
				// its extra fills a missing extra; a given job never takes the contract's extra.
				job = Convert.ToString(record["JOB"]);
				extra = string.IsNullOrEmpty(extra) ? Convert.ToString(record["EXTRA"]) : extra;
			}
			if (!string.IsNullOrEmpty(job) && !_jobs.Exists(job))
			{
				throw new ArgumentException("The job " + job + " does not exist.");
			}
			// The extra is checked under the job, so an extra given while the job stays empty is
			// looked up under an empty job.
			if (!string.IsNullOrEmpty(extra) && !_extras.Exists(job, extra))
			{
				throw new ArgumentException("The extra " + extra + " does not exist on job " + job + ".");
			}
			if (string.IsNullOrEmpty(customer))
			{
				// If the contract has no customer either, the item gets none and the existence
				// check is skipped.
				customer = Convert.ToString(record["CUSTOMER"]);
			}
			if (!string.IsNullOrEmpty(customer) && !_customers.CustomerExists(customer))
			{
				throw new ArgumentException("The customer " + customer + " does not exist.");
			}

			_items.Add(new CNContractItem
			{
				Contract = contract,
				ContractItem = contractItem,
				Description = description,
				Job = job,
				Extra = extra,
				Customer = customer,
				Status = ProposedStatus,
				BillingType = billingType,
				Format = format,
				Taxable = taxable,
				UnitPrice = unitPrice,
				Origin = origin
			});
			// The totals row is added after the item, under the same contract and item code,
			// including a generated one.
			_derived.Add(contract, contractItem);
		}

		public List<CNContractItem> GetContractItems(string contract)
		{
			return _items.GetItems(contract);
		}
	}
}
