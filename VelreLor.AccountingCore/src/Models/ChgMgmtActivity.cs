/*
 * Holds one change-management activity as plain settable values: its job, cost code, category,
 * amounts, activity type and contract line. Its message container is created up front, so
 * processing can add messages without a null check.
 */
using System;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Enums;

namespace VelreLor.AccountingCore.Models
{
	/// <summary>One activity of a change-management document, and the messages processing gave about it.</summary>
	public class ChgMgmtActivity
	{
		public ChgMgmtActivity()
		{
			WarningsAndInformation = new MessageContainer();
		}

		public string ChangeMgmtRef1 { get; set; }
		public string ChangeMgmtRef2 { get; set; }
		public string ChangeMgmtURL { get; set; }
		public string Job { get; set; }
		public string Extra { get; set; }
		public string CostCode { get; set; }
		public string Category { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Nullable, so an activity may carry no transaction date.
		/// </summary>
		public DateTime? TransactionDate { get; set; }
		public double Units { get; set; }
		public double UnitCost { get; set; }
		public double Amount { get; set; }
		public ChangeMgmtActType ActivityType { get; set; }
		public string Contract { get; set; }
		public string ContractItem { get; set; }
		public ContractLine.CNPriceType ContractPriceType { get; set; }
		/// <summary>
		/// Only the constructor sets this, so callers can add to it but can't replace it.
		/// </summary>
		public MessageContainer WarningsAndInformation { get; private set; }
	}
}
