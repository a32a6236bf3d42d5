/*
 * Reads, checks and inserts contract items in the CONTRACT_ITEM table, where each item is keyed by
 * its contract and item code. GetItems maps every row of one contract into an item, Exists tests
 * one contract/item pair, and Add writes an item. Flags and small codes are kept in INTEGER
 * columns and converted back on read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The items of the active contracts of Active.CNC.</summary>
	public class CNContractItemRepository : DataFileRepository, ICNContractItemRepository
	{
		protected override string[] Records
		{
			get
			{
				return new[]
				{
					"CONTRACT_ITEM (CONTRACT TEXT, CONTRACT_ITEM TEXT, DESCRIPTION TEXT, JOB TEXT, EXTRA TEXT, CUSTOMER TEXT, STATUS INTEGER, " +
					"BILLING_TYPE INTEGER, FORMAT TEXT, TAXABLE INTEGER, UNIT_PRICE REAL, ORIGIN INTEGER)"
				};
			}
		}

		public List<CNContractItem> GetItems(string contract)
		{
			List<CNContractItem> items = new List<CNContractItem>();
			// Items come back in the order the scan returns them; a contract with no items yields
			// an empty list, not null.
			foreach (DataRow row in Scan("CONTRACT_ITEM", "CONTRACT = __contract", "__contract", contract).Rows)
			{
				items.Add(new CNContractItem
				{
					Contract = Text(row, "CONTRACT"),
					ContractItem = Text(row, "CONTRACT_ITEM"),
					Description = Text(row, "DESCRIPTION"),
					Job = Text(row, "JOB"),
					Extra = Text(row, "EXTRA"),
					Customer = Text(row, "CUSTOMER"),
					Status = Convert.ToInt16(row["STATUS"]),
					BillingType = Convert.ToInt16(row["BILLING_TYPE"]),
					Format = Text(row, "FORMAT"),
					Taxable = Convert.ToInt32(row["TAXABLE"]) != 0,
					UnitPrice = Convert.ToDouble(row["UNIT_PRICE"]),
					Origin = Convert.ToInt16(row["ORIGIN"])
				});
			}
			return items;
		}

		public bool Exists(string contract, string contractItem)
		{
			return Scan("CONTRACT_ITEM", "CONTRACT = __contract AND CONTRACT_ITEM = __item", "__contract", contract, "__item", contractItem).Rows.Count > 0;
		}

		public void Add(CNContractItem item)
		{
			Hashtable values = new Hashtable();
			// Contract and item code are written as given, while the other text fields turn null
			// into empty text.
			values["CONTRACT"] = item.Contract;
			values["CONTRACT_ITEM"] = item.ContractItem;
			values["DESCRIPTION"] = item.Description ?? "";
			values["JOB"] = item.Job ?? "";
			values["EXTRA"] = item.Extra ?? "";
			values["CUSTOMER"] = item.Customer ?? "";
			values["STATUS"] = item.Status;
			values["BILLING_TYPE"] = item.BillingType;
			values["FORMAT"] = item.Format ?? "";
			values["TAXABLE"] = item.Taxable ? 1 : 0;
			values["UNIT_PRICE"] = item.UnitPrice;
			values["ORIGIN"] = item.Origin;
			Write("CONTRACT_ITEM", QueryType.Insert, values, "");
		}
	}
}
