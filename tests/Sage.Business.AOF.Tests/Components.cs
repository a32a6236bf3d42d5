/*
 * Registers the test components in the Components metadata and writes the entity operations once,
 * before the fixtures of this namespace run, then deletes the data folder after all of them
 * finish. The component classes implement column hooks: prefill, read-only check, valid-value
 * check and validation. Static fields record the calls so that tests can read them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NUnit.Framework;
using Sage.AOF;

namespace Sage.Business.AOF.Tests
{
	/// <summary>Writes the Components metadata that names the test components below.</summary>
	[SetUpFixture]
	public class ComponentsSetUp
	{
		[OneTimeSetUp]
		public void WriteComponents()
		{
			// Arguments run in triples of name, type and category, and only TypedVendors has a
			// category.
			Metadata.WriteComponents(
				"PrefillTotal", typeof(PrefillTotal), "",
				"LockedWhenPosted", typeof(LockedWhenPosted), "",
				"PositiveValues", typeof(PositiveValues), "",
				"RecordingValidator", typeof(RecordingValidator), "",
				"Plain", typeof(PlainComponent), "",
				"Vendor_Entity_Commands", typeof(VendorCommands), "",
				"VendorBuilder", typeof(VendorBuilder), "",
				"SessionFactory", typeof(TestSessionFactory), "",
				"TypedVendors", typeof(TypedVendors), Constants.ComponentCategories.TypedEntities);
			// Entity operations are written in the same one-time setup, so they exist before any
			// fixture runs.
			EntityServiceTests.WriteEntityOperations();
		}

		[OneTimeTearDown]
		public void RemoveDataFolder()
		{
			// Removes the data folder together with every company folder the tests created in it.
			System.IO.Directory.Delete(Metadata.DataFolder, true);
		}
	}

	public class PlainComponent
	{
	}

	/// <summary>Fills Total from Qty and Price.</summary>
	public class PrefillTotal : IPrefillColumns
	{
		/// <summary>
		/// Static, so the count spans all instances and tests; a test reads it against its value at
		/// the start.
		/// </summary>
		public static int Calls;

		public void Prefill(TaskSession session, DataRow row, DataColumn column)
		{
			Calls++;
			// With Qty 2 and Price 3.50, Total becomes 7.00; both columns must hold decimals, or
			// the unboxing casts throw.
			row["Total"] = (decimal)row["Qty"] * (decimal)row["Price"];
		}
	}

	/// <summary>A row is read-only once Posted is set.</summary>
	public class LockedWhenPosted : IReadOnlyColumnCheck
	{
		public bool IsColumnReadOnly(TaskSession session, DataColumn column)
		{
			// No column is read-only as a whole; only IsReadOnly looks at the row.
			return false;
		}

		public bool IsReadOnly(TaskSession session, DataRow row, DataColumn column)
		{
			// Posted must hold a bool, or the cast throws.
			return (bool)row["Posted"];
		}
	}

	/// <summary>Only values above zero are valid.</summary>
	public class PositiveValues : IValidValueColumnCheck
	{
		public bool ValidValue(TaskSession session, DataRow row, DataColumn column, object proposedValue)
		{
			// Zero and negative values are invalid, and a value that cannot convert to decimal
			// throws.
			return Convert.ToDecimal(proposedValue) > 0;
		}
	}

	/// <summary>Records what it validates and refuses a quantity of 13.</summary>
	public class RecordingValidator : IValidate
	{
		/// <summary>
		/// Shared by all tests; entries look like "Qty=5" for column checks and "row" for row
		/// checks.
		/// </summary>
		public static readonly List<string> Calls = new List<string>();

		public void ValidateColumn(TaskSession session, DataRow row, DataColumn column, object proposedValue)
		{
			Calls.Add(column.ColumnName + "=" + proposedValue);
			// A value of 13, in any numeric form, is recorded first and then refused with an
			// ArgumentException.
			if (Convert.ToDecimal(proposedValue) == 13)
				throw new ArgumentException("13 is refused");
		}

		public void ValidateRow(TaskSession session, DataRow row)
		{
			Calls.Add("row");
		}
	}
}
